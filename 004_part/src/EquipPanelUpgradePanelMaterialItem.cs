/*
 * Shows one upgrade material with its owned and required counts, and turns on a red dot while the
 * player owns fewer than required. It stores the item id and required count on Init and redraws
 * whenever the player's count of that item changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipPanelUpgradePanelMaterialItem : PlayerUIBase
{
	public Transform mySlot;
	public GameObject myRedDotItem;

	private int myItemId;
	private int myNeedCount;

	protected override void HandlePlayerUpdate()
	{
		base.HandlePlayerUpdate();
		// Removed again in OnDestroy.
		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
	}

	/// <summary>
	/// Changes to other items are ignored.
	/// </summary>
	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
	{
		if (id != myItemId)
		{
			return;
		}

		Refresh();
	}

	public void Init(int itemId, int needCount)
	{
		myItemId = itemId;
		myNeedCount = needCount;
		Refresh();
	}

	private void Refresh()
	{
		var count = MeManager.MainPlayer.GetItemAmount(myItemId);
		// The old icon is destroyed before a new one is built, so each refresh leaves exactly one
		// icon.
		UIUtils.DestroyChildren(mySlot);
		ItemIconManager.Instance.Instantiate(myItemId, mySlot).SetBottomRequireCount(count, myNeedCount)
			.SetClickPopupInfoDialog();

		myRedDotItem.SetActive(count < myNeedCount);
	}
}
