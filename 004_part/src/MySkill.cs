/*
 * Plays one skill cast. Start turns the source entity toward the target, then DoAfterTurn plays
 * the skill effect from source to target. For skills with a SkillIndex of 0 or more, DoAfterTurn
 * also tells the source's MySkillAgent that the skill applied. OnRemove sends the matching end
 * notice and destroys any temporary target object.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class MySkill : MyComponent<SkillComponent,SkillComponentInfo> 
{
    private MyEntity _mySource;
    public MyEntity mySource
    {
        get
        {
            if(_mySource == null)
            {
                _mySource = myContainer.GetEntity(Component.SourceInfo.Id);
            }
            return _mySource;
        }
    }
    private MyEntity _myTarget;
    public MyEntity myTarget
    {
        get
        {
            // A TargetId of 0 or less means there is no target entity, so myTarget stays null.
            if(_myTarget == null && Component.TargetId > 0)
            {
                _myTarget = myContainer.GetEntity(Component.TargetId);
            }
            return _myTarget;
        }
    }

    public GameObject myPlayablePrefab;
    private GameObject _myTmpTargetGo;
    public GameObject myTargetGo
    {
        get
        {
            // Only an Entity-type skill with a found target uses that target's object; every other
            // case uses a temporary object at the target cell, created once and reused.
            if(Info.SkillTargetType == SkillTargetType.Entity && myTarget != null)
            {
                return myTarget.gameObject;
            }
            // 需要一个临时的go来保证位置
            if(_myTmpTargetGo == null)
            {
                _myTmpTargetGo = new GameObject(string.Format("skill_{0}_target",Component.Entity.Id));
                _myTmpTargetGo.transform.position
                 = myContainer.myRootEntity.GetComponent<MyGridGround>().GridToPos(Component.TargetPos);
            }
            return _myTmpTargetGo;
        }
    }
    private void Start() 
    {
        Quaternion targetRotation;
        // Straight skills face their own grid direction; all others face from the source toward
        // the target object.
        if(Info.RangeType == SkillRangeType.Straight)
        {
            targetRotation  = myGridTransform.myGround.DirToRotation(myGridTransform.Direction);
        }
        else
        {
            targetRotation = Quaternion.LookRotation(myTargetGo.transform.position - mySource.transform.position);
        }
        
        var turnTime = mySource.GetComponent<MoveAgent>().Turn(targetRotation);
        if(turnTime > 0)
        {
            // The wait is a fixed 0.15 seconds for any positive turn time that Turn returns.
            Invoke(nameof(DoAfterTurn),0.15f);
        }
        else
        {
            DoAfterTurn();
        }
    }

    private void DoAfterTurn()
    {
        MyPlayableUtility.PlayPlayable(myPlayablePrefab,mySource.gameObject,myTargetGo,skill:this);
        if(Component.SkillIndex >= 0)
        {
            mySource.GetComponent<MySkillAgent>().NotifySkillApply(this);
        }
    }

    public Dictionary<int,MyHit> myHitDict = new Dictionary<int,MyHit>();
    public override void OnRemove(MySerializable userData)
    {
        if(_myTmpTargetGo != null)
        {
            GameObject.Destroy(_myTmpTargetGo);
        }
        if(Component.SkillIndex >= 0 && mySource != null)
        {
            mySource.GetComponent<MySkillAgent>().NotifySkillEnd(this);
        }
        
    }
}
