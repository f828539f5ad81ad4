/*
 * Guides the first fruit-tree reward: after a dialog it claims a fixed reward on the player's
 * behalf, waits roughly as long as the fruit takes to fly, then highlights the fruit tree until
 * its reward event fires and closes with a second dialog. myBlock is shown while the claim and the
 * fly-in run, and it is hidden on both paths out of that stage.
 */
using Common;
using Config;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 果树奖励引导（在拥有第一次免费奖励后，果树产生果实引导）
/// </summary>
public class FruitTreeGuide : GuideEventBase
{
    public int myStep1DialogId = 7;
    public int myStep2DialogId = 8;
    public RectTransform myTransfrom;
    public GameObject myBlock;
    public Vector3 myCameraForcusPosition;

    public override bool NeedGuide()
    {
        // Both must hold: the fixed reward is still claimable and the player holds no food.
        return MeManager.MainPlayer.CanGetFixedReward(Const.FruitTreeGuideFixedRewardId) &&
            MeManager.MainPlayer.GetItemAmount(Const.FoodId) == 0; //判断今日果实不够即可
    }

    public override void Run()
    {
        base.Run();
        StartCoroutine(Guide());
    }

    private IEnumerator Guide()
    {
        FreeCameraController.Instance.SetFocusPosition(myCameraForcusPosition);
        TalkDialog dialog1 = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        dialog1.Init(myStep1DialogId);
        yield return new WaitUntil(() => dialog1.TalkFinish);

        myBlock.SetActive(true);
        bool gotFixedReward = false;
        bool fixedRewardReplied = false;
        // The guide claims the reward itself. Any reply ends the wait; only error code 0 continues the guide.
        OperPlayerGetFixedReward.DoOperation(Const.FruitTreeGuideFixedRewardId, (ec) =>
        {
            if(ec == 0)
            {
                gotFixedReward = true;
            }
            fixedRewardReplied = true;
        });
        yield return new WaitUntil(() => fixedRewardReplied);
        // A failed claim finishes the guide early, without the highlight or the second dialog.
        if (!gotFixedReward)
        {
            myBlock.SetActive(false);
            NotifyGuideFinish();
            yield break;
        }

        int fruitCount;
        ConfigManager.Instance.GetParser<FixedRewardInfoParser>().Get(Const.FruitTreeGuideFixedRewardId).Reward.TryGetValue(Const.FruitId, out fruitCount);
        // The delay grows with the fruit in the reward: 5 fruit gives 0.1 × 5 + 0.3 = 0.8 s; if
        // the reward has no fruit entry, TryGetValue leaves 0 and the wait is 0.3 s.
        yield return new WaitForSeconds(0.1f * fruitCount + 0.3f); //大概果树奖励飞的时间

        myBlock.SetActive(false);
        GuideMask.Instance.Play(myTransfrom);

        bool gotFruitTreeReward = false;
        Action onGetFruitTreeReward = () =>
        {
            gotFruitTreeReward = true;
        };
        MyEventManager.OnGetFruitTreeReward += onGetFruitTreeReward;
        yield return new WaitUntil(() => gotFruitTreeReward);

        MyEventManager.OnGetFruitTreeReward -= onGetFruitTreeReward;
        GuideMask.Instance.Close();

        TalkDialog dialog2 = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        dialog2.Init(myStep2DialogId);
        yield return new WaitUntil(() => dialog2.TalkFinish);

        NotifyGuideFinish();
    }
}
