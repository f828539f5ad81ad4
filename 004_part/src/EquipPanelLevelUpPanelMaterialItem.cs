/*
 * Shows one level-up material: its icon with the owned count, in red when none is owned, and the
 * experience each unit adds.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipPanelLevelUpPanelMaterialItem : MonoBehaviour
{
	public ItemIcon myIcon;
	public Text myAddText;

	protected CSLeaker __leaker;

	private void Awake()
	{
		myIcon.SetClickPopupInfoDialog();
		__leaker = CSLeaker.Create(this);
	}

	public void Init(int itemId, int addExp)
	{
		var count = MeManager.MainPlayer.GetItemAmount(itemId);
		// Zero owned turns the count red; any other amount is black.
		var color = count == 0 ? GlobalColors.Instance.Red : GlobalColors.Instance.Black;
		myIcon.Init(itemId, true).SetBottomText(GlobalColors.WrapColor(string.Format("{0}", count), color));
		myAddText.text = string.Format("+{0}", addExp);
	}
}
