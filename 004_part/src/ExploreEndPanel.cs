/*
 * Plays the end-of-exploration summary. Init stores the server message and the previous record,
 * then Play runs the sequence, right away if the panel is active or else from OnEnable. Play
 * resets the panel, fills the progress bar, and builds one row entry or icon per award. It then
 * starts two coroutines. DoPlay reveals the sections in turn and pushes a score for each award
 * into myScoreList. UpdateScore drains that list every frame into an animated total. That total
 * drives the score text, the new-record marker and the rank styling.
 */
using Common;
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ExploreEndPanel : MonoBehaviour
{
    public float myInterval = 0.5f;
    public float myMoneyInterval = 0.5f;
    public float myAwardInterval = 0.2f;
    public float myProgressDuration = 0.5f;
    public float myScoreDuration = 0.5f;
    public float myCloseDelay = 0.7f;
    /// <summary>
    /// Ascending score thresholds. myScoreRankColors and myScoreRankSizes are indexed by the rank
    /// UpdateScore picks, which can equal myScoreRanks.Count, so both lists need one more entry
    /// than this one.
    /// </summary>
    public List<int> myScoreRanks;
    public List<Color> myScoreRankColors;
    public List<int> myScoreRankSizes;
    public GameObject myTitleObj;
    public GameObject myScoreObj;
    public Text myScoreText;
    public GameObject myRecordObj;
    public GameObject myProgressObj;
    public Text myProgressTitleText;
    public Text myProgressAddText;
    public Text myProgressText;
    public Slider myProgressSlider;

    public GameObject myMoneyParentObj;
    public GameObject myMoneyPrefab;
    public Transform myMoneySlot;
    public List<int> myMoneyItemIds;

    public Transform myAwardSlot;
    public Text myCloseText;
    public Button myCloseBtn;
    private List<ItemIcon> myItemIconList = new List<ItemIcon>();
    private List<MoneyItemAddUI> myMoneyItemList = new List<MoneyItemAddUI>();
    /// <summary>
    /// Award count per spawned entry, looked up by DoPlay when it scores each entry as it is
    /// revealed.
    /// </summary>
    private Dictionary<MoneyItemAddUI, int> myMoneyCounts = new Dictionary<MoneyItemAddUI, int>();
    private Dictionary<ItemIcon, int> myItemCounts = new Dictionary<ItemIcon, int>();
    /// <summary>
    /// Scores queued by DoPlay and consumed by UpdateScore; an entry stays here until its count-up
    /// animation finishes.
    /// </summary>
    private List<int> myScoreList = new List<int>();

    private bool myInited;
    private WorldExploreEndMsg myMsg;
    private int myPreRecord;
    /// <summary>
    /// If the panel is inactive, playback waits for OnEnable, which only plays once myInited is set
    /// here.
    /// </summary>
    public void Init(WorldExploreEndMsg msg, int preRecord)
    {
        myMsg = msg;
        myPreRecord = preRecord;
        myInited = true;
        if (isActiveAndEnabled)
        {
            Play();
        }
    }
    /// <summary>
    /// Progress is stored in hundredths of a percent, so 2550 becomes "25.5%".
    /// </summary>
    private string ToPercent(int progress)
    {
        return $"{progress / 100f}%";
    }

    private void OnEnable()
    {
        if (myInited)
        {
            Play();
        }
    }
    /// <summary>
    /// Hides every section and disables the close button, so DoPlay can reveal them one after
    /// another.
    /// </summary>
    public void Play()
    {
        myTitleObj.SetActive(false);
        myScoreObj.SetActive(false);
        myRecordObj.SetActive(false);
        myProgressObj.SetActive(false);
        myMoneyParentObj.SetActive(false);
        myAwardSlot.gameObject.SetActive(false);
        myCloseBtn.enabled = false;
        myCloseText.gameObject.SetActive(false);
        myScoreText.gameObject.SetActive(false);
        myRecordObj.SetActive(false);
        // Destroys entries left from an earlier playback before building new ones.
        foreach (var t in myMoneyItemList)
        {
            Destroy(t.gameObject);
        }
        myMoneyItemList.Clear();
        foreach (var t in myItemIconList)
        {
            Destroy(t.gameObject);
        }
        myItemIconList.Clear();
        var mapInfo = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(myMsg.WorldMapIndex);
        var classInfo = ConfigManager.Instance.GetParser<MapInfoParser>().Get(mapInfo.ClassId);
        // Localized map class name followed by a fixed suffix.
        myProgressTitleText.text = LanguageManager.Instance.GetText(classInfo.Name) + " 探索度";
        myProgressAddText.text = ToPercent(myMsg.Progress - myMsg.PreProgress);
        myProgressText.text = ToPercent(myMsg.PreProgress);
        myProgressSlider.minValue = 0;
        // Same 0–10000 scale that ToPercent divides by 100.
        myProgressSlider.maxValue = 10000;
        myProgressSlider.value = myMsg.PreProgress;
        foreach (var pair in myMsg.AwardDict)
        {
            var itemData = MeManager.MainPlayer.GetItem(pair.Key);
            // Awards whose item id is in myMoneyItemIds go to the money row; all others become
            // hidden icons in the award grid.
            if (myMoneyItemIds.Contains(itemData.Id))
            {
                var moneyItem = UIUtils.Instantiate(myMoneyPrefab, myMoneySlot, false).GetComponent<MoneyItemAddUI>();
                moneyItem.Init(itemData.Info, pair.Value);
                myMoneyItemList.Add(moneyItem);
                myMoneyCounts.Add(moneyItem, pair.Value);
            }
            else
            {
                var itemIcon = ItemIconManager.Instance.Instantiate(itemData.Id, myAwardSlot, false);
                itemIcon.SetBottomCount(pair.Value);
                itemIcon.gameObject.SetActive(false);
                itemIcon.SetClickPopupInfoDialog();
                myItemIconList.Add(itemIcon);
                myItemCounts.Add(itemIcon, pair.Value);
            }
        }
        // Sorts by rank descending, then by score descending. The rank difference is scaled by
        // 100000 so it outweighs any smaller score gap. For example, a rank-3 item sorts before a
        // rank-2 item whatever their scores.
        myItemIconList.Sort((l, r) => (r.myInfo.Rank - l.myInfo.Rank)*100000 + r.myInfo.Score - l.myInfo.Score);
        // Sibling order makes the layout match the sorted order, which DoPlay also reveals in.
        for (int i = 0; i < myItemIconList.Count; ++i)
        {
            myItemIconList[i].transform.SetSiblingIndex(i);
        }
        StartCoroutine(DoPlay());
        StartCoroutine(UpdateScore());
    }
    /// <summary>
    /// Sets the reveal timing. Title and score come first, then the progress bar after myInterval,
    /// then the money entries spaced by myMoneyInterval. The award icons follow, spaced by
    /// myAwardInterval. The close button is enabled only after myCloseDelay.
    /// </summary>
    private System.Collections.IEnumerator DoPlay()
    {
        myTitleObj.SetActive(true);
        myScoreObj.SetActive(true);
        yield return new WaitForSeconds(myInterval);
        myProgressObj.SetActive(true);
        // Animates only when progress changed. Mathf.Lerp clamps t to 1, so the last frame lands
        // exactly on Progress. For example, 2000→3000 over 0.5s shows 2500 ("25%") after 0.25s.
        if (myMsg.PreProgress != myMsg.Progress)
        {
            float time = 0f;
            do
            {
                yield return 0;
                time += Time.deltaTime;
                float t = time / myProgressDuration;
                int progress = (int)Mathf.Lerp(myMsg.PreProgress, myMsg.Progress, t);
                myProgressSlider.value = progress;
                myProgressText.text = ToPercent(progress);
            } while (time < myProgressDuration);
        }
        yield return new WaitForSeconds(myInterval);
        myMoneyParentObj.SetActive(true);
        foreach (var moneyItem in myMoneyItemList)
        {
            yield return new WaitForSeconds(myMoneyInterval);
            moneyItem.gameObject.SetActive(true);
            int count = myMoneyCounts[moneyItem];
            // Each revealed money entry queues its score, so the total counts up as entries
            // appear.
            int score = Formula.CalcExploreScore(moneyItem.ItemInfo, count);
            myScoreList.Add(score);
        }
        yield return new WaitForSeconds(myInterval);
        myAwardSlot.gameObject.SetActive(true);
        foreach (var itemIcon in myItemIconList)
        {
            itemIcon.gameObject.SetActive(true);
            int count = myItemCounts[itemIcon];
            int score = Formula.CalcExploreScore(itemIcon.myInfo, count);
            myScoreList.Add(score);
            yield return new WaitForSeconds(myAwardInterval);
        }
        yield return new WaitForSeconds(myCloseDelay);
        myCloseText.gameObject.SetActive(true);
        myCloseBtn.enabled = true;

    }

    /// <summary>
    /// Counts the total up and never exits on its own; it keeps running while the GameObject is
    /// active. Each queued score rises from 0 to its value over myScoreDuration on its own timer in
    /// tList. Finished scores fold into completeScore.
    /// </summary>
    private System.Collections.IEnumerator UpdateScore()
    {
        int completeScore = 0;
        int preScore = -1;
        int preScoreRank = -1;
        List<float> tList = new List<float>();
        do 
        {
            yield return 0;
            if (myScoreList.Count == 0)
            {
                continue;
            }
            var score = completeScore;
            for (int i = 0; i < myScoreList.Count; ++i)
            {
                // tList runs parallel to myScoreList by index; newly queued scores start at t = 0.
                if (i >= tList.Count)
                {
                    tList.Add(0);
                }
                var t = tList[i];
                t += Time.deltaTime/myScoreDuration;
                tList[i] = t;
                // Mathf.Lerp clamps t, so an entry never contributes more than its full value.
                int value = (int)Mathf.Lerp(0, myScoreList[i], t);
                score += value;
                if (t >= 1)
                {
                    completeScore += value;
                    myScoreList.RemoveAt(i);
                    tList.RemoveAt(i);
                    // The removal shifts the next entry into slot i, so i is stepped back to visit
                    // it.
                    i --;
                }
            }
            if (score != preScore)
            {
                preScore = score;
                myScoreText.gameObject.SetActive(true);
                // The displayed value is the internal score divided by 10.
                myScoreText.text = (score / 10).ToString();
                // Compared on the internal score. Once shown, the record marker stays on for the
                // rest of this run.
                if (score > myPreRecord)
                {
                    myRecordObj.SetActive(true);
                }
                // Picks the first threshold the score is below, or Count if none. With ranks
                // [1000, 5000], a score of 3000 gives rank 1 and 6000 gives rank 2.
                int scoreRankIndex = myScoreRanks.Count;
                for (int i = 0; i < myScoreRanks.Count; ++i)
                {
                    if (score < myScoreRanks[i])
                    {
                        scoreRankIndex = i;
                        break;
                    }
                }
                // Font size and color change only when the rank changes.
                if (preScoreRank != scoreRankIndex)
                {
                    preScoreRank = scoreRankIndex;
                    myScoreText.fontSize = myScoreRankSizes[scoreRankIndex];
                    myScoreText.color = myScoreRankColors[scoreRankIndex];
                }
            }
        }while (true);
    }
}
