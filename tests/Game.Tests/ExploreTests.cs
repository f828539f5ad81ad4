using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Exploration and the world map (jobs 22, 23, 25, 26) against the in-process server: started
    // from ExploreStartPanel, the map scene (Resources/Scenes/map_) with the container, the character
    // created and moved by taps, transfer, cure, end and leave. The shipped world map 0: 8x6 cells,
    // a block at (3,4), the entry at (1,2), stages at (3,2) (5,1) (6,4) (2,4) (1,0), the trap at (0,2),
    // the way to world map 1 at (0,0).
    public class ExploreTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("ExploreTestsRoot");

        public ExploreTests()
        {
            myRoot.AddComponent<ResourceManager>();
        }

        public override void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(myRoot);
            if (MeManager.Instance.CurrentMap != null)
            {
                MeManager.Instance.RemoveMap(MeManager.Instance.CurrentMapId);
            }
            base.Dispose();
            EngineLoop.Reset();
        }

        static int Rpc(int packetId, object request)
        {
            return Run(done => MyNetwork.Instance.PlayerRPC(packetId, request, (data, ec) => done(ec)));
        }

        GameServer.WorldMapState ServerMap => myServer.Maps[MeManager.Instance.PlayerId];

        /// <summary>The main screen's explore button, the start button of ExploreStartPanel, then the map scene as MySceneSwitcher loads it.</summary>
        void StartExploration()
        {
            var main = LoadScene("Main");
            main.GetComponentInChildren<ExploreButton>().GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            var panel = main.GetComponentInChildren<ExploreStartPanel>();
            Assert.Equal(0, panel.myMapSelectPanel.SelectedMapIndex);
            Assert.Equal("1", panel.GetComponentInChildren<ExploreCostUI>().myCount.text);
            panel.myStartBtn.onClick.Invoke();
            Pump(() => MeManager.Instance.CurrentMap != null);
            UnityEngine.Object.DestroyImmediate(main);
            LoadScene("map_");
        }

        /// <summary>The screen point of a cell under the map scene's camera.</summary>
        static Vector2 Screen(int x, int y)
        {
            var ground = MapRoot.Instance.myMap.GetComponent<MyGridGround>();
            return Camera.main.WorldToScreenPoint(ground.GridToPos(new Pos2d(x, y)));
        }

        /// <summary>A press and a release of the mouse over two frames, as the host's tap.</summary>
        static void Tap(Vector2 point)
        {
            Input.mousePosition = point;
            Input.SetMouseButton(0, true);
            EngineLoop.Step();
            Input.SetMouseButton(0, false);
            EngineLoop.Step();
        }

        void CreateCharacter()
        {
            var ui = MapRoot.Instance.GetComponentInChildren<ExploreCreateCharacterUI>();
            bool done = false;
            Action success = () => done = true;
            OperPlayerExploreCreateCharacter.OnSuccess += success;
            ui.myCreateCharacterBtn.onClick.Invoke();
            // the reply (the food taken) comes after the character's pushes
            Pump(() => done && MapRoot.Instance.myMeCharacter != null);
            OperPlayerExploreCreateCharacter.OnSuccess -= success;
            // the character's UI starts with the next frame
            EngineLoop.Step();
        }

        [Fact]
        public void StartingFromThePanelBuildsTheMapContainerThatTheMapSceneShows()
        {
            StartExploration();

            var map = MeManager.Instance.CurrentMap;
            Assert.Equal(100, map.Container.ClassId);
            Assert.Equal(ServerMap.Container.Id, map.Container.Id);
            Assert.Same(map.Container, MapRoot.Instance.myContainer.Container);
            Assert.Equal(0, MapRoot.Instance.myMap.GetComponent<MyWorld>().Component.WorldMapIndex);
            // the root, the entry, seven stages and the adventure, each with its prefab
            Assert.Equal(10, MapRoot.Instance.myContainer.myEntityDict.Count);
            Assert.True(MapRoot.Instance.myContainer.GetEntity(2).GetComponent<MyWorldEntry>().Component.Active);
            Assert.Equal(new Pos2d(3, 2), MapRoot.Instance.myContainer.GetEntity(3).myGridTransform.Grid);
            Assert.True(MapRoot.Instance.GetComponentInChildren<ExploreCreateCharacterUI>() != null);
            // one exploration at a time
            Assert.Equal(ErrCode.PLAYER_ALREADY_IN_TARGET_MAP, Rpc(PacketId_Player.Explore, new IntData { Val = 0 }));
        }

        [Fact]
        public void TheCharacterLandsOnTheEntryAndTwoTapsOnACellMoveIt()
        {
            StartExploration();
            int food = MeManager.MainPlayer.GetItemAmount(Const.FoodId);
            CreateCharacter();
            var character = MapRoot.Instance.myMeCharacter;
            Assert.Equal(new Pos2d(1, 2), character.myGridTransform.Grid);
            Assert.Equal(100, character.Component.ActionPower);
            // (the character is pushed before the reply that takes the food)
            Pump(() => MeManager.MainPlayer.GetItemAmount(Const.FoodId) == food - Const.ExploreFoodCost);
            Assert.Equal(food - Const.ExploreFoodCost, ServerPlayer.GetItemAmount(Const.FoodId));
            Assert.Equal("100/100", MapRoot.Instance.GetComponentInChildren<MeActionPowerUI>().myCountText.text);
            // what the character sees counts to the world map's progress
            Assert.Contains(new Pos2d(1, 4), MeManager.MainPlayer.GetWorldMapData(0).UnlockPosSet);

            // the first tap shows the path, the second walks it
            Tap(Screen(1, 5));
            Assert.Equal(new Pos2d(1, 5), WorldControlManager.Instance.myPath.Last());
            Tap(Screen(1, 5));
            // the last of the move's pushes: what the character now sees
            Pump(() => MeManager.MainPlayer.GetWorldMapData(0).UnlockPosSet.Contains(new Pos2d(3, 5)));
            Assert.Equal(new Pos2d(1, 5), character.myGridTransform.Grid);
            Assert.False(WorldControlManager.Instance.myPreset);
            var serverCharacter = ServerMap.Container.GetEntity(character.myEntity.Id);
            Assert.Equal(new Pos2d(1, 5), serverCharacter.GridTransform.Pos);
            Assert.Equal(70, serverCharacter.GetComponent<MapCharacterComponent>().ActionPower);
            Assert.Equal(70, character.Component.ActionPower);
            Assert.Equal("70/100", MapRoot.Instance.GetComponentInChildren<MeActionPowerUI>().myCountText.text);
            Assert.Contains(new Pos2d(3, 5), ServerPlayer.GetWorldMapData(0).UnlockPosSet);
        }
    
        [Fact]
        public void TransferCureEndAndLeaveBringThePlayerBackWithTheProgressReward()
        {
            StartExploration();
            CreateCharacter();
            var character = MapRoot.Instance.myMeCharacter;
            var serverCharacter = ServerMap.Container.GetEntity(character.myEntity.Id);
            // around the stage at (3,2): five steps
            Tap(Screen(4, 2));
            Tap(Screen(4, 2));
            Pump(() => character.Component.ActionPower == 50);
            Assert.Equal(new Pos2d(4, 2), character.myGridTransform.Grid);

            // back to the entry through its dialog
            var entry = MapRoot.Instance.myContainer.GetEntity(2);
            WindowManager.Instance.Popup(WindowName.WORLD_TRANSFER_DIALOG).GetComponent<StageDialog>().Init(entry.GetComponent<MyWorldStage>());
            WindowManager.Instance.GetComponentInChildren<StageEntryUI>().myConfirmBtn.onClick.Invoke();
            Pump(() => character.myGridTransform.Grid == new Pos2d(1, 2));
            Assert.Equal(new Pos2d(1, 2), serverCharacter.GridTransform.Pos);
            Assert.Equal(50, character.Component.ActionPower);

            // hurt (as a battle leaves it), then cured for the action power that WorldCurePanel shows
            serverCharacter.GetComponent<MapCharacterComponent>().HpPercent = 0.5f;
            character.Component.HpPercent = 0.5f;
            var cure = WindowManager.Instance.Popup("WorldCurePanel").GetComponent<WorldCurePanel>();
            cure.myCureBtn.onClick.Invoke();
            Pump(() => character.Component.ActionPower == 50 - Const.CureActionPower);
            Assert.Equal(1f, character.Component.HpPercent);
            Assert.Equal(50 - Const.CureActionPower, serverCharacter.GetComponent<MapCharacterComponent>().ActionPower);
            Assert.Equal(1f, serverCharacter.GetComponent<MapCharacterComponent>().HpPercent);
            WindowManager.Instance.CloseAll();

            // the end: the result shown, the map kept until the player leaves
            var map = MeManager.Instance.CurrentMap;
            MapRoot.Instance.GetComponentInChildren<ExploreEndBtn>().myButton.onClick.Invoke();
            Pump(() => map.MapDestroyed);
            var progress = Formula.CalcWorldMapProgress(MeManager.MainPlayer.GetWorldMapData(0));
            Assert.True(progress >= 3000);
            Assert.Equal(progress, map.WorldExploreEndMsg.Progress);
            Assert.Equal(0, map.WorldExploreEndMsg.PreProgress);
            Assert.NotNull(WindowManager.Instance.GetComponentInChildren<ExploreEndPanel>());
            Assert.False(myServer.Maps.ContainsKey(MeManager.Instance.PlayerId));
            MapRoot.Instance.GetComponentInChildren<LeaveMapBtn>().myButton.onClick.Invoke();
            Assert.Null(MeManager.Instance.CurrentMap);

            // the 30% reward of ExploreStartPanel, once
            int chests = MeManager.MainPlayer.GetItemAmount(6001);
            var panel = WindowManager.Instance.Popup(WindowName.EXPLORE_START_PANEL).GetComponent<ExploreStartPanel>();
            EngineLoop.Step();
            Assert.Equal(Formula.Int2Float(progress), panel.myProgressSlider.value);
            panel.myAwardItems[0].myBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.IsWorldMapProgressRewardGot(0, 3000));
            Assert.Equal(chests + 1, MeManager.MainPlayer.GetItemAmount(6001));
            Assert.Equal(chests + 1, ServerPlayer.GetItemAmount(6001));
            Assert.Equal(ErrCode.REQUEST_ERROR, Rpc(PacketId_Player.GetWorldMapProgressReward, new PlayerGetWorldMapProgressRewardRequest { MapIndex = 0, Progress = 3000 }));
        }

        [Fact]
        public void TheTrapLowersTheHpTillTheRedPointShowsAndTheCureFillsItOnce()
        {
            StartExploration();
            CreateCharacter();
            var character = MapRoot.Instance.myMeCharacter;
            var serverCharacter = ServerMap.Container.GetEntity(character.myEntity.Id).GetComponent<MapCharacterComponent>();
            var cureBtn = MapRoot.Instance.GetComponentInChildren<CureRedPoint>();
            Assert.False(cureBtn.myObj.activeSelf);
            // the trap beside the entry is touched at once: 96% of the hp goes (StageResultModifyHpPercent)
            Tap(Screen(0, 2));
            Pump(() => character.Component.HpPercent < 0.05f);
            Assert.Equal(serverCharacter.HpPercent, character.Component.HpPercent);
            Assert.True(cureBtn.myObj.activeSelf);

            cureBtn.GetComponent<Button>().onClick.Invoke();
            var cure = WindowManager.Instance.GetComponentInChildren<WorldCurePanel>();
            cure.myCureBtn.onClick.Invoke();
            Pump(() => character.Component.ActionPower == 100 - Const.CureActionPower);
            Assert.Equal(1f, character.Component.HpPercent);
            Assert.Equal(100 - Const.CureActionPower, serverCharacter.ActionPower);
            Assert.Equal(1f, serverCharacter.HpPercent);
            Assert.False(cureBtn.myObj.activeSelf);
            // at full hp: no need, shown as the system message; nothing paid
            var msg = MapRoot.Instance.GetComponentInChildren<SystemMsgPanel>();
            cure.myCureBtn.onClick.Invoke();
            Pump(() => msg.myContent.activeSelf);
            Assert.Equal(LanguageManager.Instance.GetErrText(ErrCode.WORLD_CURE_NO_NEED), msg.myMsgText.text);
            Assert.Equal(100 - Const.CureActionPower, serverCharacter.ActionPower);
        }

        [Fact]
        public void TheWayOnMapZeroUnlocksWorldMapOneInThePickersAndForATravel()
        {
            // world map 1 in a window of the scene's (each scene has its windows)
            MapSelectPanelItem Map1(string window)
            {
                var panel = WindowManager.Instance.Popup(window);
                EngineLoop.Step();
                return panel.GetComponentsInChildren<MapSelectPanelItem>().Single(i => i.myMapIndex == 1);
            }
            // a new player's pickers on the main screen: world map 1 listed, locked
            var main = LoadScene("Main");
            foreach (var locked in new[] { Map1(WindowName.EXPLORE_START_PANEL), Map1("TravelPanel") })
            {
                Assert.Equal("未解锁", locked.myProgressText.text);
                Assert.False(locked.GetComponent<Toggle>().interactable);
            }
            UnityEngine.Object.DestroyImmediate(main);
            StartExploration();
            CreateCharacter();

            // the way at (0,0): walked to, touched on arrival (StageResultActiveWorldMap), the notice shown
            Tap(Screen(0, 0));
            Tap(Screen(0, 0));
            Pump(() => WindowManager.Instance.GetComponentInChildren<UnlockMapNotifyUI>() != null);
            Assert.Equal("落霞谷 已解锁", WindowManager.Instance.GetComponentInChildren<UnlockMapNotifyUI>().myText.GetComponent<Text>().text);
            Assert.True(ServerPlayer.IsWorldMapActive(1));
            Assert.True(MeManager.MainPlayer.IsWorldMapActive(1));

            // then its progress in both pickers, and a travel on it
            Assert.Equal("探索度:0%", Map1(WindowName.EXPLORE_START_PANEL).myProgressText.text);
            var item = Map1("TravelPanel");
            Assert.Equal("探索度:0%", item.myProgressText.text);
            Assert.Equal("落霞谷", item.myNameText.text);
            item.GetComponent<Toggle>().isOn = true;
            WindowManager.Instance.GetComponentInChildren<TravelPanel>().myStartTravelBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.PlayerStatus == PlayerStatus.Travel);
            Assert.Equal(1, MeManager.MainPlayer.HangUpData.HangUpMapIndex);
            Assert.Equal(1, ServerPlayer.HangUpData.HangUpMapIndex);
            // the panel, redrawn by the status, marks the travel's map
            Assert.True(item.GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void AMoveShortOfActionPowerStopsWhereItRunsOutAndTellsTheClient()
        {
            StartExploration();
            long mapId = MeManager.Instance.CurrentMapId;
            CreateCharacter();
            int id = MapRoot.Instance.myMeCharacter.myEntity.Id;
            var power = ServerMap.Container.GetEntity(id).GetComponent<MapCharacterComponent>();
            // power for one step of two: the walk stops there, told to the client as lack of power
            power.ActionPower = 15;
            bool lack = false;
            WorldControlManager.Instance.OnLackActionPower += () => lack = true;
            Assert.Equal(ErrCode.EC_Success, Rpc(PacketId_Player.ExploreMove, new PlayerMapMoveRequest { MapId = mapId, Path = new List<Pos2d> { new Pos2d(1, 2), new Pos2d(1, 3), new Pos2d(1, 4) } }));
            Pump(() => lack);
            Assert.Equal(new Pos2d(1, 3), MapRoot.Instance.myMeCharacter.myGridTransform.Grid);
            Assert.Equal(5, MapRoot.Instance.myMeCharacter.Component.ActionPower);
        }
    }
}
