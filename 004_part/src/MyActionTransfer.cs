/*
 * Run places the applied entity directly at the target cell, with no movement, but only for an
 * entity created in this session.
 */
using UnityEngine;
using Common;

public class MyActionTransfer : MyActionBase<ActionTransferComponent>
{
    public override void Run()
    {
        base.Run();

        //位置直接设置
        if(myEntity.myNewEntity)
        {
            myAction.myApplyEntity.transform.position = myAction.myApplyEntity.myGridTransform.myGround.GridToPos(Component.Pos);
        }
    }
}
