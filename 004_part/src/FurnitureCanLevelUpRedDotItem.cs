/*
 * Red-dot marker on a furniture object that reports whether it can be leveled up now. The player
 * must own the furniture item, it must be below max level, the next level must not be
 * function-limited, and the player must hold the next level's cost items. Repair and level-up
 * events for this furniture, cost-item count changes and Jingjie changes each call the base
 * Refresh.
 */
using UnityEngine;
using Common;
using Config;

[RequireComponent(typeof(HomeFurniture))]
public class FurnitureCanLevelUpRedDotItem : RedDotItemBase
{
    HomeFurniture Furniture;

    /// <summary>
    /// Cached next-level entry and furniture param, filled by RefreshLevelUpInfo. They stay unset
    /// until the player owns the furniture item.
    /// </summary>
    HomeFurnitureLevelUpInfo LevelUpInfo;
    ItemParamFurniture Param;

    void Awake()
    {
        Furniture = GetComponent<HomeFurniture>();
        MyEventManager.OnFurnitureRepaired += MyEventManager_OnFurnitureRepaired;
        MyEventManager.OnFurnitureLevelUp += MyEventManager_OnFurnitureLevelUp;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();

        // Player events are subscribed here because they need MainPlayer; OnDestroy unsubscribes
        // only when a player still exists.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        MyEventManager.OnFurnitureRepaired -= MyEventManager_OnFurnitureRepaired;
        MyEventManager.OnFurnitureLevelUp -= MyEventManager_OnFurnitureLevelUp;

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
        }
    }

    void RefreshLevelUpInfo()
    {
        ItemData itemdata = MeManager.MainPlayer.GetItemById(Furniture.ClassId);
        if (itemdata == null)
        { return; }

        HomeFurnitureLevelUpInfoParser parser = ConfigManager.Instance.GetParser<HomeFurnitureLevelUpInfoParser>();
        Param = itemdata.GetParam<ItemParamFurniture>();
        // Fetches the entry for the level after the current one; for example, current level 2
        // loads level 3's cost.
        LevelUpInfo = parser.Get(Furniture.ClassId, Param.Level + 1);
    }

    void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
    }

    void MyEventManager_OnFurnitureLevelUp(int obj)
    {
        if (obj == Furniture.ClassId)
        {
            Refresh();
        }
    }

    void MyEventManager_OnFurnitureRepaired(int obj)
    {
        if (obj == Furniture.ClassId)
        {
            Refresh();
        }
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Loads the entry lazily on the first item change. Only items that appear in the
        // next-level cost dictionary trigger a refresh.
        if (LevelUpInfo == null)
        {
            RefreshLevelUpInfo();
        }
        if (LevelUpInfo == null)
        { return; }

        if (LevelUpInfo.LevelUpCost.ContainsKey(id))
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        // Reloaded on every query, so a level change since the last query is picked up.
        RefreshLevelUpInfo();
        if (LevelUpInfo == null)
        { return false; }

        // At max level no dot is shown, even though a next-level entry was found.
        if (Param.Level == Furniture.myFurnitureInfo.MaxLevel)
        { return false; }

        if (ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.FurnitureLevelUp, Furniture.ClassId, Param.Level + 1))
        { return false; }
        return MeManager.MainPlayer.HasItems(LevelUpInfo.LevelUpCost);
    }
}
