/*
 * Builds a reward panel by hand, wires each of its fields to a child object, then sends an
 * end-of-battle award through AwardManager. It steps the engine loop at 60 frames per second and
 * checks what the panel shows at three moments: the experience bar first, then diamonds, then
 * money. The constructor loads game data and registers settings before each test. Dispose resets
 * the engine loop and clears the shared MeManager game and player, so no test sees another's
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The battle reward panel plays its rewards as a DOTween sequence over the frames.
    public class GameAwardPanelTests : IDisposable
    {
        public GameAwardPanelTests()
        {
            // The root path must be set before GameData.Load, which reads its tables from it.
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            GameServer.GameData.Load();
            SettingManagerRegister.Register();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            MeManager.Instance.Game = null;
            MeManager.Instance.Player = null;
        }

        /// <summary>
        /// Children made here start inactive, so the diamond, money and level-up objects are hidden
        /// until the panel turns them on, and the activeSelf asserts see only what the panel did.
        /// </summary>
        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Makes an active child with a new component of type T, for the parts the panel writes
        /// into directly.
        /// </summary>
        static T With<T>(GameObject parent, string name) where T : Component
        {
            var go = Child(parent, name);
            go.SetActive(true);
            return go.AddComponent<T>();
        }

        [Fact]
        public void TheExpBarPlaysFirstThenDiamondsAndMoneyOneAfterAnother()
        {
            new GameObject("GameRoot").AddComponent<GameRoot>();
            EngineLoop.Step();
            MeManager.Instance.Player = new Player();
            // Container Id 9 is the same 9 that the award below names as its GameId.
            MeManager.Instance.Game = new GameComponent { Entity = new EcEntity { Container = new EcContainer { Id = 9 } } };
            LevelUpConfirmDialog.ResetLevel();

            var go = new GameObject("GameAwardPanel");
            // AddComponent on an inactive object puts off Awake and OnEnable until
            // SetActive(true), after every field has been wired.
            go.SetActive(false);
            var panel = go.AddComponent<GameAwardPanel>();
            panel.myEndUI = Child(go, "End").AddComponent<GameEndUI>();
            panel.myEndUI.myLevel = 1;
            panel.myLevelText = With<Text>(go, "Level").gameObject.AddComponent<MultiLanguageText>();
            panel.myExpSlider = With<Slider>(go, "Exp");
            panel.myExpText = With<Text>(go, "ExpText");
            panel.myLevelUpGo = Child(go, "LevelUp");
            panel.myDiamonObj = Child(go, "Diamond");
            panel.myDiamonText = With<Text>(go, "DiamondText");
            panel.myMoneyObj = Child(go, "Money");
            panel.myMoneyText = With<Text>(go, "MoneyText");
            panel.myGanwuObj = Child(go, "Ganwu");
            panel.myGanwuText = With<Text>(go, "GanwuText");
            // At steps of 1/60 s, the 0.5 s play time is 30 frames.
            panel.myExpSliderPlayTime = 0.5f;
            go.SetActive(true);

            var levelUpExp = Config.ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(1, 1);
            // Half the exp of one level, so the bar stops near the middle and no level-up shows.
            // Integer division can leave it just below 0.5: 101 needed gives 50, a ratio of about
            // 0.495, so the later assert uses the computed ratio.
            var exp = levelUpExp / 2;
            AwardManager.Instance.Award(new PlayerAwardMsg
            {
                DataList = new List<AwardData>
                {
                    new AwardData { Index = 100, Id = 1, Amount = 300 },
                    new AwardData { Index = 101, Id = 50, Amount = exp },
                    new AwardData { Index = 102, Id = 2, Amount = 20 },
                },
                SourceData = new AsGameEnd { SourceOperate = SourceOperate.GameEnd, GameId = 9 },
            });

            // After 27 frames (0.45 s) the bar is still short of its target, and the diamonds have
            // not appeared yet.
            for (var i = 0; i < 27; i++) EngineLoop.Step(1f / 60f);
            Assert.InRange(panel.myExpSlider.value, 0.4f, 0.49f);
            Assert.False(panel.myDiamonObj.activeSelf);

            // After 33 frames (0.55 s) the bar has finished at exp / levelUpExp, the diamond row
            // shows "+20", and money still waits.
            for (var i = 0; i < 6; i++) EngineLoop.Step(1f / 60f);
            Assert.Equal(exp * 1f / levelUpExp, panel.myExpSlider.value, 3);
            Assert.True(panel.myDiamonObj.activeSelf);
            Assert.Equal("+20", panel.myDiamonText.text);
            Assert.False(panel.myMoneyObj.activeSelf);

            // After 39 frames (0.65 s) money shows "+300", and level-up is still hidden because
            // the exp was below one level.
            for (var i = 0; i < 6; i++) EngineLoop.Step(1f / 60f);
            Assert.True(panel.myMoneyObj.activeSelf);
            Assert.Equal("+300", panel.myMoneyText.text);
            Assert.False(panel.myLevelUpGo.activeSelf);
        }
    }
}
