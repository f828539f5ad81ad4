/*
 * Plays back sweep results as an animated list. After a start delay it adds one MopUpResultItem
 * row per PlayerAwardMsg, then a totals row built by merging all awards, waiting myInterval
 * between rows. Init must run first: it shows or hides the target item, hides the completion
 * objects and destroys rows left from earlier runs before starting the coroutine. After each new
 * row the list container is repositioned a frame later, and once all rows are out the completion
 * objects reappear and a level-up dialog may pop up.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扫荡结果界面
/// </summary>
public class MopUpResultPanel : MonoBehaviour
{
    public float myStartDelay = 1f;
    public float myInterval = 0.6f;

    public GameObject[] myCompleteObjs;
    public GameObject myResultPrefab;
    public GameObject myTotalResultPrefab;
    public RectTransform myResultSlot;

    public GameObject myTargetObj;
    public ItemIcon myTargetIcon;

    private List<MopUpResultItem> myItemList = new List<MopUpResultItem>();

    /// <summary>
    /// A targetId of 0 or below hides the target icon; targetCount is drawn as the required count
    /// under it.
    /// </summary>
    public void Init(List<PlayerAwardMsg> awardList, int targetId = 0, int targetCount = 0)
    {
        //显示目标
        if (targetId > 0)
        {
            myTargetObj.gameObject.SetActive(true);
            var itemData = MeManager.MainPlayer.GetItemById(targetId);
            myTargetIcon.Init(itemData, true)
                .SetBottomRequireCount(targetCount);
        }
        else
        {
            myTargetObj.gameObject.SetActive(false);
        }


        //数据获取完毕后再显示
        foreach (var go in myCompleteObjs)
        {
            go.SetActive(false);
        }

        //清除之前的数据
        foreach (var item in myItemList)
        {
            Destroy(item.gameObject);
        }
        myItemList.Clear();

        StartCoroutine(PlayResult(awardList));
    }

    private IEnumerator PlayResult(List<PlayerAwardMsg> msgList)
    {
        yield return new WaitForSeconds(myStartDelay);

        //实例化预制体
        for (int i = 0; i < msgList.Count; i++)
        {
            PlayerAwardMsg awardMsg = msgList[i];
            var go = UIUtils.Instantiate(myResultPrefab, myResultSlot, false);
            go.SetActive(true);
            var item = go.GetComponent<MopUpResultItem>();
            item.Init(i, awardMsg.DataList);

            myItemList.Add(item);

            UpdateResultSlotPos();
            //等待一定时间，播放下一条数据
            yield return new WaitForSeconds(myInterval);
        }

        //总收益
        var awardList = MergeAward(msgList);
        {
            var go = UIUtils.Instantiate(myTotalResultPrefab, myResultSlot, false);
            go.SetActive(true);
            var item = go.GetComponent<MopUpResultItem>();
            item.Init(-1, awardList);

            myItemList.Add(item);

            UpdateResultSlotPos();
        }
        yield return new WaitForSeconds(myInterval);

        //模拟操作可关闭
        foreach (var go in myCompleteObjs)
        {
            go.SetActive(true);
        }

        LevelUpConfirmDialog.TryPopup();
    }

    private void UpdateResultSlotPos()
    {
        StartCoroutine(DelayUpdateResultSlotPos());
    }

    private IEnumerator DelayUpdateResultSlotPos()
    {
        // Waits one frame so the layout has recomputed the container's height after the new row
        // was added.
        yield return 0;
        float parentHeight = (myResultSlot.parent as RectTransform).rect.height;
        float slotHeight = myResultSlot.rect.height;
        // Example: with a 600-high parent, a 400-high list gets y = 300, while a 1000-high list
        // gets y = 1000 - 300 = 700, so the list moves up as it grows.
        if (slotHeight < parentHeight)
        {
            myResultSlot.anchoredPosition = new Vector2(0, parentHeight / 2f);
        }
        else
        {
            myResultSlot.anchoredPosition = new Vector2(0, slotHeight - parentHeight / 2f);
        }
    }

    /// <summary>
    /// Groups awards from all rounds by the pair of Id and AgiotageId. The first AwardData seen for
    /// a pair is added to the list, and later ones have their Amount and Agiotage summed into it.
    /// Example: two rounds that each give Id 5 with Amount 10 yield one entry with Amount 20.
    /// </summary>
    private List<AwardData> MergeAward(List<PlayerAwardMsg> msgList)
    {
        List<AwardData> awardList = new List<AwardData>();
        foreach (var msg in msgList)
        {
            foreach (var data in msg.DataList)
            {
                AwardData foundData = Found(awardList, data.Id, data.AgiotageId);
                if (foundData != null)
                {
                    foundData.Amount += data.Amount;
                    foundData.Agiotage += data.Agiotage;
                }
                else
                {
                    awardList.Add(data);
                }
            }
        }
        return awardList;
    }


    private AwardData Found(List<AwardData> list, int id, int agioId)
    {
        foreach (var item in list)
        {
            if (item.Id == id && item.AgiotageId == agioId)
            {
                return item;
            }
        }
        return null;
    }
}
