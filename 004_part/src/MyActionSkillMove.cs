/*
 * Plays a movement effect for the entity a skill applies to and lands it on the skill's target
 * cell. Start converts Component.TargetPos to a world position and, if a prefab is set, plays it
 * from the entity toward a temporary GameObject placed there. OnRemove destroys that object, stops
 * the effect and sets the entity's position to the target.
 */
using UnityEngine;
using Common;
public class MyActionSkillMove : MyActionBase<ActionSkillMoveComponent,ActionSkillMoveComponentInfo>
{
    public GameObject myPlayablePrefab;
    private MyPlayable myPlayable;
    private Vector3 myTargetPos;
    private GameObject myTargetGo;

    private void Start()
    {
        myTargetPos = myApplyEntity.myGridTransform.GridToPosition(Component.TargetPos);
        // 名字之类的故意写在这里好了 如果直接调用PlayPlayable就不好找了
        if(myPlayablePrefab != null)
        {
            myTargetGo = new GameObject("tmp_skill_move_go");
            myTargetGo.transform.position = myTargetPos;
            myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab,myApplyEntity.gameObject,myTargetGo);
        }
    }

    public override void OnRemove(MySerializable userData)
    {
        if(myTargetGo != null)
        {
            GameObject.Destroy(myTargetGo);
        }
        if(myPlayable != null)
        {
            myPlayable.Stop();
        }
        myApplyEntity.myTransform.Position = myTargetPos;
    }
}
