using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The secret area and the picture codex with its mop-up (jobs 30, 31) from the main screen
    // against the in-process server. Secret area Jin: layer 1 stage 10101 (a new player wins it),
    // layer 2 stage 10102 after it; the picture chapter of world map 0: stages 10001 (a new player
    // wins it) and 10003, mopped up for 5 stamina (item 52, a new player holds 100) a run.
    public class PictureTests : PlayerTestBase
    {
        const int SecretAreaStage = 10101;
        const int PictureStage = 10001;
        readonly GameObject myRoot = new GameObject("PictureTestsRoot");

        public PictureTests()
        {
            if (ComponentTypeManager.Instance.GetComponentType("GameComponent") == null) ComponentTypeManager.Instance.Init();
            if (MyComponentTypeManager.Instance.TypeDict.Count == 0) MyComponentTypeManager.Instance.Init();
            UnityEngine.Object.DontDestroyOnLoad(Config.ConfigManager.Instance.gameObject);
            // the root objects that the game scene's routing needs, as Resources/Scenes/root holds them
            UnityEngine.Object.DontDestroyOnLoad(myRoot);
            myRoot.AddComponent<MySceneManager>().mySplashScene = "splash";
            myRoot.AddComponent<MySceneSwitcher>();
            myRoot.AddComponent<ResourceManager>();
            EngineLoop.SceneBuilder = name => UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/" + name));
            LoadScene();
        }

        public override void Dispose()
        {
            base.Dispose();
            UnityEngine.Object.DestroyImmediate(myRoot);
            EngineLoop.Reset();
            EngineLoop.SceneBuilder = null;
        }

        static GameObject Find(string name)
        {
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static void Click(string name)
        {
            Pump(() => Find(name) != null);
            Find(name).GetComponent<Button>().onClick.Invoke();
        }

        static string Text(string path) => Host.GameHost.Find(path).GetComponent<Text>().text;

        [Fact]
        public void ASecretAreaStageStartedFromItsListIsWonAndShownClearedOnBothSides()
        {
            Find("Stage").GetComponent<Toggle>().isOn = true;
            Click("SecretAreaBtn");
            Click("Jin");
            // the list opens on layer 1, its detail beside it
            Pump(() => Find("Detail") != null);
            Assert.Equal(Formula.GetStageName(SecretAreaStage), Text("StageSecretAreaListPanel/Detail/Name"));
            Assert.Null(Find("Finish"));
            Click("StartBtn");
            Pump(() => Find("Win") != null);
            Assert.Equal(SecretAreaStage, MeManager.MainGame.StageId);
            // the stage's completion pushed: its count on both sides
            Assert.Equal(1, MeManager.MainPlayer.GetStageCount(SecretAreaStage));
            Assert.Equal(1, ServerPlayer.GetStageCount(SecretAreaStage));
        }

        [Fact]
        public void APictureStageWonIsUnlockedInTheCodexAndItsMopUpGivesItsAwardsOnBothSides()
        {
            // its battle, started by a GM as the world map's stage would start it
            myServer.Accounts.GmAccounts.Add("gm-picture-test");
            LoginProc.Instance.LoginFast("gm-picture-test", ec => { });
            Pump(() => MeManager.MainPlayer != null && MeManager.MainPlayer.Gm && !MeManager.Instance.IsConnecting);
            Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerDebugStartStage.DoOperation(PictureStage, ec => done(ec))));
            Pump(() => Find("Win") != null);
            // its completion pushed: counted on both sides and the picture unlocked
            Assert.Equal(1, MeManager.MainPlayer.GetStageCount(PictureStage));
            Assert.Equal(1, ServerPlayer.GetStageCount(PictureStage));
            Assert.Equal(PictureStage, ConsoleDataManager.Instance.Get<int>(ConsoleDataManager.ConsoleDataKey.UnlockPicture));
            ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.UnlockPicture, 0);
            Click("LeaveBtn");
            Pump(() => EngineLoop.ActiveScene == "Main");

            int stamina = MeManager.MainPlayer.GetItemAmount(52), money = MeManager.MainPlayer.GetItemAmount(1);
            Click("PictureBtn");
            Pump(() => Find("Point1") != null);
            Assert.Equal(Formula.GetStageName(PictureStage), Text("Point1/Name"));
            // 10003 not cleared: its name hidden
            Assert.False(Host.GameHost.Find("Point2").transform.Find("Name").gameObject.activeSelf);

            Click("Point1");
            Pump(() => Find("MopUpBtn") != null);
            Click("AddBtn");
            Assert.Equal(string.Format(LanguageManager.Instance.GetText("StagePanel.mop_count"), 2), Text("PictureInfoPanel/Count"));
            Assert.EndsWith(">10</color>", Text("PictureInfoPanel/Cost"));
            Click("MopUpBtn");
            // a row a run and the total, then it may close
            Pump(() => Host.GameHost.Find("MopUpResultPanel/CloseBtn") != null);
            var index = LanguageManager.Instance.GetText("MopUpResultItem.index");
            Assert.Equal(new[] { string.Format(index, 1), string.Format(index, 2), LanguageManager.Instance.GetText("MopUpResultItem.total") }, System.Array.ConvertAll(Object.FindObjectsOfType<MopUpResultItem>(), i => i.myIndexText.text));
            Assert.Equal(stamina - 10, MeManager.MainPlayer.GetItemAmount(52));
            Assert.True(MeManager.MainPlayer.GetItemAmount(1) > money);
            Assert.Equal(3, MeManager.MainPlayer.GetStageCount(PictureStage));
            Assert.Equal(MeManager.MainPlayer.GetItemAmount(52), ServerPlayer.GetItemAmount(52));
            Assert.Equal(MeManager.MainPlayer.GetItemAmount(1), ServerPlayer.GetItemAmount(1));
            Assert.Equal(3, ServerPlayer.GetStageCount(PictureStage));
        }
    }
}
