/*
 * Floating damage number: Init pins the label to the hit entity, prints the damage value and
 * shifts the tween's end point so stacked hits rise apart.
 */
using UnityEngine;
using UnityEngine.UI;


// 角色伤害飘字
public class CharacterDamageUI : MonoBehaviour
{
    public Text myHpText;
    public AttachToObjUI myAttach;
    // 用于最后设置偏移用, 不要直接使用myAttach的偏移, 因为UGUI不准
    public UGUITweenPosition myTween;


    public void Init(MyEntity entity, MyDamage damage, Vector3 targetOffset)
    {
        // 挂接对象
        myAttach.myAttachObject = entity.gameObject;

        // 伤害值
        myHpText.text = damage.Component.DamageValue.ToString();

        // The offset is added to the end point set on the prefab, so a zero offset keeps the
        // default float path.
        myTween.to += targetOffset;
    }
}
