/*
 * Shows a titled set of award icons. Init clears both slots, picks mySlot for up to 14 awards and
 * mySlotBulk for more, and creates one icon per award through ItemIconManager with a bottom count
 * and a click popup. It then hides the close object for myShowCloseDelay seconds before showing it
 * again.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AwardPanel : MonoBehaviour
{
    public Text myTitle;
    public Transform mySlot;
    public Transform mySlotBulk;
    public float myShowCloseDelay = 0.5f;
    public GameObject myCloseObj;

    private List<AwardData> myAwardList;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(PlayerAwardMsg msg, string title = null)
    {
        Init(msg.DataList, title);
    }

    public void Init(List<AwardData> awardList, string title = null)
    {
        // A null or empty title keeps whatever title text is already shown.
        if (!string.IsNullOrEmpty(title))
        {
            myTitle.text = title;
        }
        
        // Both slots are cleared because the slot chosen this time may differ from the one the
        // previous call filled.
        UIUtils.DestroyChildren(mySlot);
        UIUtils.DestroyChildren(mySlotBulk);
        myAwardList = awardList;
        // Example: 14 awards go to mySlot and 15 go to mySlotBulk.
        var slot = awardList.Count <= 14 ? mySlot : mySlotBulk;
        foreach(var each in myAwardList)
        {
            if (each.Agiotage > 0)
            {
                ItemIconManager.Instance.Instantiate(each.AgiotageId, slot)
                    .SetBottomCount(each.Agiotage)
                    .SetClickPopupInfoDialog();
            }
            else
            {
                ItemIconManager.Instance.Instantiate(each.Id, slot)
                    .SetBottomCount(each.Amount)
                    .SetClickPopupInfoDialog();
            }
        }

        // Each Init starts its own coroutine, so a coroutine from an earlier call that is still
        // waiting will also show the close object when its delay ends.
        StartCoroutine(DelayShowCloseBtn());
    }

    IEnumerator DelayShowCloseBtn()
    {
        myCloseObj.gameObject.SetActive(false);
        // WaitForSeconds uses scaled time, so the delay stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(myShowCloseDelay);
        myCloseObj.gameObject.SetActive(true);
    }
}
