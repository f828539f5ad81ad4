/*
 * Shows a red dot when the main player has enough diamonds for ten draws of the gacha chest. It
 * checks again whenever the diamond count changes.
 */
using Common;
using Config;
using UnityEngine;

public class GachaPanelRedDotItem : RedDotItemBase
{
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        if(id == Const.DiamonId)
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        if(ConfigManager.Instance.GetParser<ChestInfoParser>().Get(Const.GachaId).ItemInfo.TryGetPrice(Const.DiamonId, out var price))
        {
            // The threshold is the chest's single diamond price times 10, so a price of 280 needs
            // 2800. If the chest has no diamond price, no dot is shown.
            if(MeManager.MainPlayer.HasItem(Const.DiamonId, price * 10))
            {
                return true;
            }
        }
        return false;
    }
}
