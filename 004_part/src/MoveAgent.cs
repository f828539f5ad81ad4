/*
 * Moves a character along a list of world points at a fixed speed, using a separate mover object
 * as the body and pulling the shown MyTransform after it; the mover may carry a NavMeshAgent. Move
 * sets up each segment. Update turns elapsed time into distance along the segment, passes the
 * frame's delta to DoMove, and then starts the next segment or stops. Turns and run-speed blends
 * run as coroutines whose handles are kept, so a new request cancels the running one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.AI;

public class MoveAgent : MonoBehaviour
{
	/// <summary>
	/// Share of a step's length by which DoMove may correct the shown position at once; a 1-unit
	/// step allows 0.5.
	/// </summary>
	public float myFixFactor
	{
		get
		{
			return 0.5f;
		}
	}

	public MyTransform myTransform;

	public AnimationController myAnimationController;

	public float myImmediaFixDist = 1f;

	public float mySplitMoveDist = 2;

	/// <summary>
	/// Used for turn speeds of zero or less; it is above the 3000 cutoff in Turn, so such turns are
	/// instant.
	/// </summary>
	public float myDefTurnSpeed = 10000f;

	public bool myMoveEnable = true;

	public GameObject myMoveObjPrefab;

	private GameObject _myMoveObj;

	public GameObject myMoveObj
	{
		get
		{
			return _myMoveObj;
		}
	}

	private bool myTurning { get; set; }

	public bool myMoving { get; set; }

	private NavMeshAgent myNavAgent;

	/// <summary>
	/// A value of -1 marks the extra time as not yet computed for the current segment; see
	/// CalcMoveTime.
	/// </summary>
	private float myMoveAdditiveTime;

	float myMoveStartTime;
	Vector3 myPreviousPos;
	Vector3 myDeviation;

	private Quaternion myPreRotation;
	Quaternion myTargetRotation;
	private Coroutine myRotateCoro;

	private List<Vector3> myPath;
	int myPathIndex;

	private Vector3 myDir;
	private float myMoveDist;
	private float mySpeed;
	private float myTurnSpeed;
	private int myMoveMask;

	public event Action<GameObject> OnStop;

	private float myPreRunAnimSpd;
	private float myTargetRunAnimSpd;
	private Coroutine myRunAnimCoro;

	protected CSLeaker __leaker;

	private void Awake()
	{
		if (myTransform == null)
		{
			myTransform = GetComponent<MyTransform>();
		}
		if (myAnimationController == null)
		{
			myAnimationController = GetComponent<AnimationController>();
		}
	}

	private void Start()
	{
		__leaker = CSLeaker.Create(this);
		InstanceMoveObj();
	}

	public void InstanceMoveObj()
	{
		if (myMoveObjPrefab != null)
		{
			_myMoveObj = Instantiate(myMoveObjPrefab, myTransform.Position, myTransform.Rotation);
			myNavAgent = _myMoveObj.GetComponent<NavMeshAgent>();
		}
	}

	private void OnDestroy()
	{
		if (_myMoveObj != null)
		{
			Destroy(_myMoveObj);
		}
	}

	private void FreeGround_OnMoveMaskUpdate(int mask)
	{
		if (myNavAgent != null)
		{
			myNavAgent.areaMask = mask;
		}
	}

	/// <summary>
	/// The agent is switched off while the mover is placed and back on afterwards, so it resumes
	/// from the new point.
	/// </summary>
	public void SetMoveStartPos(Vector3 pos)
	{
		if (_myMoveObj == null)
		{
			return;
		}
		if (myNavAgent != null)
		{
			myNavAgent.enabled = false;
		}
		_myMoveObj.transform.position = pos;
		if (myNavAgent != null)
		{
			myNavAgent.enabled = true;
		}
	}

	public Vector3 GetMoveCurrentPos()
	{
		return _myMoveObj.transform.position;
	}

	/// <summary>
	/// The path needs at least two points, because the first segment reads path[1].
	/// </summary>
	public void Move(List<Vector3> path, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
	{
		myPath = path;
		myPathIndex = 0;
		myMoving = true;
		Move(path[0], path[1], speed, startTime, turnSpeed, moveMask);
	}

	private void Move(Vector3 startPos, Vector3 endPos, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
	{
		Vector3 dir = endPos - startPos;
		float dist = dir.magnitude;
		dir = dir.normalized;
		Move(startPos, dir, dist, speed, startTime, turnSpeed, moveMask);
	}

	private void Move(Vector3 startPos, Vector3 dir, float dist, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
	{
		SetMoveStartPos(startPos);
		float timeElapsed = TimeManager.Instance.CalcTimeElapsed(startTime);
		// Backdating the start catches up on delay: 0.2 s elapsed at speed 5 puts the first frame
		// 1 unit along the segment.
		myMoveStartTime = Time.time - timeElapsed;
		myMoveAdditiveTime = -1f;

		myDir = dir;
		myMoveDist = dist;
		mySpeed = speed;
		myTurnSpeed = turnSpeed;
		myMoveMask = moveMask;

		Turn(dir, turnSpeed);
		SetRunAnim(speed);
		TryFixPos(startPos);

		// Zeroed so that the first Update delta is the whole offset from the segment start.
		myPreviousPos = Vector3.zero;
		myDeviation = Vector3.zero;
	}

	public void RestoreMoveAnim()
	{
		if (!myMoving)
		{
			return;
		}
		SetRunAnim(mySpeed);
	}

	public void TryFixPos(Vector3 startPos)
	{
		if ((startPos - myTransform.Position).magnitude > myImmediaFixDist)
		{
			myTransform.Position = startPos;
		}
	}

	public void Stop(Vector3? pos = null)
	{
		if (!myMoving)
		{
			return;
		}
		myMoving = false;
		if (pos != null)
		{
			myTransform.Position = (Vector3)pos;
		}
		StopRunAnim();
		StopTurn();
		if (OnStop != null)
		{
			OnStop(gameObject);
		}
	}

	public void ResetRotation()
	{
		if (!myMoving)
		{
			return;
		}
		StopTurn();
		Turn(myDir, -1f);
	}

	/// <summary>
	/// When a segment end is reached, the next segment starts at the current time. A 3-point path
	/// runs 0→1, then 1→2, then calls Stop.
	/// </summary>
	private void Update()
	{
		if (!myMoving)
		{
			return;
		}
		float moveDist;
		Vector3 pos;
		bool final = CalcPos(myMoveDist, out pos, out moveDist);
		Vector3 realDir = pos - myPreviousPos;
		myPreviousPos = pos;
		DoMove(realDir);

		if (final)
		{
			myPathIndex++;
			if (myPathIndex < myPath.Count - 1)
			{
				Move(myPath[myPathIndex], myPath[myPathIndex + 1], mySpeed, Common.TimeManager.Instance.GetTime(), myTurnSpeed);
			}
			else
			{
				Stop();
			}
		}
	}

	/// <summary>
	/// The extra time is fixed once per segment as max(0, deltaTime - elapsed). A segment started
	/// this frame (elapsed 0, deltaTime 0.016) still advances one frame; a segment started 0.1 s
	/// ago gets no extra time.
	/// </summary>
	private float CalcMoveTime()
	{
		float timeElapsed = Time.time - myMoveStartTime;
		if (myMoveAdditiveTime < 0f)
		{
			myMoveAdditiveTime = Mathf.Max(0f, Time.deltaTime - timeElapsed);
		}

		timeElapsed += myMoveAdditiveTime;
		return timeElapsed;
	}

	/// <summary>
	/// pos is an offset from the segment start, not a world position. A speed of zero or less ends
	/// the segment at once. Otherwise the segment ends when speed times time reaches maxDist, and
	/// the distance is clamped so the last frame lands exactly on the end.
	/// </summary>
	private bool CalcPos(float maxDist, out Vector3 pos, out float moveDist)
	{
		var final = true;
		if (mySpeed > 0)
		{
			final = false;
		}

		float timeElapsed = CalcMoveTime();
		moveDist = mySpeed * timeElapsed;
		if (moveDist >= maxDist)
		{
			moveDist = maxDist;
			final = true;
		}
		pos = moveDist * myDir;

		return final;
	}

	/// <summary>
	/// Steps longer than 2 units are cut into mySplitMoveDist pieces plus a remainder, each done as
	/// a non-splitting call. For example, 5 units with a piece length of 2 gives steps of 2, 2 and
	/// 1.
	/// </summary>
	public void DoMove(Vector3 dir, bool onGround = true, bool allowSplit = true)
	{
		Vector3 dp = Vector3.zero;
		float dist = dir.magnitude;
		if (myNavAgent != null)
		{
			if (allowSplit)
			{
				if (dist > 2f)
				{
					Vector3 dirNorm = dir.normalized;
					int stepCount = (int) (dist / mySplitMoveDist);
					float remain = dist % mySplitMoveDist;
					for (int i = 0; i < stepCount; i++)
					{
						DoMove(dirNorm * mySplitMoveDist, onGround, false);
					}
					DoMove(dirNorm * remain, onGround, false);
					return;
				}
			}
			if (onGround)
			{
				dir.y = 0;
			}
			if (!myNavAgent.enabled)
			{
				return;
			}
			Vector3 prePos = _myMoveObj.transform.position;
			// The agent may stop short or slide, so the real displacement is measured from the
			// transform afterwards.
			myNavAgent.Move(dir);
			dp = _myMoveObj.transform.position - prePos;
		}
		else
		{
			_myMoveObj.transform.position += dir;
			dp = dir;
		}
		// If the mover is within dist * myFixFactor of where the shown transform would land, the
		// shown transform snaps to the mover. Otherwise it is set to this object's position plus
		// dp plus a correction of exactly that size toward the mover.
		Vector3 diff = _myMoveObj.transform.position - (myTransform.Position + dp);
		if (diff.magnitude <= dist * myFixFactor)
		{
			myTransform.Position = _myMoveObj.transform.position;
			return;
		}
		myTransform.Position = transform.position + dp + diff.normalized * dist * myFixFactor;
	}

	/// <summary>
	/// A speed set from rest, or a change of more than 0.1, is applied at once through Run. A
	/// smaller change, such as 3.0 to 3.05, is blended over 0.5 s unless a blend to that speed is
	/// already running. OnSetRunAnim fires only on the blend path.
	/// </summary>
	public void SetRunAnim(float spd)
	{
		if (myAnimationController == null)
		{
			return;
		}
		if (myPreRunAnimSpd == 0f || Mathf.Abs(myPreRunAnimSpd - spd) > 0.1f)
		{
			if (myRunAnimCoro != null)
			{
				StopCoroutine(myRunAnimCoro);
			}
			myAnimationController.Run(spd);
			myPreRunAnimSpd = spd;
			return;
		}
		else
		{
			if (Math.Abs(spd - myTargetRunAnimSpd) > 1e-05f)
			{
				if (myRunAnimCoro != null)
				{
					StopCoroutine(myRunAnimCoro);
				}
				myRunAnimCoro = StartCoroutine(DoSetRunAnim(myPreRunAnimSpd, spd));
			}
		}
		if (OnSetRunAnim != null)
		{
			OnSetRunAnim(spd);
		}
	}

	public event Action<float> OnSetRunAnim;

	/// <summary>
	/// Mathf.Lerp clamps its factor, so the last frame sets exactly spd. The target is cleared at
	/// the end.
	/// </summary>
	private IEnumerator DoSetRunAnim(float startSpd, float spd, float time = 0.5f)
	{
		myTargetRunAnimSpd = spd;
		float timeElapsed = 0f;
		do
		{
			timeElapsed += Time.deltaTime;
			float lrp = timeElapsed / time;
			float spdCurr = Mathf.Lerp(startSpd, spd, lrp);
			myAnimationController.RunUpdateSpeed(spdCurr);
			myPreRunAnimSpd = spdCurr;
			yield return 0;
		}
		while (timeElapsed < time);
		myTargetRunAnimSpd = 0;
		myRunAnimCoro = null;
	}

	public event Action OnStopRunAnim;

	/// <summary>
	/// Zeroing both speeds makes the next SetRunAnim take the immediate Run path.
	/// </summary>
	public void StopRunAnim()
	{
		if (myAnimationController == null)
		{
			return;
		}
		if (myRunAnimCoro != null)
		{
			StopCoroutine(myRunAnimCoro);
		}
		myTargetRunAnimSpd = 0;
		myPreRunAnimSpd = 0;
		myAnimationController.RunEnd();
		if (OnStopRunAnim != null)
		{
			OnStopRunAnim();
		}
	}

	public void SetRotation(Quaternion quat)
	{
		StopTurn();
		myTransform.Rotation = quat;
	}

	public void StopTurn()
	{
		if (myRotateCoro != null)
		{
			StopCoroutine(myRotateCoro);
		}
		myTurning = false;
	}

	public void Turn(Vector3 dir, float turnSpeed)
	{
		if (dir.sqrMagnitude < 0.001f)
		{
			return;
		}
		dir.y = 0;
		dir.Normalize();
		Turn(Quaternion.LookRotation(dir), turnSpeed);
	}

	/// <summary>
	/// Returns the seconds the turn needs, with turnSpeed in degrees per second: 90° at 180 gives
	/// 0.5. Speeds above 3000, or angles under 0.1°, snap at once and return 0.
	/// </summary>
	public float Turn(Quaternion rot, float turnSpeed = 0)
	{
		StopTurn();
		if (turnSpeed <= 0)
		{
			turnSpeed = myDefTurnSpeed;
		}
		float angle = Quaternion.Angle(rot, myTransform.Rotation);
		if (turnSpeed > 3000 || angle < 0.1f)
		{
			if (myRotateCoro != null)
			{
				StopCoroutine(myRotateCoro);
			}
			SetRotation(rot);
			return 0;
		}
		myRotateCoro = StartCoroutine(DoTurn(rot, angle, turnSpeed));
		return angle / turnSpeed;
	}

	/// <summary>
	/// Yaws about the start rotation's local Y axis. The turning side follows the Y of cross(target
	/// forward, start forward): a positive value gives -1. turned is clamped, so the rotation stops
	/// at exactly angle.
	/// </summary>
	private IEnumerator DoTurn(Quaternion rot, float angle, float turnSpeed)
	{
		if (turnSpeed <= 0)
		{
			turnSpeed = 1;
		}
		myTurning = true;
		myPreRotation = myTransform.Rotation;
		myTargetRotation = rot;
		Vector3 cross = Vector3.Cross(myTargetRotation * Vector3.forward, myPreRotation * Vector3.forward);
		float y = cross.y;
		if (cross.y > -1E-05f && cross.y < 1E-05f)
		{
			y = 0f;
		}
		float sign;
		if (y == 0  && angle >= 175)
		{
			// angle alomost equal to 180
			sign = -1;
		}
		else if (y > 0f)
		{
			sign = -1;
		}
		else 
		{
			sign = 1;
		}
		float time = 0;
		do
		{
			time += Time.deltaTime;
			float turned = time * turnSpeed;
			if (turned >= angle)
			{
				turned = angle;
			}
			myTransform.Rotation = myPreRotation * Quaternion.Euler(0, sign * turned, 0);
			if (turned >= angle)
			{
				break;
			}
			yield return 0;
		} while (true);
		myTurning = false;
		myRotateCoro = null;
	}

	/// <summary>
	/// During a turn, this reports the heading being turned to rather than the in-between rotation.
	/// </summary>
	public Quaternion GetCharacterRotation()
	{
		if (!myTurning)
		{
			return myTransform.Rotation;
		}
		return myTargetRotation;
	}
	
}
