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
    // created and moved by taps, transfer, cure, end and leave. The shipped world map 1: 8x6 cells,
    // a block at (3,4), the entry at (1,2), stages at (3,2) (5,1) (6,4) (2,4) (1,0).
    public class ExploreTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("ExploreTestsRoot");

        public ExploreTests()
        {
            myRoot.AddComponent<ResourceManager>();
            myRoot.AddComponent<GlobalColors>();
            var windows = new GameObject("Windows", typeof(RectTransform));
            windows.SetActive(false);
            windows.transform.SetParent(myRoot.transform);
            var manager = windows.AddComponent<WindowManager>();
            manager.myLayerNormal = windows.transform;
            manager.myLayerTop = windows.transform;
            manager.myMaskList = new List<WindowMask>();
            manager.myPreloadWindowList = new List<string>();
            windows.SetActive(true);
            EngineLoop.Step();
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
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

        /// <summary>The start button of ExploreStartPanel, then the map scene as MySceneSwitcher loads it.</summary>
        void StartExploration()
        {
            var panel = WindowManager.Instance.Popup(WindowName.EXPLORE_START_PANEL).GetComponent<ExploreStartPanel>();
            EngineLoop.Step();
            Assert.Equal(1, panel.myMapSelectPanel.SelectedMapIndex);
            panel.myStartBtn.onClick.Invoke();
            Pump(() => MeManager.Instance.CurrentMap != null);
            WindowManager.Instance.CloseAll();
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
            ui.myCreateCharacterBtn.onClick.Invoke();
            Pump(() => MapRoot.Instance.myMeCharacter != null);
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
            Assert.Equal(1, MapRoot.Instance.myMap.GetComponent<MyWorld>().Component.WorldMapIndex);
            // the root, the entry and five stages, each with its prefab
            Assert.Equal(7, MapRoot.Instance.myContainer.myEntityDict.Count);
            Assert.True(MapRoot.Instance.myContainer.GetEntity(2).GetComponent<MyWorldEntry>().Component.Active);
            Assert.Equal(new Pos2d(3, 2), MapRoot.Instance.myContainer.GetEntity(3).myGridTransform.Grid);
            Assert.True(MapRoot.Instance.GetComponentInChildren<ExploreCreateCharacterUI>() != null);
            // one exploration at a time
            Assert.Equal(ErrCode.PLAYER_ALREADY_IN_TARGET_MAP, Rpc(PacketId_Player.Explore, new IntData { Val = 1 }));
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
            Assert.Equal(food - Const.ExploreFoodCost, MeManager.MainPlayer.GetItemAmount(Const.FoodId));
            Assert.Equal(food - Const.ExploreFoodCost, ServerPlayer.GetItemAmount(Const.FoodId));
            Assert.Equal("100/100", MapRoot.Instance.GetComponentInChildren<MeActionPowerUI>().myCountText.text);
            // what the character sees counts to the world map's progress
            Assert.Contains(new Pos2d(1, 4), MeManager.MainPlayer.GetWorldMapData(1).UnlockPosSet);

            // the first tap shows the path, the second walks it
            Tap(Screen(1, 5));
            Assert.Equal(new Pos2d(1, 5), WorldControlManager.Instance.myPath.Last());
            Tap(Screen(1, 5));
            Pump(() => character.myGridTransform.Grid == new Pos2d(1, 5));
            Pump(() => !WorldControlManager.Instance.myPreset);
            var serverCharacter = ServerMap.Container.GetEntity(character.myEntity.Id);
            Assert.Equal(new Pos2d(1, 5), serverCharacter.GridTransform.Pos);
            Assert.Equal(70, serverCharacter.GetComponent<MapCharacterComponent>().ActionPower);
            Assert.Equal(70, character.Component.ActionPower);
            Assert.Equal("70/100", MapRoot.Instance.GetComponentInChildren<MeActionPowerUI>().myCountText.text);
            Assert.Contains(new Pos2d(3, 5), MeManager.MainPlayer.GetWorldMapData(1).UnlockPosSet);
            Assert.Contains(new Pos2d(3, 5), ServerPlayer.GetWorldMapData(1).UnlockPosSet);
        }
    }
}
