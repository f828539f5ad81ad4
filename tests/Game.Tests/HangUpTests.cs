using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 20 and 21: travel, hang-up rewards and fast hang-up, through their windows and Oper*
    // against the in-process server, whose clock is moved on rather than waited for.
    public class HangUpTests : PlayerTestBase
    {
        // the root scene's resource loader, which the item icons use
        readonly GameObject myRoot = new GameObject("HangUpTestsRoot");

        public HangUpTests()
        {
            myRoot.AddComponent<ResourceManager>();
            LoadScene();
        }

        public override void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(myRoot);
            GameServer.GameData.ClockOffset = 0;
            TimeManager.Instance.HandleServerTime(GameServer.GameData.Now(), true);
            base.Dispose();
        }

        static void MoveClock(int seconds) => GameServer.GameData.ClockOffset += seconds * 1000L;

        static int Amount(Player player, int id) => player.GetItemAmount(id);

        // a main-screen button opens its window
        T Open<T>(string button)
        {
            myScene.transform.Find("Canvas/MainUI/Panels/MainPanel/" + button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineLoop.Step();
            return WindowManager.Instance.GetTopWindow().GetComponent<T>();
        }

        [Fact]
        public void HangUpRewardPanelShowsAndGivesWhatTheSecondsGathered()
        {
            // at home: the hourly exp of the player's props (level 1: 330), for 600 s
            int exp = Amount(ServerPlayer, Const.PlayerExpItemId);
            long start = ServerPlayer.HangUpData.HangUpStartTime;
            MoveClock(600);
            var panel = Open<HangUpRewardPanel>("HangUpRewardBtn");
            Pump(() => panel.myAwardSlot.Cast<Transform>().Any(t => t.gameObject.activeSelf));
            Assert.Equal(exp + 55, Amount(ServerPlayer, Const.PlayerExpItemId));
            // taken: the hang-up starts again
            Assert.True(ServerPlayer.HangUpData.HangUpStartTime >= start + 600000);

            panel.myGetRewardBtn.onClick.Invoke();
            Pump(() => Amount(MeManager.MainPlayer, Const.PlayerExpItemId) > exp);
            Assert.Equal(exp + 55, Amount(MeManager.MainPlayer, Const.PlayerExpItemId));
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void TravelPanelStartsATravelOnTheMapAndEndsIt()
        {
            var panel = Open<TravelPanel>("TravelBtn");
            Assert.Equal(0, panel.myMapSelectPanel.SelectedMapIndex);
            panel.myStartTravelBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.PlayerStatus == PlayerStatus.Travel);
            Assert.Equal(PlayerStatus.Travel, ServerPlayer.PlayerStatus);
            Assert.Equal(0, ServerPlayer.HangUpData.HangUpMapIndex);
            Assert.True(panel.myEndTravelBtn.gameObject.activeSelf);

            MoveClock(600);
            panel.myEndTravelBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.PlayerStatus == PlayerStatus.Home);
            Assert.Equal(PlayerStatus.Home, ServerPlayer.PlayerStatus);
            var travel = Assert.Single(ServerPlayer.HangUpData.TravelData);
            Assert.Equal(0, travel.MapIndex);
            Assert.InRange(travel.HangUpTotalSeconds, 600, 610);
            Assert.True(panel.myStartTravelBtn.gameObject.activeSelf);

            // the travel's rewards: map 0's rates of map_world_hang_up.csv for 600 s (600 money an hour)
            int money = Amount(ServerPlayer, Const.MoneyId);
            PlayerAwardMsg award = null;
            OperPlayerGetHangUpReward.DoOperation((ec, msg) => award = msg);
            Pump(() => award != null);
            Assert.Equal(100, award.DataList.Single(d => d.Id == Const.MoneyId).Amount);
            Assert.Equal(money + 100, Amount(ServerPlayer, Const.MoneyId));
        }

        [Fact]
        public void NothingToTakeYetGivesAnEmptyAwardAndTheHangUpRunsOn()
        {
            long start = ServerPlayer.HangUpData.HangUpStartTime;
            int exp = Amount(ServerPlayer, Const.PlayerExpItemId);
            PlayerAwardMsg award = null;
            OperPlayerGetHangUpReward.DoOperation((ec, msg) => award = msg);
            Pump(() => award != null);
            Assert.Empty(award.DataList);
            Assert.Equal(exp, Amount(ServerPlayer, Const.PlayerExpItemId));
            Assert.Equal(start, ServerPlayer.HangUpData.HangUpStartTime);
        }

        [Fact]
        public void FastHangUpPanelGivesTheFixedSpanAndItsCountGoesDown()
        {
            int exp = Amount(ServerPlayer, Const.PlayerExpItemId);
            var panel = Open<FastHangUpPanel>("FastHangUpBtn");
            var count = panel.GetComponentInChildren<FastHangUpCountUI>();
            // a new player: one free use a day and one token
            Assert.Equal("2", count.myCountText.text);
            panel.myBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.FastHangUpData.FastHangUpCount == 1);
            Assert.Equal("1", count.myCountText.text);
            Assert.Equal(1, ServerPlayer.FastHangUpData.TodayFastHangUpCount);
            // the reward window that it opens takes the two hours at home (330 exp an hour)
            var reward = WindowManager.Instance.GetTopWindow().GetComponent<HangUpRewardPanel>();
            Pump(() => reward.myAwardSlot.Cast<Transform>().Any(t => t.gameObject.activeSelf));
            Assert.Equal(exp + 660, Amount(ServerPlayer, Const.PlayerExpItemId));
        }

        [Fact]
        public void FastHangUpWithNoFreeUseNorTokenLeftShowsItsMessage()
        {
            // a new player: one free use a day and one token (reward_config.csv row 1)
            Assert.Equal(ErrCode.EC_Success, Run(OperPlayerFastHangUp.DoOperation));
            Assert.Equal(ErrCode.EC_Success, Run(OperPlayerFastHangUp.DoOperation));
            Open<FastHangUpPanel>("FastHangUpBtn").myBtn.onClick.Invoke();
            Assert.Equal("道具不足哦", Object.FindObjectOfType<SystemMsgPanel>().myMsgText.text);
        }
    }
}
