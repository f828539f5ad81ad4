using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Stage battles: the stage started against the in-process server, the game scene that it loads
    // (Resources/Scenes) replaying the server's rounds, the result and what follows.
    public class BattleTests : PlayerTestBase
    {
        const int WonStage = 10201;
        const int LostStage = 10202;
        readonly GameObject myRoot = new GameObject("Root");

        public BattleTests()
        {
            if (ComponentTypeManager.Instance.GetComponentType("GameComponent") == null) ComponentTypeManager.Instance.Init();
            if (MyComponentTypeManager.Instance.TypeDict.Count == 0) MyComponentTypeManager.Instance.Init();
            // the server's config stays across scene loads, as the host's root objects do
            UnityEngine.Object.DontDestroyOnLoad(Config.ConfigManager.Instance.gameObject);
            // the root objects that scene routing and the entities' views need, as Resources/Scenes/root holds them
            UnityEngine.Object.DontDestroyOnLoad(myRoot);
            var scenes = myRoot.AddComponent<MySceneManager>();
            scenes.mySplashScene = "splash";
            myRoot.AddComponent<MySceneSwitcher>();
            myRoot.AddComponent<ResourceManager>();
            EngineLoop.SceneBuilder = name => UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/" + name));
        }

        public override void Dispose()
        {
            base.Dispose();
            EngineLoop.Reset();
            EngineLoop.SceneBuilder = null;
            Time.timeScale = 1;
        }

        static GameObject Find(string name)
        {
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>Starts the stage as its item does and waits for the game scene's replay to begin.</summary>
        void StartStage(int stageId)
        {
            Assert.Equal(ErrCode.EC_Success, Run(done => OperPlayerStartStage.DoOperation(stageId, ec => done(ec))));
            Pump(() => GamePlayManager.Instance != null && GameRoot.Instance.MyGameInited);
        }

        [Fact]
        public void AWonStageIsReplayedToItsEndAndGivesItsAwardOnBothSides()
        {
            int money = MeManager.MainPlayer.GetItemAmount(1);
            StartStage(WonStage);
            Assert.Equal(WonStage, MeManager.MainGame.StageId);
            var monster = MeManager.MainGame.Container.GetEntity(3).GetComponent<BattleComponent>();
            int hp = monster.Hp;

            Pump(() => Find("Win") != null && Find("Money") != null);
            Assert.True(MeManager.Instance.GameResult.Win);
            Assert.Null(Find("Lose"));
            Assert.True(hp > 0 && MeManager.MainGame.Container.GetEntity(3) == null);
            int gained = MeManager.MainPlayer.GetItemAmount(1) - money;
            Assert.True(gained > 0);
            Assert.Equal("+" + gained, Find("Money").GetComponent<Text>().text);
            Assert.Equal(MeManager.MainPlayer.GetItemAmount(1), ServerPlayer.GetItemAmount(1));
            Assert.Equal(1, MeManager.MainPlayer.GetStageCount(WonStage));
            Assert.Equal(1, ServerPlayer.GetStageCount(WonStage));
        }
    }
}
