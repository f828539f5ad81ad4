/*
 * Runs the equipment upgrade tab. It shows the current upgrade marks plus a preview mark, the
 * level cap now and after the next upgrade, and the stat change from one more upgrade level. It
 * also lists the materials and money that step costs. The upgrade is allowed only when the
 * player's Jingjie is at least the next upgrade level; otherwise a notice names the next Jingjie.
 * After a successful upgrade it refreshes EquipPanel and opens the confirm dialog.
 */
using Config;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class EquipPanelUpgradePanel : MonoBehaviour
{
	public EquipPanel myEquipPanel;
	public Text myNameText;
	public MultiLanguageText myUpgradeLevelText;
	public Transform myUpgradeSlot;
	public GameObject myCurrentUpgradeGo;
	public GameObject myPreviewUpgradeGo;
	public MultiLanguageText myUpgradeUnlockLevelText;
	public EquipPanelPropPanel myPropPanel;
	public Text myCostMoneyText;
	public Transform myMergeItemSlot;
	public GameObject myItemPrefab;
	public Button myUpgradeBtn;
	public GameObject myCanUpgradeObj;
	public GameObject myJingjieLimitObj;
	public MultiLanguageText myJingjieLimitText;

	private ItemData EquipItem;
	private ItemParamEquip EquipParam;
	private EquipUpgradeMatInfo EquipUpgradeMatInfo;

	protected CSLeaker __leaker;

	private void Awake()
	{
		myUpgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
		__leaker = CSLeaker.Create(this);
	}

	public void RefreshDetailPanel(ItemData equipItem, ItemParamEquip equipParam)
	{
		EquipItem = equipItem;
		EquipParam = equipParam;
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(EquipItem.Info.ClassId);
		// Config for the next upgrade level; it may be null, in which case the unlock text falls
		// back to the current level's limit.
		var upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(EquipParam.UpgradeLevel + 1);
		// Also kept for OnUpgradeBtnClick, which checks the player holds these items.
		EquipUpgradeMatInfo = ConfigManager.Instance.GetParser<EquipUpgradeMatInfoParser>().Get(EquipItem.Info.ClassId, EquipParam.UpgradeLevel + 1);

		var curUpgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(EquipParam.UpgradeLevel);

		myNameText.text = Formula.GetItemName(equipItem.Info.ClassId);
		myUpgradeLevelText.Format(EquipParam.Level, curUpgradeInfo.LevelLimit);
		myUpgradeUnlockLevelText.Format((upgradeInfo ?? curUpgradeInfo).LevelLimit);
		UIUtils.DestroyActivedChildren(myUpgradeSlot);
		// UpgradeLevel - 1 filled marks, so upgrade level 1 shows none and level 4 shows three.
		for (var i = 1; i < EquipParam.UpgradeLevel; i++)
		{
			var obj = UIUtils.Instantiate(myCurrentUpgradeGo, myUpgradeSlot, false);
			obj.SetActive(true);
		}

		// One preview mark while UpgradeLevel + 1 is below 53, so it disappears from UpgradeLevel
		// 52 on.
		if (equipParam.UpgradeLevel + 1 < 53)
		{
			var obj = UIUtils.Instantiate(myPreviewUpgradeGo, myUpgradeSlot, false);
			obj.SetActive(true);
		}

		UIUtils.DestroyActivedChildren(myMergeItemSlot);
		if (EquipUpgradeMatInfo != null)
		foreach (var kv in EquipUpgradeMatInfo.Items)
		{
			var itemId = kv.Key;
			// The money entry sets the cost text and gets no material icon.
			if (itemId == (int) ItemType.Money)
			{
				myCostMoneyText.text = kv.Value.ToString();
				continue;
			}

			var obj = UIUtils.Instantiate(myItemPrefab, myMergeItemSlot, false);
			var script = obj.GetComponent<EquipPanelUpgradePanelMaterialItem>();
			script.Init(kv.Key, kv.Value);
			obj.SetActive(true);
		}

		// The preview upgrade level is the next level, capped at 53.
		var propEquipUpgrade = System.Math.Min(EquipParam.UpgradeLevel + 1, 53);
		myPropPanel.Init(equipInfo, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level, propEquipUpgrade,
			EquipParam.RefineLevel);
		// Example: Jingjie 3 with UpgradeLevel 3 gives 4 > 3, so the limit notice names Jingjie
		// value 4.
		var needLimit = EquipParam.UpgradeLevel + 1 > (int) MeManager.MainPlayer.Jingjie;
		myCanUpgradeObj.SetActive(!needLimit);
		myJingjieLimitObj.SetActive(needLimit);
		if (needLimit)
		{
			myJingjieLimitText.Format(LanguageManager.Instance.GetEnumName((Jingjie) ((int) MeManager.MainPlayer.Jingjie + 1)));
		}
	}

	private void OnUpgradeBtnClick()
	{
		if (!MeManager.MainPlayer.HasItems(EquipUpgradeMatInfo.Items))
		{
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.UpgradePanel.ItemsNotEnough"));
			return;
		}

		OperPlayerEquipUpgrade.DoOperation(EquipItem.ItemIndex, () =>
		{
			myEquipPanel.RefreshDetailPanel();
			var obj = WindowManager.Instance.Popup(WindowName.EQUIP_UPGRADE_CONFIRM_DIALOG, null);
			obj.GetComponent<EquipUpgradeConfirmDialog>().Init(EquipItem, EquipParam.UpgradeLevel);
			// The popup must carry both dialog components; its stats compare UpgradeLevel - 1
			// against UpgradeLevel, read after the callback's panel refresh.
			obj.GetComponent<EquipPanelPropPanel>().Init(EquipItem.Info.ClassId, EquipParam.Level, EquipParam.UpgradeLevel - 1, EquipParam.RefineLevel, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel);
		});
	}
}
