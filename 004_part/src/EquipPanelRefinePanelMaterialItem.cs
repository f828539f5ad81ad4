/*
 * Shows one refine material slot: either a real spare copy, or, given only an id, a placeholder
 * with a red "0" count and an info popup on click.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class EquipPanelRefinePanelMaterialItem : MonoBehaviour
{
	public Transform myIconSlot;

	protected CSLeaker __leaker;

	private void Awake()
	{
		__leaker = CSLeaker.Create(this);
	}

	public void Init(ItemData itemData)
	{
		// The slot is emptied first, so repeated Init calls leave a single icon.
		UIUtils.DestroyChildren(myIconSlot);
		ItemIconManager.Instance.Instantiate(itemData, myIconSlot);
	}

	public void Init(int itemId)
	{
		UIUtils.DestroyChildren(myIconSlot);
		var icon = ItemIconManager.Instance.Instantiate(itemId, myIconSlot);
		icon.SetBottomText(GlobalColors.WrapColor("0", GlobalColors.Instance.Red));
		icon.SetClickPopupInfoDialog();
	}
}
