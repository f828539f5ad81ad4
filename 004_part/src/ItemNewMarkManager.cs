/*
 * Tracks which inventory slots hold newly obtained items and pushes that set to registered
 * IItemNewMark views at most once per frame. Count changes of the current player add or remove
 * slots, and each change only sets a flag. LateUpdate then runs UpdateNewMarks over all registered
 * marks, over just the newly registered ones, or over their union when both are pending, so a mark
 * is called once per frame at most. While an update runs, calls that would change the sets are
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Config;
using Config.Parser;
using UnityEngine;

public class ItemNewMarkManager : MonoBehaviour
{
    public static ItemNewMarkManager Instance;

    /// <summary>
    /// Slot indexes, as passed to GetItem, whose items are currently marked new.
    /// </summary>
    HashSet<int> NewItems = new HashSet<int>();
    long PlayerId;
    bool NeedUpdate;
    bool NeedUpdateAddition;
    bool Updating;

    HashSet<IItemNewMark> RegisteredNewMarks = new HashSet<IItemNewMark>();
    /// <summary>
    /// Marks registered since the last LateUpdate that still need their first update.
    /// </summary>
    HashSet<IItemNewMark> AdditionNewMarks = new HashSet<IItemNewMark>();

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        if (MeManager.MainPlayer != null) {
            PlayerUpdateHandler();
        }
        MeManager.Instance.OnPlayerUpdate.AddListener(PlayerUpdateHandler);
    }

    private void LateUpdate() {
        if (NeedUpdate) {
            NeedUpdate = false;
            if (NeedUpdateAddition) {
                NeedUpdateAddition = false;
                // The union keeps a mark that is both registered and new from being updated twice
                // in one frame.
                HashSet<IItemNewMark> newSet = new HashSet<IItemNewMark>(RegisteredNewMarks);
                newSet.UnionWith(AdditionNewMarks);
                UpdateNewMarks(newSet);
                AdditionNewMarks.Clear();
            }
            else {
                UpdateNewMarks(RegisteredNewMarks);
            }
        }
        else if (NeedUpdateAddition) {
            NeedUpdateAddition = false;
            UpdateNewMarks(AdditionNewMarks);
            AdditionNewMarks.Clear();
        }
    }

    private void OnDestroy() {
        Instance = null;
        if (MeManager.MainPlayer != null) {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
        if (MeManager.Instance != null) {
            MeManager.Instance.OnPlayerUpdate.RemoveListener(PlayerUpdateHandler);
        }
    }

    /// <summary>
    /// On each player update the set is cleared, the item count event is subscribed and a full
    /// update is requested.
    /// </summary>
    private void PlayerUpdateHandler() {
        PlayerId = MeManager.MainPlayer.Id;
        NewItems.Clear();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        TriggerUpdate();
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData) {
        // Only transitions across zero matter: 0 to 3 marks the slot new, 2 to 0 clears it, and 1
        // to 4 changes nothing.
        if (preCount == 0 && count > 0) {
            AddNewItem(index);
        }
        else if (preCount > 0 && count == 0) {
            RemoveNewItem(index);
        }
    }

    public void AddNewItem(int index) {
        if(CheckUpdating()) {
            return;
        }
        // HashSet.Add returns false for a slot already marked, so duplicates trigger no update.
        if (NewItems.Add(index)) {
            TriggerUpdate();
        }
    }

    public void RemoveNewItem(int index) {
        if (CheckUpdating()) {
            return;
        }
        if (NewItems.Remove(index)) {
            TriggerUpdate();
        }
    }

    public void RemoveNewItem(Func<ItemInfo, bool> condition) {
        if (CheckUpdating()) {
            return;
        }

        // Matches are gathered first because removing from NewItems while enumerating it would
        // throw.
        List<int> removeItems = new List<int>();

        foreach (var index in NewItems) {
            var itemData = MeManager.MainPlayer.GetItem(index);
            var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemData.Id);
            if (itemInfo != null && condition(itemInfo)) {
                removeItems.Add(index);
            }
        }
        foreach (var index in removeItems) {
            NewItems.Remove(index);
        }

        if(removeItems.Count > 0) {
            TriggerUpdate();
        }
    }

    public void RemoveNewItemType(ItemType type) {
        RemoveNewItem(info => info.ItemType == type);
    }

    public void RemoveNewItemTypes(List<ItemType> types) {
        RemoveNewItem(info => types.Contains(info.ItemType));
    }

    /// <summary>
    /// Items with no config entry are left out.
    /// </summary>
    public List<int> GetNewItemList(ItemType type) {
        List<int> list = new List<int>();
        foreach (var index in NewItems) {
            var itemData = MeManager.MainPlayer.GetItem(index);
            var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemData.Id);
            if (itemInfo != null && itemInfo.ItemType == type) {
                list.Add(index);
            }
        }
        return list;
    }

    public List<int> GetNewItemList(List<ItemType> types)
    {
        List<int> list = new List<int>();
        foreach (var index in NewItems)
        {
            var itemData = MeManager.MainPlayer.GetItem(index);
            var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemData.Id);
            if (itemInfo != null && types.Contains(itemInfo.ItemType))
            {
                list.Add(index);
            }
        }
        return list;
    }

    public bool IsNewItem(int index) {
        return NewItems.Contains(index);
    }

    public void TriggerUpdate() {
        NeedUpdate = true;
    }

    public void TriggerUpdateAddition(IItemNewMark newMark) {
        AdditionNewMarks.Add(newMark);
        NeedUpdateAddition = true;
    }

    public void Register(IItemNewMark newMark) {
        if (CheckUpdating()) {
            return;
        }
        RegisteredNewMarks.Add(newMark);
        TriggerUpdateAddition(newMark);
    }

    /// <summary>
    /// Removing from AdditionNewMarks too keeps a mark unregistered in the same frame from
    /// receiving a pending update.
    /// </summary>
    public void UnRegister(IItemNewMark newMark) {
        if (CheckUpdating()) {
            return;
        }
        RegisteredNewMarks.Remove(newMark);
        AdditionNewMarks.Remove(newMark);
    }

    /// <summary>
    /// These guards refuse changes during UpdateNewMarks, where NewItems and the mark sets are
    /// being enumerated, and log an error instead.
    /// </summary>
    bool CheckUpdating() {
        if (Updating) {
            Debug.LogError("Can not Do this operation in Updating");
        }
        return Updating;
    }

    /// <summary>
    /// Runs three passes: BeforeNewItemUpdate on every mark, then OnNewItemUpdate on every mark for
    /// each new slot that has config, then AfterNewItemUpdate. Each call is wrapped, so one failing
    /// mark does not stop the others or leave Updating set.
    /// </summary>
    void UpdateNewMarks(IEnumerable<IItemNewMark> newMarks) {
        Updating = true;
        foreach (var newMark in newMarks) {
            try {
                newMark.BeforeNewItemUpdate();
            } catch(Exception ex) {
                Debug.LogException(ex);
            }
        }

        foreach (var index in NewItems) {
            var itemData = MeManager.MainPlayer.GetItem(index);
            var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemData.Id);
            if (itemInfo != null) {
                foreach (var newMark in newMarks) {
                    try {
                        newMark.OnNewItemUpdate(index, itemInfo);
                    } catch (Exception ex) {
                        Debug.LogException(ex);
                    }
                }
            }
        }

        foreach (var newMark in newMarks) {
            try {
                newMark.AfterNewItemUpdate();
            } catch (Exception ex) {
                Debug.LogException(ex);
            }
        }
        Updating = false;
    }
}
