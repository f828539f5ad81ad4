/*
 * One selectable icon in the initial panel. Its toggle reports its icon name and on or off state
 * to the PlayerInitialPanel found among its parents in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconItem : MonoBehaviour
{
    public Toggle myToggle;

    public string myIcon;

    private PlayerInitialPanel myPanel;

    private void Awake()
    {
        myPanel = GetComponentInParent<PlayerInitialPanel>();
        myToggle.onValueChanged.AddListener(HandleToggleChanged);
    }

    private void HandleToggleChanged(bool selected)
    {
        myPanel.SelectIcon(myIcon, selected);
    }
}
