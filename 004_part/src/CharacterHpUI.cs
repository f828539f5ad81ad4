/*
 * Health bar for one entity. Init attaches it to the entity and sets the slider's max from the
 * MaxHp property and its value from current Hp. Afterwards the max follows property updates, and
 * the value drops by each damage event. OnDestroy removes both handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

// 角色血条
public class CharacterHpUI : MonoBehaviour
{
    public Slider mySlider;
    public AttachToObjUI myAttach;

    // 为了监听属性修改
    private MyBattle myBattle;

    // 初始化
    public void Init(MyEntity entity)
    {
        // 挂接对象
        myAttach.myAttachObject = entity.gameObject;

        // 数值
        myBattle = entity.GetComponent<MyBattle>();
        // This runs once directly so maxValue is set before the value is assigned; otherwise
        // Slider would clamp the current hp to the old max.
        PropComponent_OnPropUpdated(myBattle.Component.PropComponent);
        myBattle.Component.PropComponent.OnPropUpdated += PropComponent_OnPropUpdated;
        int hp = myBattle.Component.Hp;
        mySlider.value = hp;

        // 监听受伤
        myBattle.OnDamage += Battle_OnDamage;
    }

    void OnDestroy()
    {
        // myBattle is still null if Init was never called, so there is nothing to unsubscribe.
        if (myBattle != null)
        {
            myBattle.Component.PropComponent.OnPropUpdated -= PropComponent_OnPropUpdated;
            myBattle.OnDamage -= Battle_OnDamage;
        }
    }

    void PropComponent_OnPropUpdated(PropComponent propComp)
    {
        int maxHp = (int)propComp.GetProp(PropType.MaxHp);
        mySlider.maxValue = maxHp;
    }

    void Battle_OnDamage(MyBattle battle, MyDamage damage)
    {
        // The bar tracks hp by subtracting each hit rather than rereading Hp, and Slider clamps
        // the result at minValue.
        mySlider.value -= damage.Component.DamageValue;
    }
}
