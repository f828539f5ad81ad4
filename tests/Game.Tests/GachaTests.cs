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
            ClientResouceRegister.Register();
            SettingManagerRegister.Register();
            LanguageManager.Instance.Init();
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            Object.Instantiate(Resources.Load<GameObject>("Scenes/Main"));
            Pump(() => WindowManager.Instance != null && WindowManager.Instance.myWindowList.Count > 0);
        }

        public override void Dispose()
        {
            base.Dispose();
            EngineLoop.Reset();
        }

        static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        static T TopWindow<T>() => WindowManager.Instance.myWindowList.Last().GetComponent<T>();

        static string[] Texts(Transform slot) =>
            slot.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponentInChildren<Text>().text).ToArray();

        [Fact]
        public void AnAwardShowsInTheWindowThatItsSourcePicks()
        {
            AwardManager.Instance.Award(new PlayerAwardMsg
            {
                DataList = new List<AwardData> { new AwardData { Index = 9001, Id = 1, Amount = 500 }, new AwardData { Index = 9002, Id = 56, Amount = 3 } },
                SourceData = new AwardSourceData { SourceOperate = SourceOperate.Achievement },
            });
            var list = TopWindow<AwardListPanel>();
            Assert.NotNull(list);
            // item 56 is one that the list leaves out
            Assert.Equal(new[] { Formula.GetItemName(1) + "x500" }, Texts(list.mySlot));

            AwardManager.Instance.Award(new PlayerAwardMsg
            {
                DataList = new List<AwardData> { new AwardData { Index = 9003, Id = 2, Amount = 7 } },
                SourceData = new AwardSourceData { SourceOperate = SourceOperate.PlayerOrdinaryGift },
            });
            var panel = TopWindow<AwardPanel>();
            Assert.NotNull(panel);
            Assert.Equal(new[] { "7" }, Texts(panel.mySlot));
            Assert.Equal(7, MeManager.MainPlayer.GetItem(9003).Count);
            Assert.False(panel.myCloseObj.activeSelf);
            Pump(() => panel.myCloseObj.activeSelf);
        }

        [Fact]
        public void AnIllegalNameShowsItsSystemMessageUntilItFades()
        {
            var initial = TopWindow<PlayerInitialPanel>();
            var systemMsg = Object.FindObjectOfType<SystemMsgPanel>();
            initial.myNameInputField.text = "a b";
            Click(initial.myNameConfirmBtn);
            Assert.True(systemMsg.myContent.activeSelf);
            Assert.Equal(LanguageManager.Instance.GetErrText(ErrCode.PLAYER_NAME_TOO_ILLEGAL), systemMsg.myMsgText.text);
            Pump(() => !systemMsg.myContent.activeSelf);
            Assert.True(string.IsNullOrEmpty(ServerPlayer.Name));
        }
    }
}
