/*
 * Owns the health bars and floating damage numbers for the game's characters. Init builds bars for
 * characters already present and then follows the add and remove events; every character's damage
 * event is routed to MyBattle_OnDamage. For each entity id it keeps the labels of the current
 * burst of hits and the time of the last hit. Hits within myDamageContinuityDuration stack upward
 * by myDamageContinuityOffset each, until myDamageContinuityMax labels are live and the stack
 * restarts at the base position.
 */
using System.Collections.Generic;
using UnityEngine;


// 角色UI管理器
public class CharacterUIManager : GameUIBase
{
    public GameObject myMeHpUIPrefab;
    public GameObject myFriendHpUIPrefab;
    public GameObject myEnemyHpUIPrefab;
    public GameObject myNormalDamageUIPrefab;
    public GameObject myCritDamageUIPrefab;
    public GameObject myBlockDamageUIPrefab;

    // 多少时间内的受创算是连续受创
    [Tooltip("多少时间内的受创算是连续受创")]
    public float myDamageContinuityDuration = 0.5f;
    // 连续受创最多多少个
    [Tooltip("连续受创最多多少个")]
    public int  myDamageContinuityMax = 5;
    // 连续受创中每个受创的偏移
    [Tooltip("连续受创中每个受创的偏移")]
    public Vector3 myDamageContinuityOffset = new Vector3(0, 35, 0);


    // entityId <-> characterUI
    private Dictionary<int, CharacterHpUI> myUIDict = new Dictionary<int, CharacterHpUI>();

    // entityId <-> characterDamageUI 上一次受创实例
    private Dictionary<int, List<CharacterDamageUI>> myDamageUIDict = new Dictionary<int, List<CharacterDamageUI>>();

    // entityId <-> damage.time 上一次受伤时间
    private Dictionary<int, float> myPreDamageTimeDict = new Dictionary<int, float>();


    protected override void Init()
    {
        // 处理一开始已有角色
        foreach (MyGameCharacter character in GameRoot.Instance.myGame.myCharacterList)
        {
            // Characters that existed before this UI was created get no add event, so they are
            // handled here by hand.
            InitByCharacter(character);
        }

        // 监听角色进出场景
        GameRoot.Instance.myGame.OnCharacterAdd += MyGame_OnCharacterAdd;
        GameRoot.Instance.myGame.OnCharacterRemove += MyGame_OnCharacterRemove;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // During shutdown the game root or game may already be gone, so the unsubscribe is
        // skipped.
        if (GameRoot.Instance != null && GameRoot.Instance.myGame != null)
        {
            GameRoot.Instance.myGame.OnCharacterAdd -= MyGame_OnCharacterAdd;
            GameRoot.Instance.myGame.OnCharacterRemove -= MyGame_OnCharacterRemove;
        }
    }

    /// <summary>
    /// Entries in the damage and last-hit-time dictionaries are not removed here; only the health
    /// bar is destroyed.
    /// </summary>
    void MyGame_OnCharacterRemove(MyGameCharacter character)
    {
        // 释放角色
        character.myBattle.OnDamage -= MyBattle_OnDamage;

        // 释放UI
        CharacterHpUI ui;
        // No entry exists when the chosen prefab was null at add time.
        if (myUIDict.TryGetValue(character.myEntity.Id, out ui))
        {
            myUIDict.Remove(character.myEntity.Id);
            Destroy(ui.gameObject);
        }
    }

    void MyGame_OnCharacterAdd(MyGameCharacter character)
    {
        InitByCharacter(character);
    }

    void InitByCharacter(MyGameCharacter character)
    {
        // 监听角色受伤
        character.myBattle.OnDamage += MyBattle_OnDamage;

        // The player's own character is checked first, so it gets the "me" bar even though it also
        // shares the friendly faction.
        GameObject prefab;
        // 是玩家角色
        if (character == GameRoot.Instance.myMeCharacter)
        {
            prefab = myMeHpUIPrefab;
        }
        // 是我方角色
        else if (character.Component.Battle.Faction == MeManager.Instance.GameFaction)
        {
            prefab = myFriendHpUIPrefab;
        }
        // 是怪物角色
        else
        {
            prefab = myEnemyHpUIPrefab;
        }


        // A null prefab means that kind of character shows no health bar and is not recorded in
        // myUIDict.
        if (prefab != null)
        {
            GameObject go = Instantiate(prefab, transform);
            go.SetActive(true);
            CharacterHpUI ui = go.GetComponent<CharacterHpUI>();
            ui.Init(character.myEntity);
            // Dictionary.Add throws if the same entity id is added twice without being removed
            // first.
            myUIDict.Add(character.myEntity.Id, ui);
        }
    }

    // 角色受伤
    void MyBattle_OnDamage(MyBattle battle, MyDamage dmg)
    {
        // 对显示0伤害的过滤
        if (!dmg.myShowZeroDamage && dmg.Component.DamageValue == 0)
        {
            return;
        }

        // 处理连续受创
        int entityId = battle.myEntity.Id;
        List<CharacterDamageUI> uiList;
        // The list for an entity is created on its first hit and then kept and reused.
        if (!myDamageUIDict.TryGetValue(entityId, out uiList))
        {
            uiList = new List<CharacterDamageUI>();
            myDamageUIDict.Add(entityId, uiList);
        }

        // 距离上一次伤害过了比较久, 重置受创状态
        float preDamageTime;
        // With no earlier record, preDamageTime stays 0, so the first hit in a scene past 0.5 s
        // always starts a new burst.
        myPreDamageTimeDict.TryGetValue(entityId, out preDamageTime);
        // Example with duration 0.5: the last hit was at 10.0, so a hit at 10.3 continues the
        // burst, but a hit at 10.6 clears it and the new label gets offset 0.
        if (Time.time - preDamageTime > myDamageContinuityDuration)
        {
            // Clear only drops the references; labels already on screen keep playing and destroy
            // themselves.
            uiList.Clear();
        }
        // 判断连续伤害是否已经满了
        else
        {
            // 先清除已销毁的ui.
            // CharacterDamageUI播完动画会自己销毁, 但是销毁时不会通知这个CharacterUIManager
            while (uiList.Count > 0)
            {
                // Destroyed Unity objects compare equal to null, so leading entries whose labels
                // have finished are pruned. Pruning stops at the first live entry.
                if (uiList[0] == null)
                {
                    uiList.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }

            // With the default max of 5, a sixth hit inside the burst clears the list, so it is
            // drawn at the base position again.
            if (uiList.Count >= myDamageContinuityMax)
            {
                // 清掉已有连续伤害
                uiList.Clear();
            }
        }


        // 创建新的连续伤害
        GameObject prefab;
        // A hit flagged as both crit and block uses the crit prefab.
        if (dmg.Component.Crit)
        {
            prefab = myCritDamageUIPrefab;
        }
        else if (dmg.Component.Block)
        {
            prefab = myBlockDamageUIPrefab;
        }
        else
        {
            prefab = myNormalDamageUIPrefab;
        }
        GameObject go = Instantiate(prefab, transform);
        go.SetActive(true);
        CharacterDamageUI ui = go.GetComponent<CharacterDamageUI>();
        // The label is added before the count is read below, so the first label of a burst gets
        // offsetCount 0.
        uiList.Add(ui);
        // 记录伤害时间, 目的主要为了判断是否超过连续间隔
        myPreDamageTimeDict[entityId] = Time.time;

        // 动画目标偏移
        // 目的是让一段时间连续的伤害逐渐向上飘走, 如果不偏移, 即使连续击中,  在看伤害结果时只有第一次伤害时看起来是被打中了, 以后的伤害反而看起来像没打中当前对象
        int offsetCount = uiList.Count - 1;
        // Example: the third hit in a burst has offsetCount 2, so with the default (0,35,0) its
        // end point moves up by (0,70,0).
        Vector3 targetOffset = myDamageContinuityOffset * offsetCount;
        ui.Init(battle.myEntity, dmg, targetOffset);
    }
}
