/*
 * Binds a sprite slider to an entity's HP. The max comes from the MaxHp property and the value
 * from current HP; both are set in Init and follow update events until destroy.
 */
using Common;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 血条
/// </summary>
public class HpSpriteSlider : MonoBehaviour
{
    public SpriteSlider mySlider;

    MyBattle myBattle;

    public void Init(MyEntity entity)
    {
        myBattle = entity.GetComponent<MyBattle>();

        PropComponent_OnPropUpdated(myBattle.Component.PropComponent);
        myBattle.Component.PropComponent.OnPropUpdated += PropComponent_OnPropUpdated;

        mySlider.Value = myBattle.Component.Hp;
        myBattle.Component.OnHpUpdate += Component_OnHpUpdate;
    }

    void OnDestroy()
    {
        // myBattle stays null if Init never ran, so no unsubscription is attempted.
        if (myBattle != null)
        {
            myBattle.Component.PropComponent.OnPropUpdated -= PropComponent_OnPropUpdated;
            myBattle.Component.OnHpUpdate -= Component_OnHpUpdate;
        }
    }

    void Component_OnHpUpdate(BattleComponent comp, int hp)
    {
        mySlider.Value = hp;
    }

    void PropComponent_OnPropUpdated(PropComponent propComp)
    {
        // The property value is truncated to int; for example, 120.7 becomes 120.
        int maxHp = (int)propComp.GetProp(PropType.MaxHp);
        mySlider.MaxValue = maxHp;
    }
}
