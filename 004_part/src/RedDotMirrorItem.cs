/// <summary>
/// 镜子红点 指向某一红点，注意不要成环
/// </summary>
public class RedDotMirrorItem : RedDotItemBase
{
    public RedDotItemBase myMirrorItem;

    /// <summary>
    /// Subscribes to a target assigned in the inspector; SetMirror handles one assigned later.
    /// </summary>
    private void Awake()
    {
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged += MyMirrorItem_OnRedDotChanged;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged -= MyMirrorItem_OnRedDotChanged;
        }
    }

    public void SetMirror(RedDotItemBase redDotItem)
    {
        // Unsubscribing from the old target first stops it from still refreshing this mirror after
        // the switch.
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged -= MyMirrorItem_OnRedDotChanged;
        }

        myMirrorItem = redDotItem;
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged += MyMirrorItem_OnRedDotChanged;
        }
        Refresh();
    }

    private void MyMirrorItem_OnRedDotChanged(bool obj)
    {
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // The target raises its event after setting IsShow, so reading IsShow here gives the new
        // state.
        return myMirrorItem != null && myMirrorItem.IsShow;
    }
}
