/*
 * Runs the equipment level-up tab: it shows the item's level, experience bar and a current versus
 * next-level stat preview, and lists the level-up materials in ascending experience order.
 * RefreshDetailPanel must run first, because it stores the item and fills MatInfos, which AutoFill
 * reads when the button is clicked. AutoFill picks which owned materials to spend and sends them
 * to the server operation. When the operation succeeds, a coroutine plays the stat effect and then
 * refreshes the owning EquipPanel. Inventory changes to any configured material rebuild the
 * material row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelLevelUpPanel : PlayerUIBase
{
	public EquipPanel myEquipPanel;
	public Text myEquipNameText;
	public MultiLanguageText myEquipLevelText;
	public Text myEquipExpText;
	public Slider myEquipLevelSlider;
	public EquipPanelPropPanel myPropPanel;
	public Transform myMaterialSlot;
	public GameObject myMaterialPrefab;
	public Button myLevelUpBtn;

	/// <summary>
	/// Material configs sorted by Exp ascending, which AutoFill relies on when it walks the list
	/// from the last entry (largest Exp) down.
	/// </summary>
	private List<EquipLevelMatInfo> MatInfos;
	private ItemData EquipItem;
	private ItemParamEquip EquipParam;
	/// <summary>
	/// False from the start of DelayRefresh until the effect finishes and EquipPanel has been
	/// refreshed; also false before the first level-up.
	/// </summary>
	private bool myRefreshed;

	private void Awake()
	{
		myLevelUpBtn.onClick.AddListener(OnLevelUpBtnClick);
		// Unregistered in OnDestroy.
		AwardManager.Instance.RegisterHandler(HandleAward);
	}

	protected override void HandlePlayerUpdate()
	{
		base.HandlePlayerUpdate();
		// The item-count handler is removed again in OnDestroy.
		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		AwardManager.Instance.RemoveHandler(HandleAward);
		MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
	}

	/// <summary>
	/// Rebuilds the material row only when the changed item id matches a level-up material config,
	/// and stops at the first match.
	/// </summary>
	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
	{
		foreach (var matInfo in ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>().GetAll())
		{
			if (matInfo.Id == id)
			{
				RefreshMaterials();
				return;
			}
		}
	}

	/// <summary>
	/// Stores the item for later clicks, then fills the header and the preview of Level against
	/// Level + 1 with upgrade and refine levels unchanged.
	/// </summary>
	public void RefreshDetailPanel(ItemData equipItem, ItemParamEquip equipParam)
	{
		EquipItem = equipItem;
		EquipParam = equipParam;
		var player = MeManager.MainPlayer;

		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(equipItem.Info.ClassId);
		var equipExpMax = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_EQUIP_LEVEL_UP_ID, equipParam.Level);

		var upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(equipParam.UpgradeLevel);

		myEquipNameText.text = Formula.GetItemName(equipItem.Info.ClassId);
		myEquipLevelText.Format(equipParam.Level);
		myEquipExpText.text = string.Format("{0}/{1}", equipParam.Exp, equipExpMax);
		// The cast makes this a float division, so 30 of 120 exp gives 0.25 instead of integer 0.
		myEquipLevelSlider.value = (float) equipParam.Exp / equipExpMax;
		myPropPanel.Init(equipInfo, equipParam.Level, equipParam.UpgradeLevel, equipParam.RefineLevel, equipParam.Level + 1,
			equipParam.UpgradeLevel, equipParam.RefineLevel);

		RefreshMaterials();
	}

	private void RefreshMaterials()
	{
		MatInfos = ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>().GetAllList();
		// Ascending by Exp, so the last entry gives the most experience per unit.
		MatInfos.Sort((x, y) => x.Exp - y.Exp);

		UIUtils.DestroyActivedChildren(myMaterialSlot);
		foreach (var matInfo in MatInfos)
		{
			var itemObj = UIUtils.Instantiate(myMaterialPrefab, myMaterialSlot, false);
			itemObj.SetActive(true);
			itemObj.GetComponent<EquipPanelLevelUpPanelMaterialItem>().Init(matInfo.Id, matInfo.Exp);
		}
	}

	/// <summary>
	/// Maps inventory index to count to spend. First every owned material is counted against the
	/// experience still needed; then, from the largest-Exp material down, whole units are handed
	/// back while the total exceeds the need. Example: need 100 with five 10-exp and three 50-exp
	/// items gives -100; the 50-exp step returns min(100 / 50, 3) = 2, leaving needExp at 0 and
	/// spending five 10s plus one 50. If the total stays short, everything owned is returned.
	/// </summary>
	private Dictionary<int, int> AutoFill()
	{
		var resDic = new Dictionary<int, int>();

		var player = MeManager.MainPlayer;
		var player_ItemParamEquip = EquipItem.GetParam<ItemParamEquip>();
		var equipExpMax = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_EQUIP_LEVEL_UP_ID, EquipParam.Level);
		var needExp = -player_ItemParamEquip.Exp + equipExpMax;

		var limitLevel = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(player_ItemParamEquip.UpgradeLevel).LevelLimit;
		foreach (var info in MatInfos)
		{
			var item = player.GetItemById(info.Id);
			if (item == null)
			{
				continue;
			}

			resDic[item.ItemIndex] = item.Count;
			needExp -= item.Count * info.Exp;
		}

		for (var i = MatInfos.Count - 1; i >= 0; --i)
		{
			if (needExp >= 0)
			{
				break;
			}

			var item = player.GetItemById(MatInfos[i].Id);
			if (item == null)
			{
				continue;
			}

			// Integer division returns only units that keep the total at or above the requirement.
			var count = Mathf.Min(-needExp / MatInfos[i].Exp, resDic[item.ItemIndex]);
			needExp += count * MatInfos[i].Exp;
			resDic[item.ItemIndex] -= count;

			// Entries dropped to zero are removed, so an empty map means nothing is spent.
			if (resDic[item.ItemIndex] == 0)
			{
				resDic.Remove(item.ItemIndex);
			}
		}

		return resDic;
	}

	private void OnLevelUpBtnClick()
	{
		var dic = AutoFill();
		if (dic.Count == 0)
		{
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.LevelUpMaterialNotEnough"));
			return;
		}

		// The level reached with the chosen materials; if it is still the current level, nothing
		// is sent.
		var exp = ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>().CalcLevelMatAddExp(MeManager.MainPlayer, dic);
		var newLevel = EquipParam.CalcNextLevelAndExp(exp).Item1;
		if (newLevel == EquipParam.Level)
		{
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.LevelUpMaterialNotEnough"));
			return;
		}

		// If a previous DelayRefresh has not finished, or none has run, EquipPanel is refreshed
		// now before the next request goes out.
		if (!myRefreshed)
		{
			myEquipPanel.RefreshDetailPanel();
		}

		OperPlayerEquipLevelUp.DoOperation(EquipItem.ItemIndex, dic, (fromLevel, toLevel) =>
		{
			// Stopping first keeps only one effect running when several level-ups finish close
			// together.
			StopAllCoroutines();
			StartCoroutine(DelayRefresh());
		});
	}

	private IEnumerator DelayRefresh()
	{
		myRefreshed = false;
		// Shown with instant set to false so PlayEffect can animate the change before the full
		// panel refresh.
		myPropPanel.Init(EquipItem.Id, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level + 1,
			EquipParam.UpgradeLevel, EquipParam.RefineLevel, false);
		yield return myPropPanel.PlayEffect();
		myEquipPanel.RefreshDetailPanel();
		myRefreshed = true;
	}

	/// <summary>
	/// Returns true only for award messages whose source is equipment level-up, and false for every
	/// other source.
	/// </summary>
	private bool HandleAward(PlayerAwardMsg msg)
	{
		if (msg.SourceData.SourceOperate != SourceOperate.EquipLevelUp)
		{
			return false;
		}

		return true;
	}
}
