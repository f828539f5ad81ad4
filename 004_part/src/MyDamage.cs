/*
 * Presents one damage event. Start tells the target's MyBattle it was damaged and tells the skill
 * source's MyBattle that it scored a hit. It then plays effects between target and source at a
 * pose derived from the skill. The common effect plays whenever it is set; after it, at most one
 * of block, crit or plain damage plays, checked in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class MyDamage : MyComponent<DamageComponent, DamageComponentInfo>
{
    [Tooltip("无论是否暴击，是否档格，都播放的效果")]
    public GameObject myCommonPlayable;
    [Tooltip("仅当没有暴击并且没有档格的时候播放")]
    public GameObject myDamagePlayable;
    [Tooltip("仅档格的时候播放")]
    public GameObject myBlockPlayable;
    [Tooltip("仅暴击的时候播放")]
    public GameObject myCritPlayable;
    [Tooltip("受创伤害为0是是否播放飘血效果（部分受创仅作为触发其它效果使用，不飘血）")]
    public bool myShowZeroDamage = true;
    private void Start() 
    {
        var target = myContainer.GetEntity(Component.TargetId);
        target.GetComponent<MyBattle>().FireDamageEvent(this);
        var skill = myContainer.GetEntity(Component.SkillId).GetComponent<MySkill>();
        skill.mySource.GetComponent<MyBattle>().FireHitEvent(this);

        var myGround = myContainer.myRootEntity.GetComponent<MyGridGround>();
        // The damage pose follows the skill's facing: a skill turned 90 degrees about Y turns a
        // DamageOffset of (0,0,1) into (1,0,0) before it is added to the cell position.
        var dataRot = skill.transform.rotation * Component.DamageRot;
        var dataPos = myGround.GridToPos(Component.Pos) + skill.transform.rotation * Component.DamageOffset;
        var argDict = new Dictionary<string,object>();
        argDict.Add(MyPlayableUtility.ParamDamagePos,dataPos);
        argDict.Add(MyPlayableUtility.ParamDamageRot,dataRot);
        if(myCommonPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myCommonPlayable,target.gameObject,skill.mySource.gameObject,argDict:argDict);
        }
        // A Block flag with no block prefab falls through to the crit check and then the plain
        // damage check.
        if(Component.Block && myBlockPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myBlockPlayable,target.gameObject,skill.mySource.gameObject,argDict:argDict);
        }
        else if(Component.Crit && myCritPlayable!= null)
        {
            MyPlayableUtility.PlayPlayable(myCritPlayable,target.gameObject,skill.mySource.gameObject,argDict:argDict);
        }
        else if(myDamagePlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myDamagePlayable,target.gameObject,skill.mySource.gameObject,argDict:argDict);
        }
    }
}
