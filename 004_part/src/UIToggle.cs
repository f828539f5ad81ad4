/*
 * Wraps a UGUI Toggle and passes each value change to the registered UIToggleStatusBase
 * components, which show the on or off look. Awake hooks the Toggle's value-changed event. When
 * the Toggle is in a ToggleGroup, Awake also forwards changes to the UIToggleGroup on that group's
 * object. Start pushes the current isOn to all registered statuses.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对UGUI中的Toggle添加了大量功能
/// </summary>
[RequireComponent(typeof (Toggle))]
public class UIToggle : UIBase
{
    //Toggle表现有关的模块
    protected List<UIToggleStatusBase> UIToggleStatusList = new List<UIToggleStatusBase>();

    /// <summary>
    /// Filled on first access to Toggle and cached after that.
    /// </summary>
    private Toggle m_Toggle;

    public Toggle Toggle
    {
        get
        {
            if (m_Toggle == null)
            {
                return m_Toggle = GetComponent<Toggle>();
            }
            return m_Toggle;
        }
    }

    /// <summary>
    /// 空引用自动添加到组
    /// </summary>
    [NonSerialized]
    public UIToggleGroup myGroup;

    void Awake()
    {
        Toggle.onValueChanged.AddListener(ValueChangeHandler);
        if (Toggle.group != null)
        {
            myGroup = Toggle.group.GetComponent<UIToggleGroup>();
            Toggle.onValueChanged.AddListener((value) => { myGroup.ToggerValueChangedHandler(this); });
        }
    }

    protected override void Start()
    {
        base.Start();

        // Applies the starting value once, so registered statuses match isOn even if the value
        // never changes.
        SetValue(Toggle.isOn);
    }

    public bool isOn
    {
        get { return Toggle.isOn; }
        set { Toggle.isOn = value; }
    }

    public bool interactable
    {
        get { return Toggle.interactable; }
        set { Toggle.interactable = value; }
    }

    void ValueChangeHandler(bool value)
    {
        SetValue(value);
    }

    void SetValue(bool value)
    {
        foreach (UIToggleStatusBase status in UIToggleStatusList)
        {
            status.SetValue(value);
        }
    }

    /// <summary>
    /// Duplicates are not checked; a status registered twice gets SetValue twice for each change.
    /// </summary>
    public void RegistUIToggleStatus(UIToggleStatusBase status)
    {
        UIToggleStatusList.Add(status);
    }

    public void UnRegistUIToggleStatus(UIToggleStatusBase status)
    {
        // Removes one registration of the status.
        UIToggleStatusList.Remove(status);
    }
}
