/*
 * Plays the visuals of one skill hit. Start plays the main effect on the hit's own object and, if
 * a scope effect is set, starts a coroutine that plays it on each cell of Info.Scope after that
 * cell's delay. Each scope cell gets a temporary GameObject kept in myScopeTmpObjs, and OnRemove
 * destroys them all.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using Common;
public class MyHit : MyComponent<HitComponent,HitComponentInfo> 
{
    public GameObject myPlayable;
    public GameObject myScopePlayable;

    [Tooltip("playable的source是技能的source，target是受创目标")]
    public GameObject mySourceToDamagePlayable;
    private MySkill _Skill;
    public MySkill Skill
    {
        get
        {
            if(_Skill == null)
            {
                // A missing skill entity yields null, which is not cached, so the lookup runs
                // again on the next read.
                _Skill = myContainer.GetEntity(Component.SkillId)?.GetComponent<MySkill>();
            }
            return _Skill;
        }
    }

    private List<GameObject> myScopeTmpObjs = new List<GameObject>();
    private void Start() 
    {
        if(myPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myPlayable,gameObject,gameObject);
        }
        if(myScopePlayable != null)
        {
            StartCoroutine(DoPlayScopePlayable());
        }
    }

    private IEnumerator DoPlayScopePlayable()
    {
        var time = 0f;
        foreach(var scope in Info.Scope)
        {
            // Delays count from the coroutine start when they are sorted ascending: delays of 0,
            // 0.2 and 0.5 wait 0, 0.2 and 0.3 seconds.
            var leftTime = scope.Delay - time;
            if(leftTime > 0)
            {
                yield return new WaitForSeconds(leftTime);
            }
            time = scope.Delay;
            // The scope cell is an offset in the hit's local grid; it is turned into a ground cell
            // and then into a position.
            var pos = Component.GridTransform.LocalToWorldPos(scope.Pos);
            var scopeWorldPos = Component.GridTransform.GridGround.GridToPos(pos);
            var tmpObj = new GameObject("tmp_scope_obj");
            tmpObj.transform.SetParent(myEntity.transform.parent);
            tmpObj.transform.localPosition = scopeWorldPos;
            tmpObj.transform.localRotation = Quaternion.identity;
            tmpObj.transform.localScale = Vector3.one;
            myScopeTmpObjs.Add(tmpObj);
            MyPlayableUtility.PlayPlayable(myScopePlayable,tmpObj,tmpObj);
        }
    }

    public override void OnRemove(MySerializable userData)
    {
        foreach(var scopeObj in myScopeTmpObjs)
        {
            GameObject.Destroy(scopeObj);
        }
    }
}
