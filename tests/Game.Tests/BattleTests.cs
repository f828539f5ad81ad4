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
        const int SecretAreaStage = 10101;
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
        public void AWonStageStartedFromTheDemonBattlefieldIsReplayedToItsEndAndGivesItsAwardOnBothSides()
        {
            int money = MeManager.MainPlayer.GetItemAmount(1);
            // the Stage tab's demon battlefield, its first layer's start (the second's waits for the first)
            LoadScene();
            Find("Stage").GetComponent<Toggle>().isOn = true;
            Pump(() => Find("DemonBattlefieldBtn") != null);
            Click("DemonBattlefieldBtn");
            Pump(() => Find("StartBtn") != null);
            Click("StartBtn");
            Pump(() => GamePlayManager.Instance != null && GameRoot.Instance.MyGameInited);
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
            // the award's item (reward rule 20002) as an icon
            Pump(() => Find("Awards").transform.childCount > 0);
            Assert.Equal(MeManager.MainPlayer.GetItemAmount(1), ServerPlayer.GetItemAmount(1));
            Assert.Equal(1, MeManager.MainPlayer.GetStageCount(WonStage));
            Assert.Equal(1, ServerPlayer.GetStageCount(WonStage));
        }

        static void Click(string name) => Find(name).GetComponent<Button>().onClick.Invoke();

        [Fact]
        public void TheNextStageButtonStartsTheNextStageWhichIsLostAndLeaveReturnsToTheMainScene()
        {
            StartStage(WonStage);
            Pump(() => Find("Win") != null);
            long wonGame = MeManager.MainGame.Container.Id;

            Click("NextStageBtn");
            Pump(() => MeManager.MainGame != null && MeManager.MainGame.Container.Id != wonGame && GamePlayManager.Instance != null && GameRoot.Instance.MyGameInited);
            Assert.Equal(LostStage, MeManager.MainGame.StageId);
            Pump(() => Find("Lose") != null);
            Assert.False(MeManager.Instance.GameResult.Win);
            Assert.Null(Find("Win"));
            Assert.Equal(0, ServerPlayer.GetStageCount(LostStage));

            Click("LeaveBtn");
            Pump(() => EngineLoop.ActiveScene == "Main");
            Assert.Null(MeManager.MainGame);
        }

        [Fact]
        public void TheSpeedIsKeptAndFastForwardEndsTheReplayWhereTheStageAllowsIt()
        {
            StartStage(WonStage);
            // not on a first run of a stage that does not allow it
            Assert.Null(Find("Fastforward"));
            Assert.Equal("1", Find("Speed").GetComponentInChildren<Text>().text);
            Click("Speed");
            Assert.Equal(2, Time.timeScale);
            Assert.Equal("2", Find("Speed").GetComponentInChildren<Text>().text);
            Assert.Equal(1, PlayerDataManager.Instance.GetValue<int>("BattleSpeed"));

            GameRoot.Instance.LeaveGame();
            Pump(() => EngineLoop.ActiveScene == "Main");
            var before = MeManager.Instance.GameResult;
            StartStage(SecretAreaStage);
            Assert.Equal(2, Time.timeScale);
            // all rounds are in once the result is
            Pump(() => MeManager.Instance.GameResult != before);
            Click("Fastforward");
            Assert.True(GamePlayManager.Instance.IsGameEnd);
            Assert.NotEmpty(MeManager.MainGame.RoundMsgList);
            Assert.Equal(1, Time.timeScale);
            Pump(() => Find("Win") != null);
        }

        static MyPlayableAnim Playing(string clip, GameObject source)
        {
            foreach (var playable in UnityEngine.Object.FindObjectsOfType<MyPlayableAnim>())
            {
                if (playable.myClip.name == clip && playable.mySource == source && playable.myStatus != MyPlayable.PlayableStatus.Stop) return playable;
            }
            return null;
        }

        [Fact]
        public void ASkillPlaysItsCastersAttackClipAndItsDamageTheTargetsHurtClip()
        {
            StartStage(WonStage);
            Pump(() => GameRoot.Instance.myMeCharacter != null);
            var player = GameRoot.Instance.myMeCharacter.gameObject;
            var monster = GameRoot.Instance.myContainer.GetEntity(3).gameObject;
            MyPlayableAnim attack = null, hurt = null;
            Pump(() => (attack = Playing("attack", player)) != null);
            Assert.Same(player.GetComponent<AnimationController>(), attack.myApplyComponent);
            Pump(() => (hurt = Playing("hurt", monster)) != null);
            Assert.Same(monster.GetComponent<AnimationController>(), hurt.myApplyComponent);
            // each ends after its duration
            Pump(() => attack == null && hurt == null);
        }

        [Fact]
        public void ADeathStatusWhoseSourceIsGoneStillMarksTheDeadAndBroadcastsTheDeath()
        {
            // the status (as a poison) outlives its caster, whose entity is no longer in the container
            var container = new EcContainer();
            var root = new EcEntity { Id = 1 };
            root.AddComponent(new GameComponent());
            var target = new EcEntity { Id = 2 };
            var character = new GameCharacterComponent();
            target.AddComponent(character);
            target.AddComponent(new BattleComponent { Faction = 2 });
            var status = new EcEntity { Id = 5 };
            status.AddComponent(new ActionComponent { ApplyId = 2 });
            status.AddComponent(new StatusComponent { SourceInfo = new SourceInfo { Id = 4, Faction = 1 } });
            var die = new StatusDieComponent();
            status.AddComponent(die);
            foreach (var entity in new[] { root, target, status }) container.AddEntity(entity);
            int[] died = null;
            root.GetComponent<GameComponent>().OnDie += (sourceId, sourceFaction, targetId, targetFaction) => died = new[] { sourceId, sourceFaction, targetId, targetFaction };
            status.Awake();
            die.Run();
            Assert.True(character.Die);
            Assert.Equal(new[] { 4, 1, 2, 2 }, died);
        }
    }
}
