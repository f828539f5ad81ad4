/*
 * Base red-dot marker. Refresh asks the overridable ShowRedDot, stores the answer in IsShow,
 * toggles myRedDotObj and raises OnRedDotChanged so mirrors and groups can follow. Player updates
 * trigger Refresh.
 */
using System;
using UnityEngine;

/// <summary>
/// 红点系统显示
/// </summary>
public class RedDotItemBase : PlayerUIBase
{
    public GameObject myRedDotObj;

    public bool IsShow
    {
        get;
        protected set;
    }
    public event Action<bool> OnRedDotChanged;

    private void Awake()
    {
    }

    public virtual bool ShowRedDot()
    {
        return false;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
    }

    public virtual void Refresh()
    {
        IsShow = ShowRedDot();
        if (myRedDotObj != null)
        {
            myRedDotObj.SetActive(IsShow);
        }

        OnRedDotChanged?.Invoke(IsShow);
    }
}
