/*
 * Exercises the GM debug panels on the main scene by typing into their InputFields and sending
 * pointer clicks through the event system, then checks that MainPlayer, ServerPlayer and the UI
 * agree. The GM test marks an account as GM on the server, logs in with it and upgrades once. It
 * then gives an item, sets the level twice, starts a stage and runs a mop-up. The other test
 * checks that a player who is not GM sees every debug UI inactive. Dispose closes any windows and
 * resets the engine loop before the base cleanup.
 */
using Common;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 42: the GM tools of the main screen (DebugUIHandler and its panels) against the in-process server.
    public class DebugTests : PlayerTestBase
    {
        public DebugTests()
        {
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
        }

        public override void Dispose()
        {
            // The null-conditional lets Dispose run when no WindowManager instance exists.
            WindowManager.Instance?.CloseAll();
            EngineLoop.Reset();
            base.Dispose();
        }

        /// <summary>
        /// Sends a pointer-click event to the object at the path, which reaches its pointer-click
        /// handlers.
        /// </summary>
        static void Click(string path) =>
            ExecuteEvents.Execute(GameHost.Find(path), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        /// <summary>
        /// Sets the field's text directly; nothing is sent until the matching button is clicked.
        /// </summary>
        static void Type(string path, string text) => GameHost.Find(path).GetComponent<InputField>().text = text;

        [Fact]
        public void AGmGivesItselfAnItemAndSetsItsLevelThroughTheDebugUI()
        {
            // The account is added to the server's GM list before login, so the player logs in
            // with GM set.
            myServer.Accounts.GmAccounts.Add("gm-debug-test");
            // (LoginProc calls back the first login's callback only)
            LoginProc.Instance.LoginFast("gm-debug-test", ec => { });
            // The wait needs the player loaded, flagged GM, and the connection settled.
            Pump(() => MeManager.MainPlayer != null && MeManager.MainPlayer.Gm && !MeManager.Instance.IsConnecting);
            Assert.Equal(ErrCode.EC_Success, Run(cb => OperPlayerUpgrade.DoOperation(cb)));
            LoadScene();
            // For a GM player, the GM tools are active once the scene is loaded.
            Assert.True(GameHost.Find("Debug/GiveItem").activeInHierarchy);

            var before = MeManager.MainPlayer.GetItemAmount(1301);
            // The give tool takes a player id, here the logged-in player's own id.
            Type("GiveItem/PlayerId", MeManager.Instance.PlayerId.ToString());
            Type("GiveItem/ItemId", "1301");
            Type("GiveItem/Count", "2");
            Click("GiveItem/GiveBtn");
            Pump(() => MeManager.MainPlayer.GetItemAmount(1301) == before + 2);
            // The two items must reach both the client and the server.
            Assert.Equal(before + 2, ServerPlayer.GetItemAmount(1301));

            Type("SetLevel/Input", "10");
            Click("SetLevel/SetBtn");
            Pump(() => MeManager.MainPlayer.Level == 10);
            Assert.Equal(10, ServerPlayer.Level);
            // The main screen's level label follows the new level.
            Assert.Equal("Lv.10", GameHost.Find("PlayerInfo/Level").GetComponent<Text>().text);

            // past Lianqi2 and level 30: the level-up dialog's battle props (103, 104) and the props (101, 102)
            ServerPlayer.Jingjie = MeManager.MainPlayer.Jingjie = Jingjie.Lianqi3;
            Type("SetLevel/Input", "35");
            Click("SetLevel/SetBtn");
            Pump(() => MeManager.MainPlayer.Level == 35);
            var dialog = Object.FindObjectOfType<LevelUpConfirmDialog>();
            // The dialog shows the from and to levels, and its first prop row shows 130 going to
            // 255.
            Assert.Equal(("10", "35"), (dialog.myFromLevelText.text, dialog.myToLevelText.text));
            var attack = dialog.myPropSlot.GetComponentsInChildren<PlayerPropItem>()[0];
            Assert.Equal(("130", "255"), (attack.myPropValueFromText.text, attack.myPropValueToText.text));
            // Expected as 300 plus 30 per level; at level 35 that is 300 + 1050 = 1350.
            Assert.Equal(300 + 30 * 35, BattleFormula.GetRawProp(MeManager.MainPlayer.CalcProps(), PropType.HangUpExpAddSpeed));
            // Expected on the server as 600 * 4 = 2400.
            Assert.Equal(600 * 4, BattleFormula.GetRawProp(ServerPlayer.CalcProps(), PropType.HangUpJingliAddSpeed));

            // a stage that the player may not start by itself (FirstUserStart false)
            Type("StartStage/Input", "10001");
            Click("StartStage/StartBtn");
            Pump(() => MeManager.MainGame != null);
            // The GM tool starts the stage anyway, while the normal operation is refused with
            // PLAYER_STAGE_NOT_ALLOW_USER_START.
            Assert.Equal(ErrCode.PLAYER_STAGE_NOT_ALLOW_USER_START, Run(cb => OperPlayerStartStage.DoOperation(10001, ec => cb(ec))));

            // the mop-up of the stages cleared (10001 once, on both sides), free of their cost
            ServerPlayer.SetStageCount(10001, 1);
            MeManager.MainPlayer.SetStageCount(10001, 1);
            Type("Mopup/Input", "2");
            Click("Mopup/MopupBtn");
            // Two mop-ups on top of one clear bring the count to 3 on both sides, and a result
            // panel opens.
            Pump(() => MeManager.MainPlayer.GetStageCount(10001) == 3);
            Assert.Equal(3, ServerPlayer.GetStageCount(10001));
            Assert.NotNull(GameHost.Find("MopUpResultPanel"));
        }

        [Fact]
        public void APlayerThatIsNotGmSeesNoDebugUI()
        {
            LoadScene();
            // Every object in myUiList must be inactive when the player is not GM.
            Assert.All(Object.FindObjectOfType<DebugUIHandler>().myUiList, ui => Assert.False(ui.activeSelf));
        }
    }
}
