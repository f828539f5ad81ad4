/*
 * Displays the player's fruit count as visible fruit objects, in a shuffled order that repeats for
 * the same seed, the tree-reward claim count. A coroutine waits until the fruit item count exceeds
 * the shown count, then reveals one more fruit with a scale-in tween every FruitGrowInterval
 * seconds. A click either reports time until the next fruit or claims the reward, then resets and
 * restarts the display. Fast hang-up events also restart it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using DG.Tweening;

/// <summary>
/// 沙盒家园果实树
/// </summary>
public class HomeFruitTree : MonoBehaviour, ITouchable
{
    /// <summary>
    /// 两个果实生长之前的间隔
    /// </summary>
    public const float FruitGrowInterval = 0.1f;
    public List<GameObject> myFruits;

    /// <summary>
    /// Shuffled display order: myPos[k] is the fruit object shown k-th.
    /// </summary>
    List<int> myPos;
    int RandomSeed;

    int myFruitCount = 0;
    protected CSLeaker __leaker;

    void Awake()
    {
        // The claim count seeds the shuffle, so the order stays the same across loads until the
        // next claim.
        RandomSeed = MeManager.MainPlayer.GetFruitTreeRewardCount;

        SimpleRandom random = new SimpleRandom(RandomSeed);

        myPos = new List<int>(myFruits.Count);
        for (int i = 0; i < myFruits.Count; ++i)
        {
            myPos.Add(i);
        }
        random.RandomSort(myPos);

        // The shown count starts at the held amount; Refresh caps visible fruits at the list size.
        myFruitCount = MeManager.MainPlayer.GetItemAmount(Const.FruitId);

        MyEventManager.OnFastHangUp += OperPlayerFastHangUp_OnSuccess;
        __leaker = CSLeaker.Create(this);
    }

    void Start()
    {
        AutoRefresh();
    }

    void OnDestroy()
    {
        StopAllCoroutines();

        MyEventManager.OnFastHangUp -= OperPlayerFastHangUp_OnSuccess;
    }

    void OperPlayerFastHangUp_OnSuccess()
    {
        AutoRefresh();
    }

    void AutoRefresh()
    {
        // Stops the old waiting loop first, so two loops never reveal fruit at the same time.
        StopAllCoroutines();
        Refresh();

        StartCoroutine(AutoRefreshImpl());
    }

    IEnumerator AutoRefreshImpl()
    {
        // The item is fetched once; the WaitUntil lambda reads its live Count each frame.
        ItemData item = MeManager.MainPlayer.GetItemById(Const.FruitId);

        while (true)
        {
            yield return new WaitUntil(() => { return item.Count > myFruitCount; });

            AddFruit();
            yield return new WaitForSeconds(FruitGrowInterval);
        }
    }

    void Refresh()
    {
        if (MeManager.MainPlayer == null)
        {
            return;
        }

        if (myFruitCount == 0)
        {
            foreach (GameObject go in myFruits)
            {
                go.SetActive(false);
            }
            return;
        }

        // Example: with 5 fruit objects, 3 fruits show shuffled slots 0 to 2, and 8 fruits show
        // all 5.
        int count = Math.Min(myFruits.Count, myFruitCount);
        for (int i = 0; i < myFruits.Count; ++i)
        {
            myFruits[myPos[i]].SetActive(i < count);
        }
    }

    void AddFruit()
    {
        // Once every object is visible, further fruit adds nothing and the count stops rising.
        if (myFruitCount > myFruits.Count - 1)
        {
            return;
        }

        GameObject go = myFruits[myPos[myFruitCount]];
        go.SetActive(true);
        go.transform.DOScale(1, 0.3f).From(0).SetEase(Ease.OutQuad);

        myFruitCount++;
    }

    void OnClick()
    {
        ItemData item = MeManager.MainPlayer.GetItemById(Const.FruitId);
        if (item.Count == 0)
        {
            ItemParamAutoIncrease param = item.GetParam<ItemParamAutoIncrease>();
            // Remaining seconds equal the missing fraction over IncreaseSpeed, converted by
            // HourToSecond, minus the time elapsed since LastUpdateTime. Example: Decimal 0.25 and
            // speed 0.5 give (1 - 0.25) / 0.5 = 1.5 hours before conversion.
            float rest = Common.Formula.HourToSecond((1 - param.Decimal) / param.IncreaseSpeed) - TimeManager.Instance.CalcTimeElapsed(param.LastUpdateTime);

            // Truncated to whole seconds. Leading zero units are dropped, so 4800 s shows hours,
            // minutes and seconds, and 90 s shows only minutes and seconds.
            TimeSpan ts = new TimeSpan(0, 0, (int)rest);
            string hintRest;
            if (ts.Hours > 0)
            {
                hintRest = string.Format("{0:00}时{1:00}分{2:00}秒", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Minutes > 0)
            {
                hintRest = string.Format("{0:00}分{1:00}秒", ts.Minutes, ts.Seconds);
            }
            else
            {
                hintRest = string.Format("{0:00}秒", ts.Seconds);
            }

            BroadcastManager.Instance.SystemMsg("果实将在" + hintRest + "后长出来，仙友不要心急哦");
            return;
        }

        OperPlayerGetFruitTreeReward.DoOperation(ec =>
        {
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }

            // After a successful claim the shown count drops to zero; AutoRefresh hides all fruit
            // and the loop regrows them from the current item count.
            myFruitCount = 0;

            AutoRefresh();
        });
    }
}
