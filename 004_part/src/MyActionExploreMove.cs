/*
 * Animates an entity along a grid path when the action starts. When the action is removed, it
 * moves the entity back to its stored grid position and reports a lack of action power.
 */
using System;
using Common;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyActionExploreMove : MyActionBase<ActionExploreMoveComponent>
{
    MoveAgent myMoveAgent;
    float mySpeed;

    //初始化时候的移动动画在这里执行
	private void Start()
	{
        float distance = 0;
        List<Vector3> path = new List<Vector3>(Component.Path.Count);
        for(int i = 0; i < Component.Path.Count; i++)
        {
            path.Add(myApplyEntity.myGridTransform.GridToPosition(Component.Path[i]));
            if(i != 0)
            {
                distance += Vector3.Distance(path[i], path[i - 1]);
            }
        }

        // Speed is one grid cell per Const.WorldMoveTime, so each step between neighbouring cells
        // takes that long.
        mySpeed = Const.GameGridSize / Const.WorldMoveTime;
        
        myMoveAgent = myApplyEntity.GetComponent<MoveAgent>();
        myMoveAgent.Move(path, mySpeed, TimeManager.Instance.GetTime(), -1);
    }

    public override void OnRemove(MySerializable userData)
    {
        Vector3 pos = myApplyEntity.myGridTransform.myGround.GridToPos(myApplyEntity.myGridTransform.Component.Pos);

        // Moves from wherever the entity is now to the cell its grid transform holds, so an
        // interrupted path ends on the stored position.
        myMoveAgent.Move(new List<Vector3>() { myApplyEntity.transform.position, pos }, mySpeed, TimeManager.Instance.GetTime(), -1);

        RemoveDataErrorCode dataErr = userData as RemoveDataErrorCode;
        if(dataErr != null)
        { 
            if(dataErr.ErrCode == ErrCode.ACTION_POWER_NOT_ENOUGH)
            {
                WorldControlManager.Instance.NotifyLackActionPower();
            }
        }
    }
}
