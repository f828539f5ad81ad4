/*
 * Runs the equipment refine tab. Other copies of the same equipment can be ticked as materials,
 * and their inventory indices are kept in RefineSelectedMaterialList. Each tick changes the
 * preview, where every selected copy raises all refine props by one level. The selection is capped
 * by the rank's maximum refine count. The refine button checks the selection and the money cost.
 * On success it clears the selection, redraws the tab and opens a dialog that compares the levels
 * before and after.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipPanelRefinePanel : MonoBehaviour
{
	public EquipPanel myEquipPanel;
	public Text myRefineNameText;
	public EquipPanelPropPanel myPropPanel;
	public MultiLanguageText myRandomRefinePropCountText;
	public Transform myRefineSubmitItemSlot;
	public GameObject myRefineSubmitItemPrefab;
	public Text myRefineCostMoneyText;
	public Button myRefineBtn;
	public List<GameObject> myRefineGos;
	public List<GameObject> myCannotRefineGos;

	/// <summary>
	/// Inventory indices of the selected material copies; cleared on every OnEnable and after each
	/// successful refine.
	/// </summary>
	[NonSerialized] public List<int> RefineSelectedMaterialList = new List<int>();

	private EquipRefineInfo EquipRefineInfo;
	private ItemData EquipItem;
	private ItemParamEquip EquipParam;

	protected CSLeaker __leaker;

	private void Awake()
	{
		myRefineBtn.onClick.AddListener(OnRefineBtnClick);
		__leaker = CSLeaker.Create(this);
	}

	private void OnEnable()
	{
		RefineSelectedMaterialList.Clear();
	}

	public void RefreshDetailPanel(ItemData equipItem, ItemParamEquip equipParam)
	{
		EquipItem = equipItem;
		EquipParam = equipParam;
		RefreshDetailPanel();
	}

	public void RefreshDetailPanel()
	{
		var player = MeManager.MainPlayer;
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(EquipItem.Info.ClassId);
		// Cost config for the next refine, keyed by refine count + 1.
		EquipRefineInfo = ConfigManager.Instance.GetParser<EquipRefineInfoParser>().Get(EquipParam.GetRefineTimes() + 1);
		myRefineNameText.text = Formula.GetItemName(EquipItem.Info.ClassId);
		RefreshProp();
		foreach (var item in myRefineGos)
		{
			item.SetActive(equipInfo.CanRefine);
		}

		foreach (var item in myCannotRefineGos)
		{
			item.SetActive(!equipInfo.CanRefine);
		}

		if (!equipInfo.CanRefine)
			return;

		var allIndex = player.FindItemsById(EquipItem.Id);
		UIUtils.DestroyActivedChildren(myRefineSubmitItemSlot);
		// A single match is the equipment itself, so a placeholder icon stands in for the missing
		// material.
		if (allIndex.Count == 1)
		{
			var itemObj = UIUtils.Instantiate(myRefineSubmitItemPrefab, myRefineSubmitItemSlot, false);
			itemObj.SetActive(true);
			itemObj.GetComponent<EquipPanelRefinePanelMaterialItem>().Init(EquipItem.Id);
		}
		else
		{
			foreach (var index in allIndex)
			{
				// The equipment being refined cannot be its own material.
				if (index == EquipItem.ItemIndex)
					continue;

				var itemObj = UIUtils.Instantiate(myRefineSubmitItemPrefab, myRefineSubmitItemSlot, false);
				itemObj.SetActive(true);
				var itemData = player.GetItem(index);
				itemObj.GetComponent<EquipPanelRefinePanelMaterialItem>().Init(itemData);
				var toggle = itemObj.GetComponent<Toggle>();
				// isOn is set before the listener is added, so restoring a saved selection does
				// not run OnRefineMatValueChanged.
				toggle.isOn = RefineSelectedMaterialList.Contains(index);
				toggle.onValueChanged.AddListener(value => { OnRefineMatValueChanged(toggle, index); });
			}
		}

		myRefineCostMoneyText.text = EquipRefineInfo.Money.ToString();
		if (MeManager.MainPlayer.GetItemAmount((int) ItemType.Money) >= EquipRefineInfo.Money)
			myRefineCostMoneyText.color = GlobalColors.Instance.White;
		else
			myRefineCostMoneyText.color = GlobalColors.Instance.Red;
	}

	private void RefreshProp()
	{
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(EquipItem.Info.ClassId);
		// Preview levels: each selected copy adds one level to every refine prop, so [1, 2] with
		// two selected becomes [3, 4].
		List<int> list = new List<int>(EquipParam.RefineLevel);
		for (var i = 0; i < EquipParam.RefineLevel.Count; i++)
		{
			list[i] += RefineSelectedMaterialList.Count;
		}

		myPropPanel.Init(equipInfo, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level,
			EquipParam.UpgradeLevel, list);
		myRandomRefinePropCountText.Format(RefineSelectedMaterialList.Count);
	}

	/// <summary>
	/// A tick flips this index in or out of the selection. Going over the cap sets isOn to false,
	/// which fires this handler again; that call finds the index, removes it and refreshes, so the
	/// selection goes back to its earlier state.
	/// </summary>
	private void OnRefineMatValueChanged(Toggle toggle, int index)
	{
		if (RefineSelectedMaterialList.Contains(index))
		{
			RefineSelectedMaterialList.Remove(index);
		}
		else
		{
			RefineSelectedMaterialList.Add(index);
			if (EquipParam.GetRefineTimes() + RefineSelectedMaterialList.Count >
			    Formula.GetPlayerEquipMaxRefineTimes(EquipItem.Info.Rank))
			{
				BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.RefineMaterialsEnough"));
				toggle.isOn = false;
				return;
			}
		}

		RefreshProp();
	}

	private void OnRefineBtnClick()
	{
		if (RefineSelectedMaterialList.Count == 0)
		{
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.RefineMaterialEmpty"));
			return;
		}

		if (MeManager.MainPlayer.GetItemAmount((int) ItemType.Money) < EquipRefineInfo.Money)
		{
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.UpgradePanel.MoneyNotEnough"));
			return;
		}

		// propIndex lists the refine props that gained a level; the dialog gets RefineLevel
		// lowered by one for each occurrence as its origin, and the current RefineLevel as its
		// result.
		OperPlayerEquipRefine.DoOperation(EquipItem.ItemIndex, RefineSelectedMaterialList, propIndex =>
		{
			RefineSelectedMaterialList.Clear();
			RefreshDetailPanel();
			var obj = WindowManager.Instance.Popup(WindowName.EQUIP_REFINE_CONFIRM_DIALOG, null);
			var newRefine = new List<int>();
			foreach (var lv in EquipParam.RefineLevel)
			{
				newRefine.Add(lv);
			}

			foreach (var index in propIndex)
			{
				// An index that appears twice is lowered twice; [3, 2] with indices [0, 0] becomes
				// [1, 2].
				newRefine[index]--;
			}

			obj.GetComponent<EquipRefineConfirmDialog>().Init(EquipItem, newRefine, EquipParam.RefineLevel);
		});
	}
}
