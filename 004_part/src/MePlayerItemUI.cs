/*
 * Shows the main player's amount of one configured item, with its icon and rank background, and
 * keeps that number current while the object is enabled. Awake loads the item's config entry, and
 * Start and OnEnable then rely on it. OnEnable shows the amount and listens for count changes; for
 * auto-increasing items it also polls once a second. OnDisable undoes both. Clicking opens the
 * item info dialog for the same id, and subclasses change how a count is shown by overriding
 * UpdateCount.
 */
using Common;
using Config;
using Config.Parser;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MePlayerItemUI : MonoBehaviour
{
    public int ClassId;
    public Image myRankBg;
    public Image myIcon;
    public Text myCountText;
    public Button myBtn;

    /// <summary>
    /// Set in Awake, which Unity runs before this object's first OnEnable, so the overrides of
    /// OnEnable can read it.
    /// </summary>
    protected ItemInfo myInfo;
    protected virtual void Awake()
    {
        myInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(ClassId);
        if(myBtn != null)
        {
            myBtn.onClick.AddListener(HandleOnClick);
        }
    }

    protected virtual void Start()
    {
        if(myIcon != null)
        {
            var path = myInfo.Icon;
            myIcon.sprite = ResourceManager.Instance.LoadSprite(path);
        }
        if (myRankBg != null)
        {
            myRankBg.sprite = GlobalQualityImage.Instance.GetImage(myInfo.Rank);
        }
    }

    protected virtual void OnEnable()
    {
        if(myInfo.AutoIncrease)
        {
            StartCoroutine(AutoRefreshCount());
        }
        // Unlike the poll and OnDisable, this line assumes MainPlayer is not null.
        UpdateCount(MeManager.MainPlayer.GetItemAmount(ClassId));
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    IEnumerator AutoRefreshCount()
    {
        // Runs until OnDisable stops it, and skips a tick while there is no main player.
        while (true)
        {
            if (MeManager.MainPlayer != null)
            {
                UpdateCount(MeManager.MainPlayer.GetItemAmount(ClassId));
            }
            yield return new WaitForSeconds(1f);
        }
    }

    protected virtual void OnDisable()
    {
        StopAllCoroutines();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Count events fire for every item, so only this item's id is shown.
        if (id != ClassId)
            return;
        UpdateCount(count);
    }

    protected virtual void UpdateCount(int count)
    {
        myCountText.text = count.ToString();
    }

    void HandleOnClick()
    {
        WindowManager.Instance.Popup(WindowName.ITEM_INFO_DIALOG, null).GetComponent<ItemInfoDialog>().Init(ClassId);
    }
}
