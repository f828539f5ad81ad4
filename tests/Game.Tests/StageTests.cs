using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // World stages on the map (job 24) against the in-process server: a stage tapped on the map scene,
    // the dialog that StageUIManager opens by the stage's state, its behaviour run by the server and
    // the results on both sides. The shipped world map 0: the chest (touch, id 6) at (2,4), the gate
    // (stage 10001, id 3) at (3,2), the traveller (adventure, id 8) at (0,4), the entry at (1,2).
    public class StageTests : PlayerTestBase
    {
        const int Chest = 6;
        const int Gate = 3;
        const int Traveller = 8;
        readonly GameObject myRoot = new GameObject("StageTestsRoot");

        public StageTests()
        {
            myRoot.AddComponent<ResourceManager>();
            myRoot.AddComponent<GlobalColors>();
            LoadSceneAfterExploring();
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

        GameServer.WorldMapState ServerMap => myServer.Maps[MeManager.Instance.PlayerId];

        static int Rpc(int packetId, object request)
        {
            return Run(done => MyNetwork.Instance.PlayerRPC(packetId, request, (data, ec) => done(ec)));
        }

        /// <summary>Exploration of world map 0 started, the map scene loaded, the character landed on the entry.</summary>
        void LoadSceneAfterExploring()
        {
            Assert.Equal(ErrCode.EC_Success, Rpc(PacketId_Player.Explore, new IntData { Val = 0 }));
            Pump(() => MeManager.Instance.CurrentMap != null);
            LoadScene("map_");
            MapRoot.Instance.GetComponentInChildren<ExploreCreateCharacterUI>().myCreateCharacterBtn.onClick.Invoke();
            Pump(() => MapRoot.Instance.myMeCharacter != null);
            EngineLoop.Step();
        }

        /// <summary>A tap at a cell of the map, as the host's tap: a press and a release over two frames.</summary>
        static void Tap(int x, int y)
        {
            var ground = MapRoot.Instance.myMap.GetComponent<MyGridGround>();
            Input.mousePosition = Camera.main.WorldToScreenPoint(ground.GridToPos(new Pos2d(x, y)));
            Input.SetMouseButton(0, true);
            EngineLoop.Step();
            Input.SetMouseButton(0, false);
            EngineLoop.Step();
        }

        /// <summary>Two taps on a cell: the path shown, then walked.</summary>
        void Walk(int x, int y)
        {
            Tap(x, y);
            Tap(x, y);
            Pump(() => MapRoot.Instance.myMeCharacter.myGridTransform.Grid == new Pos2d(x, y) && !WorldControlManager.Instance.myPreset);
        }

        static T Dialog<T>() where T : Component
        {
            Pump(() => WindowManager.Instance.GetComponentInChildren<T>() != null);
            return WindowManager.Instance.GetComponentInChildren<T>();
        }

        /// <summary>The texts of the message dialogs shown, once there are that many.</summary>
        static IEnumerable<string> Messages(int count)
        {
            Pump(() => WindowManager.Instance.GetComponentsInChildren<MessageDialog>().Length == count);
            return WindowManager.Instance.GetComponentsInChildren<MessageDialog>().Select(m => m.GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void TheChestTappedOnTheMapOpensItsTouchDialogWhoseButtonGivesItsAwardAndRemovesIt()
        {
            Walk(1, 4);
            Tap(2, 4);
            var ui = Dialog<StageTouchUI>();
            Assert.False(ui.myActionPowerObj.activeSelf);
            Assert.Equal(LanguageManager.Instance.GetText("StageTouchUI.Open"), ui.myBtnText.text);
            ui.myTouchBtn.onClick.Invoke();
            Pump(() => MapRoot.Instance.myContainer.GetEntity(Chest) == null);

            Assert.Null(ServerMap.Container.GetEntity(Chest));
            Assert.Equal(-1, ServerPlayer.GetWorldMapData(0).EntityStateDict[Chest]);
            Assert.Equal(-1, MeManager.MainPlayer.GetWorldMapData(0).EntityStateDict[Chest]);
            // one item of reward rule 20002, on both sides, counted to the exploration's result
            var award = ServerMap.AwardDict.Single();
            int id = ServerPlayer.GetItem(award.Key).Id;
            Assert.True(award.Value > 0 && ServerPlayer.GetItemAmount(id) >= award.Value);
            Assert.Equal(ServerPlayer.GetItemAmount(id), MeManager.MainPlayer.GetItemAmount(id));
            // done: the chest is gone
            Assert.Equal(ErrCode.WORLD_STAGE_NOT_EXIST, Rpc(PacketId_Player.StageTouch, new PlayerStageTouchRequest { MapId = ServerMap.Container.Id, EntityId = Chest }));
            // the exploration's result lists it
            var map = MeManager.Instance.CurrentMap;
            Assert.Equal(ErrCode.EC_Success, Rpc(PacketId_Player.ExploreEnd, new LongData { Val = map.Container.Id }));
            Pump(() => map.WorldExploreEndMsg != null);
            Assert.Equal(award.Value, map.WorldExploreEndMsg.AwardDict[award.Key]);
        }

        [Fact]
        public void TheChestsAwardsDropAroundItsCellThenFlyToTheCharacterAndAreGone()
        {
            Walk(1, 4);
            Assert.Equal(ErrCode.EC_Success, Rpc(PacketId_Player.StageTouch, new PlayerStageTouchRequest { MapId = ServerMap.Container.Id, EntityId = Chest }));
            Pump(() => UnityEngine.Object.FindObjectsOfType<WorldAwardItem>().Length > 0);
            // WorldStageAwardHandler: an object an item, dropped within myMaxDist of the chest's cell
            var items = UnityEngine.Object.FindObjectsOfType<WorldAwardItem>();
            Assert.Equal(ServerMap.AwardDict.Count, items.Length);
            var cell = MapRoot.Instance.myMap.GetComponent<MyGridGround>().GridToPos(new Pos2d(2, 4));
            Assert.All(items, i => Assert.True(Vector3.Distance(cell, i.transform.position) <= 5f));
            // then drawn to the character, where each is taken
            var last = items.Select(i => i.transform.position).ToArray();
            Pump(() =>
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] != null) last[i] = items[i].transform.position;
                }
                return items.All(i => i == null);
            });
            // (last seen a frame before it arrives: at the attract's speed, 10/60 short at most)
            var character = MapRoot.Instance.myMeCharacter.transform.position;
            Assert.All(last, p => Assert.True(Vector3.Distance(character, p) <= 10f / 60f));
        }

        [Fact]
        public void TheGatesStageIsFoughtAsItsGameAndTheWonGameOpensTheGateOnBothSides()
        {
            Walk(2, 2);
            Tap(3, 2);
            var ui = Dialog<StageStageUI>();
            Assert.Equal("10", ui.myActionPowerText.text);
            Assert.Equal(LanguageManager.Instance.GetText("ss_desc_20001_0"), ui.GetComponent<StageStateDesc>().myDescText.text);
            Assert.True(ui.myAwardSlot.childCount > 0);
            ui.myBattleBtn.onClick.Invoke();
            Pump(() => MeManager.MainGame != null);
            Assert.Equal(10001, MeManager.MainGame.StageId);
            // a step and the stage's 10
            Assert.Equal(80, ServerMap.Container.GetEntity(MapRoot.Instance.myMeCharacter.myEntity.Id).GetComponent<MapCharacterComponent>().ActionPower);

            // the game scene's start runs the game to its end
            var gate = MapRoot.Instance.myContainer.GetEntity(Gate).GetComponent<MyWorldStage>();
            Assert.Equal(ErrCode.EC_Success, Rpc(PacketId_Player.GameStart, new LongData { Val = MeManager.MainGame.Container.Id }));
            Pump(() => gate.Component.State == 1);
            Assert.True(MeManager.Instance.GameResult.Win);
            Assert.Equal(1, ServerMap.Container.GetEntity(Gate).GetComponent<WorldStageComponent>().State);
            Assert.Equal(1, ServerPlayer.GetWorldMapData(0).EntityStateDict[Gate]);
            Assert.Equal(1, MeManager.MainPlayer.GetWorldMapData(0).EntityStateDict[Gate]);
            Assert.Equal(1, MeManager.MainPlayer.GetStageCount(10001));
            // the open gate's object shows, and the cells behind it are unlocked
            Assert.True(gate.myStateCfgs[1].myObj.activeSelf && !gate.myStateCfgs[0].myObj.activeSelf);
            Assert.Contains(new Pos2d(7, 5), MeManager.MainPlayer.GetWorldMapData(0).UnlockPosSet);
            Assert.Contains(new Pos2d(7, 5), ServerPlayer.GetWorldMapData(0).UnlockPosSet);
        }

        [Fact]
        public void TheTravellersChoicesCheckTheLevelTheItemsToSubmitAndTheStageBeingDone()
        {
            long mapId = ServerMap.Container.Id;
            // out of range of the gate, the chest is not a battle
            Assert.Equal(ErrCode.WORLD_CHARACTER_NOT_IN_RANGE, Rpc(PacketId_Player.StageStage, new PlayerStageStageRequest { MapId = mapId, EntityId = Gate }));
            Walk(1, 4);
            Assert.Equal(ErrCode.WORLD_STAGE_NOT_BATTLEABLE, Rpc(PacketId_Player.StageBattle, new PlayerStageBattleRequest { MapId = mapId, EntityId = Chest }));

            // the traveller is touched at once (its first state has no dialog), then asks
            Tap(0, 4);
            var ui = Dialog<StageAdventureUI>();
            Assert.Equal(LanguageManager.Instance.GetText("world_adventure_20006_1"), ui.myDesc.text);
            Assert.Equal(1, ServerMap.Container.GetEntity(Traveller).GetComponent<WorldStageComponent>().State);
            // escorting him needs level 3: refused, told in a message, the dialog closed
            ui.myBtns[0].onClick.Invoke();
            Assert.Contains(LanguageManager.Instance.GetErrText(ErrCode.PLAYER_LEVEL_NOT_ENOUGH), Messages(1));

            // the food to give him: none left (on both sides), then one; each time the dialog reopened
            foreach (var index in ServerPlayer.FindItemsById(Const.FoodId).ToList())
            {
                int count = ServerPlayer.GetItem(index).Count;
                ServerPlayer.RemoveItemByIndex(index, count, null);
                MeManager.MainPlayer.RemoveItemByIndex(index, count, null);
            }
            Tap(0, 4);
            Dialog<StageAdventureUI>().myBtns[1].onClick.Invoke();
            Assert.Contains(LanguageManager.Instance.GetErrText(ErrCode.WORLD_STAGE_SUBMIT_NOT_MATCH), Messages(2));
            var food = GameServer.Server.GiveItems(ServerPlayer, new Dictionary<int, int> { { Const.FoodId, 1 } }, SourceOperate.GmGive);
            MeManager.MainPlayer.Award(food.DataList, food.SourceData);
            Tap(0, 4);
            Dialog<StageAdventureUI>().myBtns[1].onClick.Invoke();
            var traveller = MapRoot.Instance.myContainer.GetEntity(Traveller).GetComponent<MyWorldStage>();
            Pump(() => traveller.Component.State == 2 && WindowManager.Instance.GetComponentInChildren<StageAdventureUI>() == null);
            Assert.Equal(0, ServerPlayer.GetItemAmount(Const.FoodId));
            Assert.Equal(0, MeManager.MainPlayer.GetItemAmount(Const.FoodId));
            Assert.Single(ServerMap.AwardDict);
            // one request a click, though the dialog was inited three times: no message of a second
            EngineLoop.Step();
            Assert.Equal(2, Messages(2).Count());
            // done: no choice is left
            Assert.Equal(ErrCode.WORLD_STAGE_BEHAVIOUR_NOT_EXIST, Rpc(PacketId_Player.StageStage, new PlayerStageStageRequest { MapId = mapId, EntityId = Traveller, Index = 1 }));
        }
    }
}
