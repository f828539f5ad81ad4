using System.Collections.Generic;
using System.Linq;
using Common;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 42: the GM's debug game, started from the main screen's DebugGameBtn, its character moved
    // and its skill cast through the game scene's debug UI, against the in-process server.
    public class DebugGameTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("Root");

        public DebugGameTests()
        {
            if (ComponentTypeManager.Instance.GetComponentType("GameComponent") == null) ComponentTypeManager.Instance.Init();
            if (MyComponentTypeManager.Instance.TypeDict.Count == 0) MyComponentTypeManager.Instance.Init();
            Object.DontDestroyOnLoad(Config.ConfigManager.Instance.gameObject);
            Object.DontDestroyOnLoad(myRoot);
            myRoot.AddComponent<MySceneManager>().mySplashScene = "splash";
            myRoot.AddComponent<MySceneSwitcher>();
            myRoot.AddComponent<ResourceManager>();
            EngineLoop.SceneBuilder = name => Object.Instantiate(Resources.Load<GameObject>("Scenes/" + name));
        }

        public override void Dispose()
        {
            base.Dispose();
            EngineLoop.Reset();
            EngineLoop.SceneBuilder = null;
        }

        static void Click(string path) => GameHost.Find(path).GetComponent<Button>().onClick.Invoke();

        /// <summary>A press and a release of the mouse on a cell of the game's ground, as the host's tap.</summary>
        static void Tap(int x, int y)
        {
            var ground = GameRoot.Instance.myGame.GetComponent<MyGridGround>();
            Input.mousePosition = Camera.main.WorldToScreenPoint(ground.GridToPos(new Pos2d(x, y)));
            Input.SetMouseButton(0, true);
            EngineLoop.Step();
            Input.SetMouseButton(0, false);
            EngineLoop.Step();
        }

        /// <summary>Logs in as a GM and starts the debug game from the main screen's DebugGameBtn.</summary>
        void StartDebugGame()
        {
            myServer.Accounts.GmAccounts.Add("gm-debug-game-test");
            LoginProc.Instance.LoginFast("gm-debug-game-test", ec => { });
            Pump(() => MeManager.MainPlayer != null && MeManager.MainPlayer.Gm && !MeManager.Instance.IsConnecting);
            LoadScene();
            Pump(() => GameHost.Find("Debug/DebugGameBtn") != null);
            Click("Debug/DebugGameBtn");
            Pump(() => GameRoot.Instance != null && GameRoot.Instance.MyGameInited && MyGameDebugCenter.Instance != null
                && MyGameDebugCenter.Instance.myControlEntity != null && GameHost.Find("DebugSkillList/Slot").transform.childCount > 0);
        }

        [Fact]
        public void AGmStartsTheDebugGameAndMovesAndCastsThroughItsDebugUI()
        {
            StartDebugGame();
            Assert.Equal(Const.DebugGameClassId, MeManager.MainGame.Container.ClassId);
            var game = myServer.myGames[MeManager.Instance.PlayerId].Container;
            var me = MyGameDebugCenter.Instance.myControlEntity;
            Assert.Same(GameRoot.Instance.myMeCharacter.myEntity, me);

            // the ground's menu on a cell, then "move here"
            Tap(3, 2);
            Assert.True(GameHost.Find("GroundMenu/Content").activeInHierarchy);
            Click("GroundMenu/Content/DebugMoveBtn");
            Pump(() => me.Entity.GridTransform.Pos == new Pos2d(3, 2));
            Assert.Equal(new Pos2d(3, 2), game.GetEntity(me.Id).GridTransform.Pos);

            // the monster's cell as the skill's target, then the skill's button
            var monster = MeManager.MainGame.Container.GetEntity(3).GetComponent<BattleComponent>();
            int hp = monster.Hp;
            Tap(5, 1);
            Click("GroundMenu/Content/DebugSetTargetBtn");
            Assert.Equal(new Pos2d(5, 1), MyGameDebugCenter.Instance.mySkillTarget);
            GameHost.Find("DebugSkillList/Slot").transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
            Pump(() => monster.Hp < hp);
            Assert.Equal(monster.Hp, game.GetEntity(3).GetComponent<BattleComponent>().Hp);

            // the character's weapon changed as DebugEquipInfoPanel's confirm sends it
            OperPlayerDebugChangeEquip.DoOperation(me.Id, 1001, 5, 1, new System.Collections.Generic.List<int>() { 2, 0 });
            Pump(() => me.Entity.GetComponent<EquipAgentComponent>().GetEquipItem(EquipPos.Weapon) != null);
            var weapon = game.GetEntity(me.Id).GetComponent<EquipAgentComponent>().GetEquipItem(EquipPos.Weapon);
            Assert.Equal(1001, weapon.Id);
            Assert.Equal(5, weapon.GetParam<ItemParamEquip>().Level);
            Assert.Equal(5, me.Entity.GetComponent<EquipAgentComponent>().GetEquipItem(EquipPos.Weapon).GetParam<ItemParamEquip>().Level);

            // DebugEquipPanel's list for the weapon's slot: the swords that the character may wear, the worn one selected
            me.Entity.AddComponent(new ItemAgentComponent { Items = new Dictionary<int, ItemData>() });
            var list = new GameObject("EquipList").AddComponent<DebugEquipListPanel>();
            list.myIconSlot = new GameObject("Slot").transform;
            list.mySelectedObj = new GameObject("Selected");
            list.Init(me.Entity, me.Entity.GetComponent<EquipAgentComponent>().GetEquipItem(EquipPos.Weapon));
            Assert.Equal(new[] { 1001, 1011 }, Enumerable.Range(0, list.myIconSlot.childCount).Select(i => list.myIconSlot.GetChild(i).GetComponent<ItemIcon>().myInfo.ClassId));
            Assert.Equal(1001, list.mySelectedIcon.myInfo.ClassId);
        }

        [Fact]
        public void TheHudsLeaveButtonLeavesTheRunningDebugGameAndALaterLoginStaysOnTheMainScreen()
        {
            // the login stays across scene loads, as the host's root objects do
            Object.DontDestroyOnLoad(LoginProc.Instance.gameObject);
            StartDebugGame();
            Assert.False(MeManager.MainGame.GameDestroyed);
            Click("Hud/LeaveBtn");
            Pump(() => EngineLoop.ActiveScene == "Main");
            Assert.Null(MeManager.MainGame);
            Assert.False(myServer.myGames.ContainsKey(MeManager.Instance.PlayerId));

            // a new login is not taken back into the game
            LoginProc.Instance.LoginFast("gm-debug-game-test", ec => { });
            Pump(() => !MeManager.Instance.IsConnecting && EngineLoop.ActiveScene == "splash");
            Pump(() => EngineLoop.ActiveScene != "splash");
            Assert.Null(MeManager.MainGame);
            Assert.Equal("Main", EngineLoop.ActiveScene);
        }
    }
}
