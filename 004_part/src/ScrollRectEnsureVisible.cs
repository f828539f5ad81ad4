using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 放在ScrollRect上，滚动到让某一项处在视口中间（不超出内容的边界）
/// </summary>
public class ScrollRectEnsureVisible : MonoBehaviour
{
    public void CenterOnItem(RectTransform item)
    {
        var scrollRect = GetComponent<ScrollRect>();
        var content = scrollRect.content;
        var viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)transform;
        // The item's centre in the content's own space.
        Vector3 itemCenter = content.InverseTransformPoint(item.TransformPoint(item.rect.center));
        var contentRect = content.rect;
        var viewSize = viewport.rect.size;

        if (scrollRect.horizontal)
        {
            float scrollWidth = contentRect.width - viewSize.x;
            if (scrollWidth > 0)
            {
                // 0 shows the left edge of the content, 1 the right edge.
                float left = Mathf.Clamp(itemCenter.x - contentRect.xMin - viewSize.x / 2, 0, scrollWidth);
                scrollRect.horizontalNormalizedPosition = left / scrollWidth;
            }
        }
        if (scrollRect.vertical)
        {
            float scrollHeight = contentRect.height - viewSize.y;
            if (scrollHeight > 0)
            {
                // 1 shows the top edge of the content, 0 the bottom edge.
                float top = Mathf.Clamp(contentRect.yMax - itemCenter.y - viewSize.y / 2, 0, scrollHeight);
                scrollRect.verticalNormalizedPosition = 1 - top / scrollHeight;
            }
        }
    }
}
