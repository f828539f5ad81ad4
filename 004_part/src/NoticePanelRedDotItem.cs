/*
 * Shows a red dot until the item is clicked once. The click is saved as a stored boolean flag, and
 * after that ShowRedDot returns false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NoticePanelRedDotItem : RedDotItemBase, IPointerClickHandler
{
    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    public override bool ShowRedDot()
    {
        if (PlayerDataManager.Instance.GetValue<bool>("NoticePanelRedDotItem"))
        {
            return false;
        }
        return true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Calling Refresh after saving re-reads ShowRedDot, which now hides the dot.
        PlayerDataManager.Instance.SetValue("NoticePanelRedDotItem", true);
        Refresh();
    }
}
