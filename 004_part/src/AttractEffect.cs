/*
 * Animates a batch of objects flying from a source point to a target object, each on its own
 * coroutine with a staggered start. Both ways of starting (a supplied object list, or a count
 * served from a prefab pool) store the source and target in this transform's local space. They
 * then launch either a drift-and-home coroutine or a quadratic Bezier coroutine per object. All
 * coroutines share myRemainCount: each arrival decrements it, plays the reach sound and raises
 * OnArrived, and the arrival that brings it to zero raises OnEnd. Stop cancels all coroutines,
 * hides everything, and raises OnEnd only if flights were still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AttractEffect : MonoBehaviour
{
    public GameObject myPrefab;
    public Transform mySlot;
    public float myDelay;
    public float mySpeed;
    public float myDec;
    public float myAccDelay;
    public float myAcc;
    public float myMaxSpd;
    public bool myFollowTarget;
    public float myInitDelay;
    public float myMinDefDist;
    public float myMaxDefDist;
    public UISound mySound;
    public UISound myReachSound;
    public bool myPlayerBezier = false;

    private int myCount;
    private Vector3 mySourcePos;
    private GameObject myTargetObj;
    private Vector3 _myTargetPos;
    public int myMaxCount = 100;
    public bool myZAxisEnable = true;

    public int myRemainCount
    {
        get;
        set;
    }

    public event Action OnArrived;

    public event Action OnEnd;

    private bool myPlay = false;

    /// <summary>
    /// When following, the target is re-read from the live object on every access, so a moving
    /// target is chased; otherwise the position captured in Play is used. Both values are in this
    /// transform's local space.
    /// </summary>
    private Vector3 myTargetPos
    {
        get
        {
            if (myFollowTarget)
            {
                return transform.InverseTransformPoint(myTargetObj.transform.position);
            }

            return _myTargetPos;
        }
    }

    /// <summary>
    /// Pool of flying objects; a flight's index is its position in this list.
    /// </summary>
    List<GameObject> myObjList = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < myObjList.Count; ++i)
        {
            if (!myObjList[i].activeSelf)
            {
                myCount = i;
                return;
            }
        }

        myCount = myObjList.Count;

        // A non-positive cap falls back to 100, so Play(count, ...) still clamps.
        if (myMaxCount <= 0)
        {
            myMaxCount = 100;
        }
    }

    void OnDisable()
    {
        Stop();
    }

    public void Stop()
    {
        myPlay = false;
        StopAllCoroutines();
        gameObject.SetActive(false);
        // OnEnd fires here only for an interrupted run; a run whose last flight finished has
        // already raised OnEnd and left myRemainCount at 0.
        if (myRemainCount > 0)
        {
            myRemainCount = 0;

            if (OnEnd != null)
                OnEnd();
        }

        foreach (var obj in myObjList)
        {
            obj.SetActive(false);
        }
    }

    public void Play(List<GameObject> objList, Vector3 sourcePos, GameObject targetObj)
    {
        StopAllCoroutines();
        myPlay = true;
        myRemainCount = objList.Count;
        gameObject.SetActive(true);
        mySourcePos = transform.InverseTransformPoint(sourcePos);
        myTargetObj = targetObj;
        if (!myFollowTarget)
        {
            _myTargetPos = transform.InverseTransformPoint(myTargetObj.transform.position);
        }

        // Previously held objects are destroyed, not reused; the caller's objects replace them,
        // hidden and reparented under mySlot until their delay runs out.
        foreach (var g in myObjList)
            Destroy(g);
        myObjList.Clear();
        foreach (var go in objList)
        {
            myObjList.Add(go);
            go.SetActive(false);
            go.transform.SetParent(mySlot);
        }

        if (myPlayerBezier)
        {
            for (int i = 0; i < objList.Count; ++i)
            {
                PlayBezierOne(i);
            }
        }
        else
        {
            for (int i = 0; i < objList.Count; ++i)
            {
                PlayOne(i);
            }
        }
    }

    public void Play(int count, GameObject sourceObj, GameObject targetObj)
    {
        // Without a source object the flight starts from this effect's own position.
        var soucePos = transform.position;
        if (sourceObj != null)
            soucePos = sourceObj.transform.position;
        Play(count, soucePos, targetObj);
    }

    public void Play(int count, Vector3 sourcePos, GameObject targetObj)
    {
        // Restarting mid-run goes through Stop, so the pending run reports OnEnd before the new
        // one begins.
        if (myPlay)
            Stop();
        myPlay = true;
        // With myMaxCount 100, a request for 250 launches 100 and myRemainCount starts at 100, so
        // OnEnd still fires.
        if (myMaxCount > 0 && count > myMaxCount)
        {
            count = myMaxCount;
        }

        if (mySound != null)
        {
            mySound.Play();
        }

        StopAllCoroutines();
        gameObject.SetActive(true);
        mySourcePos = transform.InverseTransformPoint(sourcePos);
        myTargetObj = targetObj;
        myRemainCount = count;
        if (!myFollowTarget)
        {
            _myTargetPos = transform.InverseTransformPoint(myTargetObj.transform.position);
        }

        // The pool only grows here; later smaller counts reuse the first count entries.
        if (count > myObjList.Count)
        {
            int need = count - myObjList.Count;
            for (int i = 0; i < need; ++i)
            {
                GameObject obj = Instantiate(myPrefab, mySlot);
                obj.SetActive(false);
                myObjList.Add(obj);
            }
        }

        // Hides pool entries from count up to myCount so they do not stay visible.
        if (count <= myCount)
        {
            for (int i = count; i < myCount; ++i)
            {
                myObjList[i].SetActive(false);
            }
        }

        if (myPlayerBezier)
        {
            for (int i = 0; i < count; ++i)
            {
                PlayBezierOne(i);
            }
        }
        else
        {
            for (int i = 0; i < count; ++i)
            {
                PlayOne(i);
            }
        }
    }

    private void PlayOne(int index)
    {
        var go = myObjList[index];
        // Start delay grows linearly with index: with myDelay 0.2 and myInitDelay 0.05, index 3
        // starts after 0.35 s.
        StartCoroutine(DoPlayOne(go, myDelay + (myInitDelay * index)));
    }

    private IEnumerator DoPlayOne(GameObject obj, float startDelay)
    {
        if (startDelay > 0f)
            yield return new WaitForSeconds(startDelay);

        obj.SetActive(true);

        // With myZAxisEnable off, only the z angle is random, so the launch direction stays in the
        // XY plane.
        var x = myZAxisEnable ? Random.Range(0f, 360f) : 0;
        var y = myZAxisEnable ? Random.Range(0f, 360f) : 0;
        var z = Random.Range(0f, 360f);
        var rotate = Quaternion.Euler(x, y, z); //无论粒子是2d的还是3D的，都可绕z轴转动
        var nvect = rotate * Vector3.up;
        Vector3 controlPos = mySourcePos;
        // The start point is pushed a random distance along the launch direction; a myMaxDefDist
        // of 0 keeps it at the source.
        if (myMaxDefDist > 0)
        {
            var distance = Random.Range(myMinDefDist, myMaxDefDist);
            controlPos = mySourcePos + nvect * distance;
        }
        obj.transform.position = transform.TransformPoint(mySourcePos);

        // Two speeds act together: defSpd pushes along nvect and decays by myDec per second down
        // to zero. spd pulls toward the target only after myAccDelay, growing by myAcc per second
        // up to myMaxSpd.
        float defSpd = mySpeed;
        float spd = 0;


        float delay = myAccDelay;

        Vector3 curPos = controlPos;
        while (true)
        {
            yield return 0;

            var dt = Time.deltaTime;

            curPos += nvect * defSpd * dt;
            defSpd -= myDec * dt;
            defSpd = Mathf.Max(defSpd, 0f);

            if (delay <= 0)
            {
                var diff = myTargetPos - curPos;
                var dist = diff.magnitude;
                var moveDist = spd * dt;
                // Arrival is when the remaining distance is within this frame's homing step. With
                // myAcc 10 and 0.1 s frames, the step is 0 on the first homing frame and 0.1 on
                // the second, since spd rises after the move.
                if (dist <= moveDist)
                {
                    curPos = myTargetPos; //不要让粒子穿过目标点
                    obj.transform.position = transform.TransformPoint(curPos);
                    break;
                }

                curPos += diff.normalized * moveDist;
                obj.transform.position = transform.TransformPoint(curPos);

                spd += myAcc * dt;
                spd = Mathf.Min(spd, myMaxSpd);
            }
            else
            {
                obj.transform.position = transform.TransformPoint(curPos);
                delay -= dt;
            }
        }

        // Waiting one frame keeps the object visible at the target before it is hidden.
        yield return 0;

        obj.SetActive(false);

        // Shared by all flights of the run; only the flight that brings it to zero ends the run.
        myRemainCount--;

        if (myReachSound != null)
        {
            myReachSound.Play();
        }

        if (OnArrived != null)
        {
            OnArrived();
        }

        if (myRemainCount == 0)
        {
            myPlay = false;
            if (OnEnd != null)
                OnEnd();
        }
    }

    /// <summary>
    /// 根据贝塞尔曲线计算某t值时，对应曲线上的点
    /// </summary>
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Quadratic Bezier with p1 as the control point; at t 0.5 the result is 0.25·p0 + 0.5·p1 +
        // 0.25·p2.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
    }

    private void PlayBezierOne(int index)
    {
        var go = myObjList[index];
        // Kept hidden until the coroutine has placed it at the source and its delay has passed.
        go.SetActive(false);
        StartCoroutine(DoPlayBezierOne(go, myDelay + (myInitDelay * index)));
    }

    private IEnumerator DoPlayBezierOne(GameObject obj, float startDelay)
    {
        obj.transform.position = transform.TransformPoint(mySourcePos);
        yield return null;
        if (startDelay > 0f)
            yield return new WaitForSeconds(startDelay);

        var x = myZAxisEnable ? Random.Range(0f, 360f) : 0;
        var y = myZAxisEnable ? Random.Range(0f, 360f) : 0;
        var z = Random.Range(0f, 360f);
        var rotate = Quaternion.Euler(x, y, z); //无论粒子是2d的还是3D的，都可绕z轴转动
        var initPos = rotate * Vector3.up;
        Vector3 controlPos = mySourcePos;
        if (myMaxDefDist > 0)
        {
            var distance = Random.Range(myMinDefDist, myMaxDefDist);
            controlPos = mySourcePos + initPos * distance;
        }

        obj.SetActive(true);
        // Flight time is the control-to-target distance over mySpeed: a distance of 5 at mySpeed
        // 10 gives 0.5 s.
        float playerTime = (myTargetPos - controlPos).magnitude / mySpeed;
        float time = 0;
        while (true)
        {
            yield return null;
            time += Time.deltaTime;
            if (time > playerTime)
            {
                break;
            }

            // The curve starts at the source, bends toward the offset control point and ends at
            // the target. Converting back with TransformPoint each frame keeps the path attached
            // to this transform.
            obj.transform.position = transform.TransformPoint(GetPoint(mySourcePos, controlPos, myTargetPos, time / playerTime));
        }

        yield return null;
        obj.SetActive(false);

        myRemainCount--;

        if (myReachSound != null)
        {
            myReachSound.Play();
        }

        if (OnArrived != null)
        {
            OnArrived();
        }

        if (myRemainCount == 0)
        {
            myPlay = false;
            if (OnEnd != null)
                OnEnd();
        }
    }

}
