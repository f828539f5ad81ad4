/*
 * Creates item icons from prefabs chosen by item config. The Instantiate overloads resolve an
 * ItemInfo, pick a prefab with GetIconPrefab, instantiate it under the slot and call Init on the
 * icon component. Separate parallel lists choose the prefabs for model and award icons, and square
 * icons use mySquarePrefab. Instance is set in Awake and cleared on destroy, so callers depend on
 * the manager's object being alive.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using Config;

public class ItemIconManager : MonoBehaviour
{
    public static ItemIconManager Instance;

    public GameObject myDefPrefab;

    /// <summary>
    /// Each key list is parallel to the prefab list after it: the prefab at index i belongs to the
    /// key at index i.
    /// </summary>
    public List<int> myIdList;
    public List<GameObject> myIdPrefabList;

    public List<ItemType> myTypeList;
    public List<GameObject> myPrefabList;

    public List<ItemType> myTypeModelList;
    public List<GameObject> myPrefabModelList;

    public List<ItemType> myTypeAwardList;
    public List<GameObject> myPrefabAwardList;

    public GameObject myDefAwardPrefab;
    public GameObject mySquarePrefab;

    void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public ItemIcon Instantiate(int classId, Transform slot, bool showRedPoint = true)
    {
        // The non-generic overloads delegate with T set to ItemIcon.
        return Instantiate<ItemIcon>(classId, slot, showRedPoint);
    }

    public ItemIcon Instantiate(ItemInfo info, Transform slot, bool showRedPoint = true)
    {
        return Instantiate<ItemIcon>(info, slot, showRedPoint);
    }

    public ItemIcon Instantiate(ItemData data, Transform slot, bool showRedPoint = true)
    {
        return Instantiate<ItemIcon>(data, slot, showRedPoint);
    }

    public T Instantiate<T>(int classId, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(classId);
        // An unknown id is only logged; execution continues with a null info.
        if (info == null)
        {
            LogUtils.Error("info == null, id: " + classId);
        }
        return Instantiate<T>(info, slot, showRedPoint);
    }

    public T Instantiate<T>(ItemInfo info, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var prefab = GetIconPrefab(info);
        var go = UIUtils.Instantiate(prefab, slot, false);
        // T must be a component on the chosen prefab, or GetComponent returns null.
        var item = go.GetComponent<T>();
        // Init is virtual, so subclasses on the prefab, such as ItemIconEquip, run their own
        // version.
        item.Init(info, showRedPoint);
        return item;
    }

    public T Instantiate<T>(ItemData data, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var prefab = GetIconPrefab(data.Info);
        var go = UIUtils.Instantiate(prefab, slot, false);
        var item = go.GetComponent<T>();
        item.Init(data, showRedPoint);
        return item;
    }

    public GameObject GetIconPrefab(ItemInfo info)
    {
        GameObject prefab;
        // An exact class id takes priority over type. An id listed in myIdList uses its own prefab
        // even if its type is also in myTypeList. Anything matching neither list gets myDefPrefab.
        int indexId = myIdList.IndexOf(info.ClassId);
        if (indexId >= 0)
        {
            prefab = myIdPrefabList[indexId];
        }
        else
        {
            int index = myTypeList.IndexOf(info.ItemType);
            if (index < 0)
            {
                prefab = myDefPrefab;
            }
            else
            {
                prefab = myPrefabList[index];
            }
        }
        return prefab;
    }

    public ItemIcon InstantiateModel(int classId, Transform slot, bool showRedPoint = true)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(classId);
        return InstantiateModel(info, slot, showRedPoint);
    }

    public ItemIcon InstantiateModel(ItemInfo info, Transform slot, bool showRedPoint = true)
    {
        GameObject prefab;
        // Model icons are looked up by type only, with the same default prefab as regular icons.
        int index = myTypeModelList.IndexOf(info.ItemType);
        if (index < 0)
        {
            prefab = myDefPrefab;
        }
        else
        {
            prefab = myPrefabModelList[index];
        }
        var go = UIUtils.Instantiate(prefab, slot, false);
        var item = go.GetComponent<ItemIcon>();
        item.Init(info, showRedPoint);
        return item;
    }

    public ItemAwardIcon InstantiateAward(Transform slot, AwardData data)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(data.Id);
        GameObject prefab;
        int index = myTypeAwardList.IndexOf(info.ItemType);
        if (index < 0)
        {
            // Award icons whose type is not listed use the separate default award prefab.
            prefab = myDefAwardPrefab;
        }
        else
        {
            prefab = myPrefabAwardList[index];
        }
        var go = UIUtils.Instantiate(prefab, slot, false);
        var item = go.GetComponent<ItemAwardIcon>();
        item.Init(data);
        return item;
    }

    public ItemIcon InstantiateSquare(int id, Transform slot)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(id);
        // Square icons always use mySquarePrefab, whatever the item's type or id.
        var go = UIUtils.Instantiate(mySquarePrefab, slot, false);
        ItemIcon item = go.GetComponent<ItemIcon>();
        item.Init(info);
        return item;
    }
}
