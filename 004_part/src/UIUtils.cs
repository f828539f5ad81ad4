/*
 * Static helpers for UI code. They instantiate prefabs, including after an async load, and destroy
 * children from a snapshot list. They resize a RectTransform while one aligned point stays put,
 * and fit an outer frame around inner content. They also project world points onto a canvas and
 * place a tooltip beside a target's world corners. The fitting helpers and Align all move rects
 * through SetSize or by setting position directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI工具：实例化、清空子节点、按对齐方式改大小、摆放提示框
/// </summary>
public static class UIUtils
{
    public static GameObject Instantiate(this GameObject prefab, Transform parent, bool worldPositionStays = true)
    {
        return GameObject.Instantiate(prefab, parent, worldPositionStays);
    }

    public static GameObject Instantiate(this Transform parent, GameObject prefab, bool worldPositionStays = true)
    {
        return GameObject.Instantiate(prefab, parent, worldPositionStays);
    }

    /// <summary>
    /// 异步加载预制体（路径相对于ResourceManager.PREFAB_PATH）并实例化到parent下
    /// </summary>
    public static void InstantiateAsync(string path, Transform parent, Action<GameObject> callback)
    {
        // The callback runs only when the prefab loaded and the parent still exists. Otherwise
        // nothing is created and the callback is skipped.
        ResourceManager.Instance.LoadPrefabAsync(path, prefab =>
        {
            // The parent may be gone by the time the load finishes.
            if (prefab == null || parent == null)
            {
                return;
            }
            // worldPositionStays is false, so the copy keeps the prefab's local layout under the
            // new parent.
            var go = Instantiate(prefab, parent, false);
            if (callback != null)
            {
                callback(go);
            }
        });
    }

    public static void DestroyChildren(this Transform parent)
    {
        // Destroy takes effect after the current frame, and the loop walks a copied list, so
        // destroying children never changes the collection being iterated.
        foreach (var child in GetChildren(parent))
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 只销毁激活的子节点，隐藏的模板留下
    /// </summary>
    public static void DestroyActivedChildren(this Transform parent)
    {
        foreach (var child in GetChildren(parent))
        {
            // Only activeSelf is checked, so an active child under an inactive parent still counts
            // as active and is destroyed.
            if (child.gameObject.activeSelf)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    //先取出子节点列表，销毁时不改变正在遍历的集合
    private static List<Transform> GetChildren(Transform parent)
    {
        var ret = new List<Transform>(parent.childCount);
        foreach (Transform child in parent)
        {
            ret.Add(child);
        }
        return ret;
    }

    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        // Returns the existing component when there is one; a new one is added only when none is
        // found.
        var ret = component.GetComponent<T>();
        if (ret == null)
        {
            ret = component.gameObject.AddComponent<T>();
        }
        return ret;
    }

    /// <summary>
    /// 改变大小，align指定的点（角、边的中点或中心）位置不变；Custom时轴心不变
    /// </summary>
    public static void SetSize(RectTransform rt, Vector2 size, SpriteAlignment align)
    {
        // Worked example: pivot (0.5, 0.5), align TopLeft (fixed point (0, 1)), width 100 to 200.
        // Then delta is (100, 0) and the move is (0.5 × 100, 0) = (50, 0). The centre shifts right
        // by 50, so the left edge stays where it was.
        var delta = size - rt.rect.size;
        var pivot = rt.pivot;
        var fixedPoint = AlignPoint(align, pivot);
        // Adding the difference, rather than setting sizeDelta to size, also works when the
        // anchors are stretched, because the rect's size grows by the same delta either way.
        rt.sizeDelta += delta;
        // The pivot stays put while the rect grows around it, so the position moves by the
        // distance between the pivot and the fixed point, scaled into the parent's units.
        var move = new Vector3((pivot.x - fixedPoint.x) * delta.x, (pivot.y - fixedPoint.y) * delta.y, 0);
        // The offset is in the rect's own units, so it is scaled by localScale to move the
        // position correctly in the parent.
        rt.localPosition += Vector3.Scale(move, rt.localScale);
    }

    private static Vector2 AlignPoint(SpriteAlignment align, Vector2 pivot)
    {
        switch (align)
        {
            case SpriteAlignment.Center: return new Vector2(0.5f, 0.5f);
            case SpriteAlignment.TopLeft: return new Vector2(0, 1);
            case SpriteAlignment.TopCenter: return new Vector2(0.5f, 1);
            case SpriteAlignment.TopRight: return new Vector2(1, 1);
            case SpriteAlignment.LeftCenter: return new Vector2(0, 0.5f);
            case SpriteAlignment.RightCenter: return new Vector2(1, 0.5f);
            case SpriteAlignment.BottomLeft: return new Vector2(0, 0);
            case SpriteAlignment.BottomCenter: return new Vector2(0.5f, 0);
            case SpriteAlignment.BottomRight: return new Vector2(1, 0);
        }
        // Any other alignment, such as Custom, returns the pivot itself, so the move is zero and
        // the pivot point stays fixed.
        return pivot;
    }

    /// <summary>
    /// 外框包住inner加上边距，限制在最小最大值之间（最大值为0时不限制）；inner放在边距内的中心
    /// </summary>
    public static void SetOutterSizeByInner(RectTransform outter, RectTransform inner, SpriteAlignment align,
        float paddingLeft, float paddingRight, float paddingTop, float paddingButtom,
        float minX, float minY, float maxX, float maxY)
    {
        // Worked example: inner 100 wide, left padding 10, right 30, maxX 120. The width 140 is
        // cut to 120, and inner x becomes (10 − 30) / 2 = −10, measured from the outer's local
        // origin.
        var innerSize = inner.rect.size;
        float width = innerSize.x + paddingLeft + paddingRight;
        float height = innerSize.y + paddingTop + paddingButtom;
        if (maxX > 0)
            width = Mathf.Min(width, maxX);
        if (maxY > 0)
            height = Mathf.Min(height, maxY);
        // The minimum is applied after the maximum, so minX wins when it is larger than maxX.
        width = Mathf.Max(width, minX);
        height = Mathf.Max(height, minY);
        SetSize(outter, new Vector2(width, height), align);
        inner.localPosition = new Vector3((paddingLeft - paddingRight) / 2, (paddingButtom - paddingTop) / 2, inner.localPosition.z);
    }

    public static void SetOutterWidthByInner(RectTransform outter, RectTransform inner, SpriteAlignment align,
        float paddingLeft, float paddingRight, float minX, float minY)
    {
        float width = Mathf.Max(inner.rect.width + paddingLeft + paddingRight, minX);
        // The height stays as it is, only raised to minY; only the width follows the inner.
        float height = Mathf.Max(outter.rect.height, minY);
        SetSize(outter, new Vector2(width, height), align);
        inner.localPosition = new Vector3((paddingLeft - paddingRight) / 2, inner.localPosition.y, inner.localPosition.z);
    }

    public static void SetOutterHeightByInner(RectTransform outter, RectTransform inner, SpriteAlignment align,
        float paddingTop, float paddingButtom, float minX, float minY)
    {
        float width = Mathf.Max(outter.rect.width, minX);
        float height = Mathf.Max(inner.rect.height + paddingTop + paddingButtom, minY);
        SetSize(outter, new Vector2(width, height), align);
        inner.localPosition = new Vector3(inner.localPosition.x, (paddingButtom - paddingTop) / 2, inner.localPosition.z);
    }

    /// <summary>
    /// 世界坐标转成canvas上UI的世界坐标
    /// </summary>
    public static Vector3 worldToUIPos(Vector3 worldPos, Canvas canvas)
    {
        // The world point is always projected through Camera.main, whichever camera the canvas
        // uses.
        var screenPos = Camera.main.WorldToScreenPoint(worldPos);
        // An overlay canvas has no camera and its world units are screen pixels.
        if (canvas.worldCamera == null)
        {
            // The z value is 0 because an overlay canvas places UI by screen pixels.
            return new Vector3(screenPos.x, screenPos.y, 0);
        }
        // A camera canvas lies in a plane in front of its camera, at the canvas's own depth.
        var cam = canvas.worldCamera;
        // The depth is the canvas's distance along the camera's forward axis, so the result lands
        // on the canvas plane.
        float depth = Vector3.Dot(canvas.transform.position - cam.transform.position, cam.transform.forward);
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
    }

    /// <summary>
    /// 把提示框rt摆到目标旁边：左右时顶边对齐，上下时左边对齐，中间隔distance（本地单位）。
    /// 宽高是提示框的世界大小和本地大小，targetCorners是目标的世界四角（左下、左上、右上、右下）。
    /// </summary>
    public static void Align(RectTransform rt, float worldWidth, float worldHeight, float localWidth, float localHeight,
        Vector3[] targetCorners, Common.UIRelPosType posType, float distance)
    {
        // distance is in the tooltip's local units, so it is converted with the tooltip's
        // world-to-local ratio. For example, local width 200 and world width 2 turn distance 10
        // into 0.1.
        float gapX = distance / localWidth * worldWidth;
        float gapY = distance / localHeight * worldHeight;
        float minX;
        float minY;
        switch (posType)
        {
            case Common.UIRelPosType.Left:
                // Left side: the tooltip's right edge sits one gap left of the target's left edge,
                // and its top lines up with the target's top.
                minX = targetCorners[1].x - gapX - worldWidth;
                minY = targetCorners[1].y - worldHeight;
                break;
            case Common.UIRelPosType.Right:
                minX = targetCorners[2].x + gapX;
                minY = targetCorners[2].y - worldHeight;
                break;
            case Common.UIRelPosType.Above:
                minX = targetCorners[1].x;
                minY = targetCorners[1].y + gapY;
                break;
            default:
                // Any other type places the tooltip below the target, with left edges aligned and
                // its top one gap under the target's bottom.
                minX = targetCorners[0].x;
                minY = targetCorners[0].y - gapY - worldHeight;
                break;
        }
        var pivot = rt.pivot;
        // minX and minY are the tooltip's bottom-left corner; adding pivot × world size turns that
        // corner into the position of the pivot.
        rt.position = new Vector3(minX + pivot.x * worldWidth, minY + pivot.y * worldHeight, rt.position.z);
    }
}
