/*
 * Lists only the refine props whose level changed, each showing the value at the origin level
 * against the value at the new level, followed by stars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipRefineConfirmDialog : MonoBehaviour
{
	public ItemIconEquip EquipIcon;
	public Transform myPropSlot;
	public GameObject myPropItem;

	protected CSLeaker __leaker;

	private void Awake()
	{
		__leaker = CSLeaker.Create(this);
	}

	public void Init(ItemData itemData, List<int> originRefineLevel, List<int> refineLevel)
	{
		EquipIcon.Init(itemData);
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(itemData.Info.ClassId);
		BattleFormula.CalcEquipRefineProps(equipInfo, originRefineLevel);
		BattleFormula.CalcEquipRefineProps(equipInfo, refineLevel);

		UIUtils.DestroyActivedChildren(myPropSlot);
		// Both lists are read with the same index, so refineLevel needs at least as many entries
		// as originRefineLevel.
		for (var i = 0; i < originRefineLevel.Count; ++i)
		{
			if (originRefineLevel[i] != refineLevel[i])
			{
				var obj = UIUtils.Instantiate(myPropItem, myPropSlot, false);
				obj.SetActive(true);
				var (type, value) = BattleFormula.CalcEquipRefineProp(equipInfo, i, originRefineLevel[i]);
				var (_, nextValue) = BattleFormula.CalcEquipRefineProp(equipInfo, i, refineLevel[i]);
				var propItem = obj.GetComponent<PlayerPropItem>();
				propItem.Init(type, value, nextValue);
				// The origin level adds origin - 1 plain stars.
				for (var j = 1; j < originRefineLevel[i]; j++)
				{
					propItem.myPropTypeText.text += "★";
				}

				// Each gained level adds a colored filled star, so going from 1 to 3 adds two.
				for (var j = originRefineLevel[i]; j < refineLevel[i]; j++)
				{
					propItem.myPropTypeText.text += "<color=#F7CE6F>★</color>";
				}
			}
		}
	}
}
