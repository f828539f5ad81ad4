/*
 * Sits on a ToggleGroup and receives value changes from member UIToggles. When
 * InteractableWhenIsOn is false, a toggle that is on becomes non-interactable and a toggle that is
 * off becomes interactable. Each toggle that turns on raises onToggleChanged with its GameObject.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 这个组件只建议用于加在ToggleGroup身上,可自动将组内的子节点UIToggle注册到这个组件
/// </summary>
[RequireComponent(typeof (ToggleGroup))]
public class UIToggleGroup : UIBase
{
    public ToggleGroup myGroup;

    [Tooltip("ToggleOn的状态是否可交互")]
    public bool InteractableWhenIsOn;

    void Reset()
    {
        myGroup = GetComponent<ToggleGroup>();
    }


    public event Action<GameObject> onToggleChanged;

    public GameObject CurrentSelect
    {
        get
        {
            // Returns the object of the first active toggle, or null when no toggle is on.
            foreach (var toggle in myGroup.ActiveToggles())
            {
                return toggle.gameObject;
            }
            return null;
        }
    }

    public void ToggerValueChangedHandler(UIToggle toggle)
    {
        if (!InteractableWhenIsOn)
        {
            toggle.interactable = !toggle.isOn;
        }

        // Turning off raises no event; only the toggle that turns on reports.
        if (!toggle.isOn)
        {
            return;
        }

        if (onToggleChanged != null)
        {
            onToggleChanged(toggle.gameObject);
        }
    }
}
