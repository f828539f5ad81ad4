/*
 * Shows the equipment's new upgrade level as a row of marks, along with the level limit that the
 * upgrade unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipUpgradeConfirmDialog : MonoBehaviour
{
	public ItemIconEquip EquipIcon;
	public Transform myUpgradeLevelSlot;
	public Text myUnlockLevelText;
	public GameObject myCurrentUpgradeGo;

	protected CSLeaker __leaker;

	private void Awake()
	{
		__leaker = CSLeaker.Create(this);
	}

	public void Init(ItemData itemData, int upgradeLevel)
	{
		EquipIcon.Init(itemData);
		var upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(upgradeLevel);
		myUnlockLevelText.text = upgradeInfo.LevelLimit.ToString();
		UIUtils.DestroyActivedChildren(myUpgradeLevelSlot);
		// Builds upgradeLevel - 1 marks, the same count the upgrade panel shows for its current
		// marks.
		for (var i = 1; i < upgradeLevel; i++)
		{
			var obj = UIUtils.Instantiate(myCurrentUpgradeGo, myUpgradeLevelSlot, false);
			obj.SetActive(true);
		}
	}
}
