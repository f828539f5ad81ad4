using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 34: the guides of the main screen (Resources/Scenes/Main, Canvas/Guide): the home's repair
    // guide (dialog 1), the fast hang-up guide (dialog 2), the explore guide (dialog 3), each while
    // the player's state needs it.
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
    }
}
