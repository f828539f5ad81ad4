using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 34: the guides of the main screen (Resources/Scenes/Main, Canvas/Guide): the home's repair
    // guide (dialog 1), the fast hang-up guide (dialog 2), the explore guide (dialog 3), each while
    // the player's state needs it, and the fruit tree guide (dialogs 7 and 8) for a player without food.
    public class GuideTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("GuideTestsRoot");

        public GuideTests()
        {
            myRoot.AddComponent<ResourceManager>();
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        // the talk on top, once its line is typed out
        static TalkDialog Talk()
        {
            TalkDialog talk = null;
            Pump(() => (talk = WindowManager.Instance.GetTopWindow()?.GetComponent<TalkDialog>()) != null && talk.myNextBtn.gameObject.activeSelf);
            return talk;
        }

        [Fact]
        public void TheFirstGuideTalksToANewNamedPlayerAndStaysDoneOnceFollowed()
        {
            Assert.Equal(ErrCode.EC_Success, Run(cb => OperPlayerChangeName.DoOperation("Guided", cb)));
            LoadScene();
            var talk = Talk();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_1_1"), talk.myText.text);
            talk.myNextBtn.onClick.Invoke();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_1_2"), Talk().myText.text);
            talk.myNextBtn.onClick.Invoke();
            // the mask points at each fixed reward of the home, then at each furniture, until it is
            // taken or repaired (three timber each)
            Pump(() => GuideMask.Instance.gameObject.activeSelf);
            foreach (var id in new[] { 1, 2, 3 })
            {
                Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerGetFixedReward.DoOperation(id, done)));
            }
            foreach (var id in new[] { 8001, 8003, 8002 })
            {
                Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerRepairFurniture.DoOperation(id, done)));
            }
            // done: the next guide (fast hang-up) talks
            Assert.Equal(LanguageManager.Instance.GetText("dialog_2_1"), Talk().myText.text);
            Assert.False(GuideMask.Instance.gameObject.activeSelf);

            // a new start of the main screen skips the guide that is done
            Object.DestroyImmediate(myScene);
            LoadScene();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_2_1"), Talk().myText.text);
        }

        [Fact]
        public void TheFruitTreeGuideMeetsAPlayerWithNoFoodTakesItsRewardAndPointsAtTheTree()
        {
            Assert.Equal(ErrCode.EC_Success, Run(cb => OperPlayerChangeName.DoOperation("Guided", cb)));
            foreach (var id in new[] { 1, 2, 3 })
            {
                Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerGetFixedReward.DoOperation(id, done)));
            }
            foreach (var id in new[] { 8001, 8003, 8002 })
            {
                Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerRepairFurniture.DoOperation(id, done)));
            }
            // past the fast hang-up, the first exploration (its entry cell seen) and the tree's first
            // fruits, with all the food eaten, on both sides
            foreach (var player in new[] { ServerPlayer, MeManager.MainPlayer })
            {
                player.FastHangUpData.FastHangUpCount = 1;
                player.GetWorldMapData(0).UnlockPosSet.Add(new Pos2d(1, 2));
                player.GetFruitTreeRewardCount = 1;
                player.GetItemById(Const.FoodId).Count = 0;
            }
            LoadScene();
            var talk = Talk();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_7_1"), talk.myText.text);
            Assert.False(FreeCameraController.Instance.enabled);
            talk.myNextBtn.onClick.Invoke();
            // the guide takes its fixed reward (ten fruits on the tree), then the mask points at the tree
            Pump(() => GuideMask.Instance.gameObject.activeSelf);
            Assert.False(MeManager.MainPlayer.CanGetFixedReward(Const.FruitTreeGuideFixedRewardId));
            Assert.Equal(10, MeManager.MainPlayer.GetItemAmount(Const.FruitId));
            Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerGetFruitTreeReward.DoOperation(done)));
            Assert.Equal(10, ServerPlayer.GetItemAmount(Const.FoodId));
            talk = Talk();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_8_1"), talk.myText.text);
            Assert.False(GuideMask.Instance.gameObject.activeSelf);
            talk.myNextBtn.onClick.Invoke();
            // the last guide done: the home's camera moves again
            Pump(() => FreeCameraController.Instance.enabled);
        }
    }
}
