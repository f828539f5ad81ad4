using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 34: the guides of the main screen (Resources/Scenes/Main, Canvas/Guide): the fast hang-up
    // guide (dialog 2) then the explore guide (dialog 3), each while the player's state needs it.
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
            Assert.Equal(LanguageManager.Instance.GetText("dialog_2_1"), talk.myText.text);
            talk.myNextBtn.onClick.Invoke();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_2_2"), Talk().myText.text);
            talk.myNextBtn.onClick.Invoke();
            // the mask points at the fast hang-up button, then at its window
            Pump(() => GuideMask.Instance.gameObject.activeSelf);
            myScene.transform.Find("Canvas/MainUI/Panels/MainPanel/FastHangUpBtn").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            WindowManager.Instance.GetTopWindow().GetComponent<FastHangUpPanel>().myBtn.onClick.Invoke();
            Pump(() => WindowManager.Instance.GetTopWindow()?.GetComponent<HangUpRewardPanel>() != null);
            var reward = WindowManager.Instance.GetTopWindow().GetComponent<HangUpRewardPanel>();
            Pump(() => reward.myAwardSlot.Cast<Transform>().Any(t => t.gameObject.activeSelf));
            reward.myGetRewardBtn.onClick.Invoke();
            // done: the next guide (explore) talks
            Assert.Equal(LanguageManager.Instance.GetText("dialog_3_1"), Talk().myText.text);
            Assert.Equal(1, ServerPlayer.FastHangUpData.FastHangUpCount);

            // a new start of the main screen skips the guide that is done
            Object.DestroyImmediate(myScene);
            LoadScene();
            Assert.Equal(LanguageManager.Instance.GetText("dialog_3_1"), Talk().myText.text);
        }
    }
}
