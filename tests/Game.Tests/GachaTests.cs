/*
 * Checks the award, gacha, system-message and achievement flows on the main scene against the
 * in-process server. Awards are either handed to AwardManager directly or arrive from server
 * operations. The window they open is read from the end of WindowManager's list, and the texts of
 * its active slot children are compared. Clicks go through the event system as pointer clicks.
 * Achievement rewards are taken through their list item or through TakeReward, and are checked on
 * both sides.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Gacha, achievements, the award windows and system messages, on the main scene's view
    // (Resources/Scenes/Main) against the in-process server.
    public class GachaTests : PlayerTestBase
    {
        public GachaTests()
        {
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            LoadScene();
        }

        public override void Dispose()
        {
            // a window's OnClose lets go of the static events that it listens to; an award that no
            // window took (a chest opened without GachaPanel) waits for the next test's handlers
            WindowManager.Instance.CloseAll();
            AwardManager.Instance.MsgList.Clear();
            EngineLoop.Reset();
            base.Dispose();
        }

        static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        /// <summary>
        /// The last entry in myWindowList is the window opened most recently. GetComponent gives
        /// null when it is another panel, which the NotNull asserts catch.
        /// </summary>
        static T TopWindow<T>() => WindowManager.Instance.myWindowList.Last().GetComponent<T>();

        /// <summary>
        /// Reads the first Text under each active child of the slot, in child order; inactive
        /// children are skipped.
        /// </summary>
        static string[] Texts(Transform slot) =>
            slot.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponentInChildren<Text>().text).ToArray();

        [Fact]
        public void AnAwardShowsInTheWindowThatItsSourcePicks()
        {
            // An award from an achievement opens AwardListPanel, which shows each item as name x
            // amount.
            AwardManager.Instance.Award(new PlayerAwardMsg
            {
                DataList = new List<AwardData> { new AwardData { Index = 9001, Id = 1, Amount = 500 }, new AwardData { Index = 9002, Id = 56, Amount = 3 } },
                SourceData = new AwardSourceData { SourceOperate = SourceOperate.Achievement },
            });
            var list = TopWindow<AwardListPanel>();
            Assert.NotNull(list);
            // item 56 is one that the list leaves out
            Assert.Equal(new[] { Formula.GetItemName(1) + "x500" }, Texts(list.mySlot));

            // An ordinary gift opens AwardPanel instead. It shows the amount alone and puts the
            // item in the client's bag under index 9003.
            AwardManager.Instance.Award(new PlayerAwardMsg
            {
                DataList = new List<AwardData> { new AwardData { Index = 9003, Id = 2, Amount = 7 } },
                SourceData = new AwardSourceData { SourceOperate = SourceOperate.PlayerOrdinaryGift },
            });
            var panel = TopWindow<AwardPanel>();
            Assert.NotNull(panel);
            Assert.Equal(new[] { "7" }, Texts(panel.mySlot));
            Assert.Equal(7, MeManager.MainPlayer.GetItem(9003).Count);
            // The close control starts hidden and only appears later, which the wait covers.
            Assert.False(panel.myCloseObj.activeSelf);
            Pump(() => panel.myCloseObj.activeSelf);
        }

        [Fact]
        public void AnIllegalNameShowsItsSystemMessageUntilItFades()
        {
            var initial = TopWindow<PlayerInitialPanel>();
            var systemMsg = Object.FindObjectOfType<SystemMsgPanel>();
            // A name with a space is refused with PLAYER_NAME_TOO_ILLEGAL, and the server-side
            // name stays empty.
            initial.myNameInputField.text = "a b";
            Click(initial.myNameConfirmBtn);
            Assert.True(systemMsg.myContent.activeSelf);
            Assert.Equal(LanguageManager.Instance.GetErrText(ErrCode.PLAYER_NAME_TOO_ILLEGAL), systemMsg.myMsgText.text);
            // The message hides again on its own.
            Pump(() => !systemMsg.myContent.activeSelf);
            Assert.True(string.IsNullOrEmpty(ServerPlayer.Name));
        }
        [Fact]
        public void AChestOpenedThroughItsButtonShowsItsAwardAndTakesItsCostOnBothSides()
        {
            var gacha = WindowManager.Instance.Popup(WindowName.GACHA_PANEL).GetComponent<GachaPanel>();
            // The cost text is only filled after the panel opens, so the click waits until it
            // reads 100.
            Pump(() => gacha.myOneBtn.myCostText.text == "100");
            var had = MeManager.MainPlayer.GetItemAmount(2);
            Click(gacha.myOneBtn.myOpenBtn);
            // The wait covers the cost being taken on the client, reward icons being placed and
            // the skip button being hidden.
            Pump(() => MeManager.MainPlayer.GetItemAmount(2) == had - 100 && gacha.myRewardSlot.childCount > 0 && !gacha.mySkipBtn.gameObject.activeSelf);
            Assert.Equal(had - 100, ServerPlayer.GetItemAmount(2));
            // Each shown icon must come from reward rule 20001's list, carry its item name, and
            // have matching amounts on client and server.
            var drawn = Config.ConfigManager.Instance.GetParser<RewardRuleInfoParser>().Get(20001).IdList;
            foreach (var icon in gacha.myRewardSlot.GetComponentsInChildren<ItemAwardIcon>())
            {
                var id = icon.myItemIcon.myInfo.ClassId;
                Assert.Contains(id, drawn);
                Assert.Equal(Formula.GetItemName(id), icon.myNameText.text);
                Assert.Equal(ServerPlayer.GetItemAmount(id), MeManager.MainPlayer.GetItemAmount(id));
            }

            // a second chest is more than a new player has: refused before it is sent
            Click(gacha.myOneBtn.myOpenBtn);
            // The refusal text is the not-enough format filled with item 2's name, and the
            // server's amount is unchanged.
            Assert.Equal(string.Format(LanguageManager.Instance.GetText("ui_common_item_not_enough"), Formula.GetItemName(2)), Object.FindObjectOfType<SystemMsgPanel>().myMsgText.text);
            Assert.Equal(had - 100, ServerPlayer.GetItemAmount(2));
        }

        /// <summary>
        /// Calls the reward operation and waits for its callback. It asserts nothing itself, so
        /// callers check the amounts.
        /// </summary>
        static void TakeReward(int achievementId)
        {
            var done = false;
            OperPlayerGetAchievementReward.DoOperation(achievementId, () => done = true);
            Pump(() => done);
        }

        [Fact]
        public void ATaskFinishedByARequestIsPushedAndItsRewardTakenOnceThroughItsItem()
        {
            var panel = WindowManager.Instance.Popup("AchievementPanel").GetComponent<AchievementPanel>();
            // Looked up afresh on each call. Single picks the item with this title, so a missing
            // or repeated title fails the test.
            AchievementPanelItem Item() => panel.myAchievementSlot.GetComponentsInChildren<AchievementPanelItem>().Single(i => i.myTitleText.text == "打开一次天机宝匣");
            Assert.False(Item().myGetRewardBtn.gameObject.activeSelf);

            // Opening one chest through the operation finishes task 1 on the server. The client
            // then shows the reward button and records CompletedTimes as 1.
            Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerOpenChest.DoOperation(Const.GachaId, 1, 2, done)));
            Pump(() => Item().myGetRewardBtn.gameObject.activeSelf);
            Assert.Equal(1, MeManager.MainPlayer.Tasks.Single(t => t.TaskClassId == 1).CompletedTimes);
            // the main screen's achievement button shows a reward to take
            var redDot = Object.FindObjectOfType<AchievementRedDotItem>().myRedDotObj;
            Assert.True(redDot.activeSelf);
            // Item 1 before the reward. Taking it adds 500 on both sides and lists 500 of item 1
            // and 50 of item 2.
            var stones = ServerPlayer.GetItemAmount(1);
            Click(Item().myGetRewardBtn);
            Pump(() => Item().myFinishObj.activeSelf);
            Assert.False(redDot.activeSelf);
            Assert.Equal(stones + 500, ServerPlayer.GetItemAmount(1));
            Assert.Equal(stones + 500, MeManager.MainPlayer.GetItemAmount(1));
            Assert.Equal(new[] { Formula.GetItemName(1) + "x500", Formula.GetItemName(2) + "x50" }, Texts(TopWindow<AwardListPanel>().mySlot));

            TakeReward(1);
            // A second take of the same reward leaves the server's amount unchanged.
            Assert.Equal(stones + 500, ServerPlayer.GetItemAmount(1));
        }

        [Fact]
        public void TheRewardOfAnUnfinishedTaskIsRefused()
        {
            // Task 2 is not finished, so the request leaves the client's AchievementRewards empty.
            TakeReward(2);
            Assert.Empty(MeManager.MainPlayer.AchievementRewards);
        }
    }
}
