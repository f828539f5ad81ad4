/*
 * Builds the achievement list shown to the main player, with one row per achievement group.
 * Refresh walks each group's list in order and keeps the first achievement not yet Received, or
 * the group's last one if every achievement in it is Received. It sorts those rows and rebuilds
 * the slot's children from the prefab. OnOpen subscribes Refresh to task updates and OnClose
 * removes it, so the list tracks progress only while the window is open.
 */
using System;
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : PlayerUIBase, IWindowHandler
{
    public Transform myAchievementSlot;
    public GameObject myAchievementPrefab;

    public void Refresh()
    {
        AchievementInfoParser parser = ConfigManager.Instance.GetParser<AchievementInfoParser>();
        Dictionary<int, List<AchievementInfo>> dict = parser.GroupInfoDict;
        List<(AchievementState, AchievementInfo)> state_achievementInfos = new();
        // Each list in GroupInfoDict gives at most one row, because the loop breaks after its
        // first pick.
        foreach (var pair in dict)
        {
            //遍历特定type下的所有achievement
            for (int i = 0; i < pair.Value.Count; i++)
            {
                AchievementState achievementState = pair.Value[i].GetState(MeManager.MainPlayer);
                //该type下最后一个achievement或未领取的achievement，能显示的achievement只有这两种可能
                if (i >= pair.Value.Count - 1 || achievementState != AchievementState.Received)
                {
                    //把显示数据存起来
                    state_achievementInfos.Add(new(achievementState, pair.Value[i]));
                    //跳出这个type，开始下一个
                    break;
                }
            }
        }
        //按type排序，同type下已完成未领取的在前，再按id从小到大
        state_achievementInfos.Sort((x, y) =>
        {
            bool isFinishedX = x.Item1 == AchievementState.Completed;
            bool isFinishedY = y.Item1 == AchievementState.Completed;
            return (x.Item2.AchievementType - y.Item2.AchievementType) * 10000 + Convert.ToInt32(isFinishedY) * 1000 - Convert.ToInt32(isFinishedX) * 1000 + (x.Item2.GroupId - y.Item2.GroupId);
        });

        // Only active children are removed. Each new row is activated after Init, so the next
        // Refresh clears it.
        UIUtils.DestroyActivedChildren(myAchievementSlot);
        foreach (var pair in state_achievementInfos)
        {
            GameObject go = UIUtils.Instantiate(myAchievementPrefab, myAchievementSlot, false);
            // Passing this panel lets the row call back into Refresh after a reward claim.
            go.GetComponent<AchievementPanelItem>().Init(pair.Item2, this);
            go.SetActive(true);
        }
    }
    public void OnOpen(object data)
    {
        MyEventManager.OnTaskUpdate += Refresh;
        Refresh();
    }

    public void OnClose()
    {
        MyEventManager.OnTaskUpdate -= Refresh;
    }
}
