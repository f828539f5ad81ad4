/*
 * Shows a status on the entity it applies to, found through Component.ActionComp.ApplyId. Start
 * plays the optional effect on that entity and adds the status to its MyBattle status grid.
 * OnRemove stops the effect and, if the entity is still found, removes the status from the grid.
 */
using UnityEngine;
using Common;

public class MyStatus : MyComponent<StatusComponent,StatusComponentInfo>
{
    public GameObject myPlayablePrefab;
    // 用于MyStatusGrid的显示
    [Tooltip("图标")]
    public Sprite mySprite;
    private MyEntity _myApplyEntity;
    public MyEntity myApplyEntity
    {
        get
        {
            if(_myApplyEntity == null)
            {
                _myApplyEntity = myContainer.GetEntity(Component.ActionComp.ApplyId);
            }
            return _myApplyEntity;
        }
    }
    private MyPlayable myPlayable;
    private void Start() 
    {
        if(myPlayablePrefab != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab,myApplyEntity.gameObject,myApplyEntity.gameObject);
        }
        myApplyEntity.GetComponent<MyBattle>().myStatusGrid.StatusStart(this);
    }

    public override void OnRemove(MySerializable userData)
    {
        if(myPlayable != null)
        {
            myPlayable.Stop();
        }
        if(myApplyEntity != null)
        {
            myApplyEntity.GetComponent<MyBattle>().myStatusGrid.StatusEnd(this);
        }
    }
}
