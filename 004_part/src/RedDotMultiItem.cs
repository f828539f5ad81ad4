/*
 * Combines several red dots: it shows when any listed item would show. It refreshes once per frame
 * after any of them reports a change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可接受多个红点系统通知的
/// </summary>
public class RedDotMultiItem : RedDotItemBase
{
    public List<RedDotItemBase> myItems;
    private bool IsDirty;

    /// <summary>
    /// Editor reset fills the list with the other red-dot components on this object, skipping multi
    /// items so none lists itself.
    /// </summary>
    private void Reset()
    {
        myItems = new List<RedDotItemBase>();
        foreach (var itemBase in GetComponents<RedDotItemBase>())
        {
            if (itemBase is RedDotMultiItem)
            {
                continue;
            }
            myItems.Add(itemBase);
        }
    }

    private void Awake()
    {
        foreach (var item in myItems)
        {
            item.OnRedDotChanged += Go_OnRedDotChanged;
        }
    }

    private void Update()
    {
        if (!IsDirty)
        {
            return;
        }
        // When several children change in one frame, they lead to a single Refresh here.
        IsDirty = false;
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        foreach (var item in myItems)
        {
            item.OnRedDotChanged -= Go_OnRedDotChanged;
        }
    }

    private void Go_OnRedDotChanged(bool obj)
    {
        IsDirty = true;
    }

    public override bool ShowRedDot()
    {
        foreach (var item in myItems)
        {
            // Calls each child's ShowRedDot directly rather than reading its IsShow.
            if (item.ShowRedDot())
            {
                return true;
            }
        }
        return false;
    }
}
