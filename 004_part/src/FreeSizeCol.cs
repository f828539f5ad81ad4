/*
 * Stacks the active children top to bottom and sizes itself to fit them. Width is the widest
 * child. Height is the sum of child heights plus spacing between them and both paddings, raised to
 * the parent's height or to myMinHeight. Each child's localPosition is then set as its center
 * relative to the column's center, moving down from the top padding.
 */
using UnityEngine;

public class FreeSizeCol : FreeSizeBase
{
    /// <summary>
    /// 方向自动固定为Col竖
    /// </summary>
    public SpriteAlignment myAlign;

    public TextAlignment myItemAlignment;

    public float mySpacing;

    /// <summary>
    /// 最低高度
    /// </summary>
    public float myMinHeight;

    /// <summary>
    /// 是否至少有父节点那么高
    /// </summary>
    public bool myMinParentHeight;

    /// <summary>
    /// 距离顶部最小距离
    /// </summary>
    public float myPaddingTop;

    /// <summary>
    /// 距离底部最小距离
    /// </summary>
    public float myPaddingBottom;


    protected override void ResizeImpl()
    {
        // With no children at all, size and positions stay untouched; children that are all
        // inactive still go through and yield only the paddings minus one spacing.
        if (transform.childCount == 0)
        {
            return;
        }

        float width = 0;
        float height = myPaddingTop + myPaddingBottom;
        foreach (RectTransform rc in transform)
        {
            if (rc.gameObject.activeSelf == false)
            {
                continue;
            }
            var rcSize = rc.rect.size;
            if (rcSize.x > width)
            {
                width = rcSize.x;
            }
            height += rcSize.y + mySpacing;
        }
        // Drops the spacing added after the last item: children 40 and 60, spacing 10, paddings 5
        // and 5 give 10 + 50 + 70 - 10 = 120.
        height -= mySpacing;

        // When following the parent's height, myMinHeight is ignored.
        if (myMinParentHeight)
        {
            var pr = transform.parent as RectTransform;
            if (height < pr.rect.height)
            {
                height = pr.rect.height;
            }
        }
        else
        {
            if (height < myMinHeight)
            {
                height = myMinHeight;
            }
        }

        var size = new Vector2(width, height);
        UIUtils.SetSize(transform as RectTransform, size, myAlign);

        // Starts at the top edge less the top padding. With height 120 and top 5 this is 55, so a
        // 40-tall child centers at 35, then offsetY becomes 5 and a 60-tall child centers at -25.
        var offsetY = size.y / 2 - myPaddingTop;
        foreach (RectTransform rc in transform)
        {
            if (rc.gameObject.activeSelf == false)
            {
                continue;
            }
            var rcSize = rc.rect.size;
            var y = offsetY - rcSize.y / 2;
            float x = 0;
            // Any alignment other than Left or Right leaves x at 0, centering the child.
            if (myItemAlignment == TextAlignment.Left)
            {
                x = rcSize.x / 2 - size.x / 2;
            }
            else if (myItemAlignment == TextAlignment.Right)
            {
                x = size.x / 2 - rcSize.x / 2;
            }
            rc.localPosition = new Vector3(x, y);
            offsetY -= rcSize.y + mySpacing;
        }
    }
}
