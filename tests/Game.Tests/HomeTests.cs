using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 32 and 33: the home of the main scene (Resources/Scenes/Main, "Home") reached by taps
    // through MapTouchInput, its dialogs and objects against the in-process server, whose clock is
    // moved on rather than waited for. A new player holds 3 timber (8101), what 8001's repair costs.
    public class HomeTests : PlayerTestBase
    {
        // the root's ResourceManager that the host builds, for the dialogs' images and the rewards' icons
        readonly GameObject myRoot = new GameObject("HomeTestsRoot", typeof(ResourceManager));

        public HomeTests()
        {
            LoadScene();
        }

        public override void Dispose()
        {
            WindowManager.Instance.CloseAll();
            GameServer.GameData.ClockOffset = 0;
            TimeManager.Instance.HandleServerTime(GameServer.GameData.Now(), true);
            UnityEngine.Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        static void MoveClock(int seconds)
        {
            GameServer.GameData.ClockOffset += seconds * 1000L;
            TimeManager.Instance.HandleServerTime(GameServer.GameData.Now(), true);
        }

        GameObject Home(string path) => myScene.transform.Find("Home/" + path).gameObject;

        /// <summary>A press and a release of the mouse over an object of the home, as the host's tap.</summary>
        void Tap(string path)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(Home(path).transform.position);
            Input.SetMouseButton(0, true);
            EngineLoop.Step();
            Input.SetMouseButton(0, false);
            EngineLoop.Step();
        }

        static T TopWindow<T>() => WindowManager.Instance.myWindowList.Last().GetComponent<T>();

        static int Level(Player player, int classId) => player.GetItemById(classId).GetParam<ItemParamFurniture>().Level;

        [Fact]
        public void AFurnitureIsRepairedThenLevelledUpThroughItsDialogs()
        {
            Assert.True(Home("Furniture8001/CanRepaire").activeSelf);
            Tap("Furniture8001");
            var repair = TopWindow<FurnitureRepaireDialog>();
            Assert.Equal(8001, repair.FurnitureId);
            repair.myRepaireBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.GetItemAmount(8101) == 0);
            Assert.Equal(1, Level(ServerPlayer, 8001));
            Assert.Equal(0, ServerPlayer.GetItemAmount(8101));
            Assert.True(Home("Furniture8001/Repaired").activeSelf);
            Assert.False(Home("Furniture8001/Unrepaired").activeSelf);
            Assert.False(repair.gameObject.activeInHierarchy);

            // level 2 costs 5 timber and 500 stones: two fixed rewards of 3 timber each
            Assert.Equal(0, Run(done => OperPlayerGetFixedReward.DoOperation(1, done)));
            Assert.Equal(0, Run(done => OperPlayerGetFixedReward.DoOperation(2, done)));
            Pump(() => MeManager.MainPlayer.GetItemAmount(8101) == 6);
            Assert.True(Home("Furniture8001/CanLevelUp").activeSelf);
            int money = ServerPlayer.GetItemAmount(1);
            Tap("Furniture8001");
            var dialog = TopWindow<FurnitureDialog>();
            dialog.myLevelUpBtn.onClick.Invoke();
            Pump(() => Level(MeManager.MainPlayer, 8001) == 2);
            Assert.Equal(2, Level(ServerPlayer, 8001));
            Assert.Equal(1, ServerPlayer.GetItemAmount(8101));
            Assert.Equal(money - 500, ServerPlayer.GetItemAmount(1));
            Assert.Equal(money - 500, MeManager.MainPlayer.GetItemAmount(1));
            Assert.Equal(string.Format(LanguageManager.Instance.GetText("FurnitureDialog.Level"), 2), dialog.myLevelText.CacheText.text);
            // the bed's prop is the energy's growth (level_prop_home.csv 401: 60 more an hour)
            var speed = ServerPlayer.GetItemById(54).GetParam<ItemParamAutoIncrease>().IncreaseSpeed;
            Assert.Equal(BattleFormula.GetProp(ServerPlayer.CalcProps(), PropType.HangUpJingliAddSpeed), speed);
            Assert.Equal(speed, MeManager.MainPlayer.GetItemById(54).GetParam<ItemParamAutoIncrease>().IncreaseSpeed);
            Assert.False(Home("Furniture8001/CanLevelUp").activeSelf);
            // the prop's new value shows with the dialog's effect
            Pump(() => dialog.myPropItem.myPropValueText.text == (int)speed + "每小时");
            // level 3 waits for the realm Lianqi2 (function_limit.csv)
            Assert.True(dialog.myFunctionLimitObj.activeSelf);
        }

        [Fact]
        public void TheFruitTreeAFixedRewardAndARandomRewardAreTakenThroughTheirObjects()
        {
            // the server offers a random reward every 20 minutes
            MoveClock(1200);
            Pump(() => MeManager.MainPlayer.HomeRandomRewards.Count == 1);
            var offer = ServerPlayer.HomeRandomRewards.Single();
            Assert.Equal(offer.Value, MeManager.MainPlayer.HomeRandomRewards[offer.Key]);
            Assert.True(Home("RandomReward/Slot" + offer.Key + "/Image").activeSelf);
            int had = ServerPlayer.GetItemAmount(offer.Value.itemId);
            Tap("RandomReward/Slot" + offer.Key);
            Pump(() => MeManager.MainPlayer.HomeRandomRewards.Count == 0);
            Assert.Empty(ServerPlayer.HomeRandomRewards);
            Assert.Equal(had + offer.Value.count, ServerPlayer.GetItemAmount(offer.Value.itemId));
            Pump(() => MeManager.MainPlayer.GetItemAmount(offer.Value.itemId) == had + offer.Value.count);
            Assert.False(Home("RandomReward/Slot" + offer.Key + "/Image").activeSelf);

            // two hours more grow two fruits (item 56: one an hour), taken as two rations
            MoveClock(7200);
            Tap("FruitTree");
            Pump(() => MeManager.MainPlayer.GetFruitTreeRewardCount == 1);
            Assert.Equal(1, ServerPlayer.GetFruitTreeRewardCount);
            Assert.Equal(0, ServerPlayer.GetItemAmount(Const.FruitId));
            Assert.Equal(0, MeManager.MainPlayer.GetItemAmount(Const.FruitId));
            Assert.Equal(5 + 2, ServerPlayer.GetItemAmount(Const.FoodId));
            Assert.Equal(5 + 2, MeManager.MainPlayer.GetItemAmount(Const.FoodId));

            Tap("FixedReward/Reward1");
            Pump(() => !Home("FixedReward/Reward1").activeSelf);
            Assert.Equal(6, ServerPlayer.GetItemAmount(8101));
            Assert.Equal(6, MeManager.MainPlayer.GetItemAmount(8101));
            Assert.False(ServerPlayer.CanGetFixedReward(1));
        }

        [Fact]
        public void TheHomeShowsMissingMaterialsAndARewardNotOffered()
        {
            // the dialog checks the materials before it asks
            Assert.Equal(0, Run(done => OperPlayerRepairFurniture.DoOperation(8001, done)));
            Tap("Furniture8002");
            TopWindow<FurnitureRepaireDialog>().myRepaireBtn.onClick.Invoke();
            Assert.Equal("材料不足", Object.FindObjectOfType<SystemMsgPanel>().myMsgText.text);

            // an empty slot: the server offered nothing there, and says so in a message dialog
            Tap("RandomReward/Slot0");
            Pump(() => WindowManager.Instance.myWindowList.Last().GetComponent<MessageDialog>() != null);
            Assert.Equal(LanguageManager.Instance.GetErrText(ErrCode.PLAYER_HOME_RANDOM_REWARD_NOT_EXIST), TopWindow<MessageDialog>().myText.text);
        }
    }
}
