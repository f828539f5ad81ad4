/*
 * Red-dot marker on a furniture object. It shows when the player does not hold the furniture's
 * item and does hold every item in its repair cost. A repair of this furniture, or a count change
 * for any repair-cost item, re-evaluates it through the base Refresh.
 */
using UnityEngine;
using Common;

[RequireComponent(typeof(HomeFurniture))]
public class FurnitureCanRepaireRedDotItem : RedDotItemBase
{
    HomeFurniture Furniture;

    void Awake()
    {
        Furniture = GetComponent<HomeFurniture>();
        MyEventManager.OnFurnitureRepaired += MyEventManager_OnFurnitureRepaired;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();

        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        MyEventManager.OnFurnitureRepaired -= MyEventManager_OnFurnitureRepaired;

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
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
        if (Furniture.myFurnitureInfo.RepairCost.ContainsKey(id))
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        // Holding at least one item with the furniture's class id hides the dot before the cost is
        // checked.
        if (MeManager.MainPlayer.HasItem(Furniture.ClassId, 1))
        { return false; }

        if (!MeManager.MainPlayer.HasItems(Furniture.myFurnitureInfo.RepairCost))
        { return false; }

        return true;
    }
}
