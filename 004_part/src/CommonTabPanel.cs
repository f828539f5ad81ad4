/*
 * Reports which tab of a toggle group is selected and finds a tab object by its type, using the
 * CommonTabPanelToggle on each toggle to map between objects and types.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class CommonTabPanel : MonoBehaviour
{
    public UIToggleGroup myToggleGroup;
    public Button myListBtn;

    public CommonTabPanelToggle.CommonTabPanelToggleType CurrentToggleType
    {
        // Needs a current selection that carries a CommonTabPanelToggle, or the member access
        // fails.
        get
        {
            return myToggleGroup.CurrentSelect.GetComponent<CommonTabPanelToggle>().myToggleType;
        }
    }

    public GameObject GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType type, bool includeInactive = false)
    {
        // Returns the first match in hierarchy order, or null; inactive tabs are skipped unless
        // includeInactive is true.
        var toggles = myToggleGroup.myGroup.GetComponentsInChildren<CommonTabPanelToggle>(includeInactive);
        foreach (var item in toggles)
        {
            if(item.myToggleType == type)
            {
                return item.gameObject;
            }
        }
        return null;
    }
}
