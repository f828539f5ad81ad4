/*
 * Hosts the merge and equip-split panels. When opened with data, it shows the back control and
 * opens merge details for that item.
 */
using UnityEngine;

public class BagualuPanel : PlayerUIBase, IWindowHandler
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public MergePanel myMergePanel;
    public EquipSplitPanel myEquipSplitPanel;

    public void OnClose()
    {

    }

    public void OnOpen(object data)
    {
        // A null payload leaves the panel as it is. Any other payload must be a boxed int item id,
        // or the cast throws.
        if (data == null)
        {
            return;
        }
        myBackBtn.ShowReturnObj();
        myMergePanel.ShowDetailPanel((int)data);
    }
}
