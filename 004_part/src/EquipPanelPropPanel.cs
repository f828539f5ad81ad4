/*
 * Fills the stat rows of an equipment panel, each showing a current value next to a preview value.
 * All four Init overloads end in the last one; the five-argument forms pass the same levels as
 * both current and next, so nothing changes. Refine rows also get stars that mark the current
 * refine level and the levels the preview adds.
 */
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class EquipPanelPropPanel : CharacterPanelPropPanelBase
{
	public PlayerPropItem myMainPropItem;
	public PlayerPropItem mySecPropItem;
	public List<PlayerPropItem> myRefinePropItems;
	public List<GameObject> myRefineGos;

	/// <summary>
	/// myPropItems comes from the base class and is filled in the order main, secondary, then
	/// refine items.
	/// </summary>
	private void Awake()
	{
		myPropItems = new List<PlayerPropItem>();
		myPropItems.Add(myMainPropItem);
		myPropItems.Add(mySecPropItem);
		myPropItems.AddRange(myRefinePropItems);
	}

	public void Init(int equipId, int level, int upgradeLevel, List<int> refineLevel, bool instant = true)
	{
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(equipId);
		Init(equipInfo, level, upgradeLevel, refineLevel, level, upgradeLevel, refineLevel, instant);
	}

	public void Init(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevel, bool instant = true)
	{
		Init(equipInfo, level, upgradeLevel, refineLevel, level, upgradeLevel, refineLevel, instant);
	}

	public void Init(int equipId, int level, int upgradeLevel, List<int> refineLevel, int nextLevel, int nextUpgradeLevel, List<int> nextRefineLevel,
		bool instant = true)
	{
		var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(equipId);
		Init(equipInfo, level, upgradeLevel, refineLevel, nextLevel, nextUpgradeLevel, nextRefineLevel, instant);
	}

	/// <summary>
	/// Main and secondary rows are optional and skipped when not assigned. Both prop dictionaries
	/// must contain the equipment's prop type, because they are read by indexer.
	/// </summary>
	public void Init(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevel, int nextLevel, int nextUpgradeLevel,
		List<int> nextRefineLevel, bool instant = true)
	{
		if (myMainPropItem != null)
		{
			var propDic = BattleFormula.CalcEquipMainProps(equipInfo, level, upgradeLevel);
			var nextPropDic = BattleFormula.CalcEquipMainProps(equipInfo, nextLevel, nextUpgradeLevel);
			myMainPropItem.Init(equipInfo.MainPropType, propDic[equipInfo.MainPropType], nextPropDic[equipInfo.MainPropType], instant);
		}

		if (mySecPropItem != null)
		{
			var propDic = BattleFormula.CalcEquipSecProps(equipInfo, level, upgradeLevel);
			var nextPropDic = BattleFormula.CalcEquipSecProps(equipInfo, nextLevel, nextUpgradeLevel);
			mySecPropItem.Init(equipInfo.SecPropType, propDic[equipInfo.SecPropType], nextPropDic[equipInfo.SecPropType], instant);
		}

		if (myRefinePropItems.Count > 0)
		{
			for (var i = 0; i < myRefinePropItems.Count; ++i)
			{
				// Refine rows beyond the equipment's configured refine prop types are hidden; the
				// level lists must have an entry for every configured type.
				if (i >= equipInfo.RefinePropTypes.Count)
				{
					myRefinePropItems[i].gameObject.SetActive(false);
					continue;
				}

				myRefinePropItems[i].gameObject.SetActive(true);
				var (type, value) = BattleFormula.CalcEquipRefineProp(equipInfo, i, refineLevel[i]);
				var (_, nextValue) = BattleFormula.CalcEquipRefineProp(equipInfo, i, nextRefineLevel[i]);
				myRefinePropItems[i].Init(type, value, nextValue, instant);
				// Level r adds r - 1 filled stars, so level 1 has none and level 3 has two,
				// appended after the row is initialized.
				for (var j = 1; j < refineLevel[i]; j++)
				{
					myRefinePropItems[i].myPropTypeText.text += "★";
				}

				// One colored hollow star for each level the preview adds; current 2 and next 4
				// append two.
				for (var j = refineLevel[i]; j < nextRefineLevel[i]; j++)
				{
					myRefinePropItems[i].myPropTypeText.text += "<color=#F7CE6F>☆</color>";
				}
			}

			foreach (var go in myRefineGos)
			{
				// This block runs only when refine items exist, so each of these objects is
				// switched on.
				go.SetActive(myRefinePropItems.Count != 0);
			}
		}
	}
}
