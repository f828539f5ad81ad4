/*
 * Holds the entity's battle view references and raises damage and hit events to listeners;
 * InitImpl sets up the HP slider for the entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class MyBattle : MyComponent<BattleComponent>
{
    public HpSpriteSlider myHpSlider;

    public List<Collider> myRtColliders;

    public void FireDamageEvent(MyDamage damage)
    {
        try
        {
            if (OnDamage != null)
            {
                OnDamage(this, damage);
            }
        }
        catch (Exception e)
        {
            // Listener exceptions are caught and logged with both class ids, so a failing handler
            // does not reach the caller.
            LogUtils.Exception(e, $"MyBattle OnDamage exception, classId:{myEntity.ClassId} damageClassId:{damage.myEntity.ClassId}");
        }
    }
    public void FireHitEvent(MyDamage damage)
    {
        try
        {
            if (OnHit != null)
            {
                OnHit(this, damage);
            }
        }
        catch (Exception e)
        {
            LogUtils.Exception(e, $"MyBattle OnHit exception, classId:{myEntity.ClassId} damageClassId:{damage.myEntity.ClassId}");
        }
    }
    public event Action<MyBattle, MyDamage> OnDamage;
    public event Action<MyBattle, MyDamage> OnHit;

    public StatusGrid myStatusGrid;

    protected override void InitImpl(bool newEntity)
    {
        if (myHpSlider != null)
        {
            myHpSlider.Init(myEntity);
        }
    }
}
