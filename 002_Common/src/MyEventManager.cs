/*
 * Relays game events between the code that causes them and the code that reacts to them, through
 * static events that need no instance. Each Fire method invokes its matching event synchronously
 * on the caller's thread and passes its arguments unchanged. With no subscribers, the
 * null-conditional call does nothing. Because the events are static, a handler stays registered
 * until it is removed with -=, so listeners with a shorter lifetime must unsubscribe.
 */
using System;
using UnityEngine;

public class MyEventManager
{
    /// <summary>
    /// Handlers run in the order they were added; if one throws, the later handlers are skipped and
    /// the exception reaches the caller of the Fire method.
    /// </summary>
    public static event Action OnTaskUpdate;
    public static void FireTaskUpdate() {
        OnTaskUpdate?.Invoke();
    }

    public static event Action<int> OnEquipLevelUp;
    public static void FireOnEquipLevelUp(int index) {
        OnEquipLevelUp?.Invoke(index);
    }

    public static event Action<int> OnEquipUpgrade;
    public static void FireOnEquipUpgrade(int index) {
        OnEquipUpgrade?.Invoke(index);
    }



    public static event Action<int> OnSkillLevelUp;
    public static void FireOnSkillLevelUp(int index) {
        OnSkillLevelUp?.Invoke(index);
    }

    public static event Action<int> OnSkillRankUp;
    public static void FireOnSkillRankUp(int index) {
        OnSkillRankUp?.Invoke(index);
    }

    public static event Action OnItemSplit;
    public static void FireOnItemSplit() {
        OnItemSplit?.Invoke();
    }

    public static event Action<bool> OnGetHangUpReward;
    public static void FireOnGetHangUpReward(bool levelUp) {
        OnGetHangUpReward?.Invoke(levelUp);
    }


    public static event Action<int> OnFurnitureRepaired;
    public static void FireOnFurnitureRepaired(int classId)
    {
        OnFurnitureRepaired?.Invoke(classId);
    }


    public static event Action<int> OnFurnitureLevelUp;
    public static void FireOnFurnitureLevelUp(int id)
    {
        OnFurnitureLevelUp?.Invoke(id);
    }

    public static event Action<int> OnHomeRandomReward;
    public static void FireOnHomeRandomReward(int slot)
    {
        OnHomeRandomReward?.Invoke(slot);
    }

    /// <summary>
    /// Both ints are forwarded in the order index, then progress, so handlers must declare their
    /// parameters in that same order.
    /// </summary>
    public static event Action<int, int> OnGetWorldMapProgressReward;
    public static void FireOnGetWorldMapProgressReward(int index, int progress) {
        OnGetWorldMapProgressReward?.Invoke(index, progress);
    }


    public static event Action<int> OnGetFixedReward;
    public static void FireOnGetFixedReward(int id) {
        OnGetFixedReward?.Invoke(id);
    }

    public static event Action OnGetFruitTreeReward;
    public static void FireOnGetFruitTreeReward() {
        OnGetFruitTreeReward?.Invoke();
    }

    public static event Action<int> OnPlayerExplore;
    public static void FireOnPlayerExplore(int index) {
        OnPlayerExplore?.Invoke(index);
    }

    public static event Action OnFastHangUp;

    public static void FireOnFastHangUp()
    {
        OnFastHangUp?.Invoke();
    }
}
