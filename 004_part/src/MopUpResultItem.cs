/*
 * Fills one row of the sweep result list with a label and one scaled-down award icon per
 * AwardData. Each icon sits in its own new slot object. MopUpResultPanel creates the row with a
 * zero-based round index, or with a negative index for the totals row.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扫荡结果领取，单条数据
/// </summary>
public class MopUpResultItem : MonoBehaviour
{
    public Text myIndexText;
    public Transform mySlot;


    public void Init(int index, System.Collections.Generic.List<AwardData> awardList)
    {
        // Round indexes are zero-based and the label shows index + 1, so index 0 reads as round 1.
        if (index >= 0)
        {
            myIndexText.text = string.Format(LanguageManager.Instance.GetText("MopUpResultItem.index"), index + 1);
        }
        else
        {
            myIndexText.text = LanguageManager.Instance.GetText("MopUpResultItem.total");
        }

        foreach (var item in awardList)
        {
            GameObject slot = new GameObject("slot", typeof(RectTransform));
            slot.transform.SetParent(mySlot);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localRotation = Quaternion.identity;
            slot.transform.localScale = Vector3.one;
            var itemIcon = ItemIconManager.Instance.InstantiateAward(slot.transform, item);
            itemIcon.myItemIcon.SetScale(0.7f);
        }
    }
}
