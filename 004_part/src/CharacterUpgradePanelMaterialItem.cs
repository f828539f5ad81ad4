/*
 * One required-material entry of the upgrade panel: an item icon with held and needed counts, plus
 * a red dot. Init stores the item and count and draws; level and jingjie changes redraw it, while
 * item count changes are not subscribed here.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterUpgradePanelMaterialItem : PlayerUIBase
{
    public Transform mySlot;
    public GameObject myRedDotItem;
    private int myItemId;
    private int myNeedCount;
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate; ;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
    }

    private void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate; ;
            MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
        }

    }

    public void Init( int itemId, int needCount)
    {
        this.myItemId = itemId;
        this.myNeedCount = needCount;
        Refresh();
    }

    private void Refresh()
    {
        int curcount = MeManager.MainPlayer.GetItemAmount(myItemId);

        // The old icon is removed before a new one is made, so repeated refreshes keep a single
        // icon.
        UIUtils.DestroyChildren(mySlot);
        ItemIconManager.Instance.Instantiate(myItemId, mySlot).SetBottomRequireCount(curcount, myNeedCount).SetClickPopupInfoDialog();

        var jingjieInfo = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie);
        // The dot shows only when the material is short and the player sits exactly at the current
        // jingjie's level limit, e.g. needing 5, holding 3, at the limit.
        myRedDotItem.SetActive(curcount < myNeedCount && MeManager.MainPlayer.Level == jingjieInfo.LevelLimit);
    }
}
