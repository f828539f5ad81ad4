/*
 * Fills a tooltip with item or plain text content and places it beside an anchor rect. Each Show
 * fills the content, then CalcScreenPos measures the popup and takes the anchor's world corners.
 * It either uses the given side or picks the first side in myPosOrder whose outer corner stays on
 * the canvas. UIUtils.Align then moves the popup, and the base MemoObj.Show displays it.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;

public class ItemMemoObj : MemoObj
{
    /// <summary>
    /// Gap between anchor and popup in the popup's local units; it is converted to world units with
    /// the popup's local-to-world ratio.
    /// </summary>
    public float myDistanceBetween;
    public List<UIRelPosType> myPosOrder;

    public MemoObjItem myMemoObjItem;

    #region 初始化世界坐标轴上的宽高

    private float myMemoWorldWidth;
    private float myMemoWorldHeight;

    private float myMemoLocalWidth;
    private float myMemoLocalHeight;

    /// <summary>
    /// Size is measured only on the first placement and cached, so later changes to the popup's
    /// size or scale are not picked up.
    /// </summary>
    private bool mySourceWorldWHInited = false;

    private void InitSourceWorldWH()
    {
        if (mySourceWorldWHInited) return;
        mySourceWorldWHInited = true;

        var sourRt = myMemoObj.GetComponent<RectTransform>();
        var sourCorners = new Vector3[4];
        sourRt.GetWorldCorners(sourCorners);
        // Unity's corner order is bottom-left, top-left, top-right, bottom-right, so corner 2
        // minus corner 1 gives width and corner 1 minus corner 0 gives height.
        myMemoWorldWidth = (sourCorners[2] - sourCorners[1]).x;
        myMemoWorldHeight = (sourCorners[1] - sourCorners[0]).y;
            
        myMemoLocalWidth = sourRt.rect.width;
        myMemoLocalHeight = sourRt.rect.height;
    }

    #endregion

    public void Show(RectTransform rtIcon, int collectionId, int amount, UIRelPosType? posType = null)
    {
        InitContent(collectionId, amount);
        CalcScreenPos(rtIcon, posType);
        Show();
    }
    
    public void Show(RectTransform rt, string name, string desc, UIRelPosType? posType = null)
    {
        myMemoObjItem.myName.text = name;
        myMemoObjItem.myDesc.text = desc;
        CalcScreenPos(rt, posType);
        Show();
    }

    private void InitContent(int collectionId, int amount)
    {
        var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(collectionId);

        if (itemInfo == null)
        {
            LogUtils.Error($"{collectionId} itemInfo is null");
        }

        var icon = ResourceManager.Instance.LoadSprite(itemInfo.Icon);

        myMemoObjItem.myIcon.sprite = icon;
        myMemoObjItem.myName.text = LanguageManager.Instance.GetText(itemInfo.Name);
        myMemoObjItem.myDesc.text = LanguageManager.Instance.GetText(itemInfo.GetDesc());

        if (myMemoObjItem.myUnderName != null)
        {
            myMemoObjItem.myUnderName.gameObject.SetActive(false);
        }

        if (myMemoObjItem.myAfterName != null)
        {
            myMemoObjItem.myAfterName.gameObject.SetActive(false);
        }
    }

    private void CalcScreenPos(RectTransform rt, UIRelPosType? posType)
    {
        InitSourceWorldWH();

        var targetCorners = new Vector3[4];
        rt.GetWorldCorners(targetCorners);

        // An explicit side skips the on-screen test.
        var choosePos = posType ?? ChoosePosType(GetComponentInParent<Canvas>(), myPosOrder, myMemoWorldWidth, myMemoWorldHeight,
            myMemoLocalWidth, myMemoLocalHeight, targetCorners,
            myDistanceBetween);
        UIUtils.Align(myMemoObj.GetComponent<RectTransform>(), myMemoWorldWidth, myMemoWorldHeight, myMemoLocalWidth,
            myMemoLocalHeight,
            targetCorners, choosePos, myDistanceBetween);
    }


    /// <summary>
    /// Each candidate point is the popup's far corner on that side. For Left it is the anchor's
    /// top-left x minus the popup's width and the gap: with a popup 200 local units and 2 world
    /// units wide and a gap of 10, the gap adds 10 / 200 * 2 = 0.1 world units. Entries other than
    /// the four sides are skipped.
    /// </summary>
    private static UIRelPosType ChoosePosType(Canvas canvas, List<UIRelPosType> posOrder, float sourceWorldWidth,
        float sourceWorldHeight, float sourceLocalWidth, float sourceLocalHeight, Vector3[] targetCorners,
        float distance)
    {
        Vector3 p = default;
        foreach (var posType in posOrder)
        {
            switch (posType)
            {
                case UIRelPosType.Left:
                    p = targetCorners[1];
                    p.x -= sourceWorldWidth;
                    p.x -= distance / sourceLocalWidth * sourceWorldWidth;
                    break;
                case UIRelPosType.Right:
                    p = targetCorners[2];
                    p.x += sourceWorldWidth;
                    p.x += distance / sourceLocalWidth * sourceWorldWidth;
                    break;
                case UIRelPosType.Above:
                    p = targetCorners[1];
                    p.y += sourceWorldHeight;
                    p.y += distance / sourceLocalHeight * sourceWorldHeight;
                    break;
                case UIRelPosType.Below:
                    p = targetCorners[0];
                    p.y -= sourceWorldHeight;
                    p.y -= distance / sourceLocalHeight * sourceWorldHeight;
                    break;
                default:
                    continue;
            }

            var localPos = canvas.transform.InverseTransformPoint(p);
            var pixelRect = canvas.pixelRect;
            // Maps the canvas-local point to a 0 to 1 range, taking the canvas's local origin as
            // its centre: x = 300 on a 1280-pixel canvas with scale factor 1 gives 300 / 1280 +
            // 0.5 ≈ 0.73, which is on screen.
            var pixelPos = Vector3.Scale(localPos, new Vector3(canvas.scaleFactor / pixelRect.width,
                               canvas.scaleFactor / pixelRect.height)) + new Vector3(0.5f, 0.5f);
            if (pixelPos.x >= 0 && pixelPos.x <= 1 && pixelPos.y >= 0 && pixelPos.y <= 1)
            {
                return posType;
            }
        }

        // When no side fits, the first listed side is used anyway.
        return posOrder[0];
    }
}
