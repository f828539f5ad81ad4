using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 9 and 11: wear and take off equipment; level up, refine and upgrade it (reward_config
    // row 1: two swords 1001, a bell 1002, ten level stones 1101, four upgrade stones 1201).
    public class EquipTests : PlayerTestBase
    {
        // the root object that loads the icons' sprites
        readonly GameObject myResources = new GameObject("ResourceManager", typeof(ResourceManager));

        public override void Dispose()
        {
            Object.DestroyImmediate(myResources);
            base.Dispose();
        }

        static int Request(int packetId, object request)
        {
            return Run(done => MyNetwork.Instance.PlayerRPC(packetId, request, (data, ec) => done(ec)));
        }

        static int Sword(int n = 0) => MeManager.MainPlayer.FindItemsById(1001)[n];

        static void On(Component toggle)
        {
            toggle.GetComponent<Toggle>().isOn = true;
            EngineLoop.Step();
        }

        /// <summary>The main scene, its Character tab and there the equipment tab.</summary>
        CharacterPanelController OpenEquipTab()
        {
            var controller = LoadScene().GetComponentInChildren<CharacterPanelController>(true);
            On(myScene.GetComponentInChildren<MainTabs>().myTabs[0]);
            On(controller.myCharacterPanel.myTabPanel.GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType.Equip).transform);
            return controller;
        }

        /// <summary>A sword worn (as the test before shows), then EquipPanel opened from the detail panel's level-up button.</summary>
        EquipPanel OpenEquipPanel()
        {
            Run(done => OperPlayerWearEquip.DoOperation(EquipPos.Weapon, Sword(), () => done(0)));
            var controller = OpenEquipTab();
            controller.myCharacterPanel.myEquipDetailPanel.myLevelUpBtn.onClick.Invoke();
            var panel = controller.myEquipUpgradePanel;
            Pump(() => panel.myLevelUpPanel.gameObject.activeSelf);
            return panel;
        }

        [Fact]
        public void AnEmptySlotOpensTheChangePanelWhereASwordIsWornThenTakenOff()
        {
            var controller = OpenEquipTab();
            var slot = controller.myCharacterPanel.myEquipPanel.myEquipInfoList.Find(e => e.EquipPos == EquipPos.Weapon).Item;
            // no slot is on by itself: the tab shows the slots until one is picked
            Assert.False(controller.myChangeEquipPanel.gameObject.activeSelf);
            On(slot);
            var change = controller.myChangeEquipPanel;
            Assert.True(change.gameObject.activeSelf);
            Assert.Equal(2, change.myEquipListPanel.myItemDict.Count);
            On(change.myEquipListPanel.myItemDict[Sword()].transform);
            change.myEquipDetailPanel.myConfirmBtn.onClick.Invoke();
            Pump(() => controller.myCharacterPanel.gameObject.activeSelf);
            Assert.Equal(Sword(), MeManager.MainPlayer.Equips[EquipPos.Weapon]);
            Assert.Equal(Sword(), ServerPlayer.Equips[EquipPos.Weapon]);
            Assert.Equal(Sword(), slot.Index);

            // the detail panel's replace button opens the change panel on the worn sword
            EngineLoop.Step();
            controller.myCharacterPanel.myEquipDetailPanel.myReplaceBtn.onClick.Invoke();
            Assert.True(change.myEquipDetailPanel.myTakeOffBtn.gameObject.activeSelf);
            change.myEquipDetailPanel.myTakeOffBtn.onClick.Invoke();
            Pump(() => controller.myCharacterPanel.gameObject.activeSelf);
            Assert.Empty(MeManager.MainPlayer.Equips);
            Assert.Empty(ServerPlayer.Equips);
        }

        [Fact]
        public void LevelUpTakesLevelStonesAndAtTheLimitUpgradeTakesUpgradeStonesAndMoney()
        {
            // the second realm allows the second upgrade level (the realm upgrade is job 8's)
            ServerPlayer.Jingjie = MeManager.MainPlayer.Jingjie = Jingjie.Lianqi1;
            var panel = OpenEquipPanel();
            int stones = MeManager.MainPlayer.GetItemAmount(1101), upgradeStones = MeManager.MainPlayer.GetItemAmount(1201), money = MeManager.MainPlayer.GetItemAmount(1);
            for (int level = 2; level <= 3; level++)
            {
                panel.myLevelUpPanel.myLevelUpBtn.onClick.Invoke();
                Pump(() => MeManager.MainPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().Level == level);
                Assert.Equal(level, ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().Level);
            }
            // 60 and 120 exp from level stones of 100 each
            Assert.Equal(stones - 2, ServerPlayer.GetItemAmount(1101));
            Assert.Equal(stones - 2, MeManager.MainPlayer.GetItemAmount(1101));

            Pump(() => panel.myUpgradePanel.gameObject.activeSelf);
            panel.myUpgradePanel.myUpgradeBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().UpgradeLevel == 2);
            Assert.Equal(2, ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().UpgradeLevel);
            // equip_upgrade_material.csv: two upgrade stones and 500 spirit stones
            Assert.Equal(upgradeStones - 2, MeManager.MainPlayer.GetItemAmount(1201));
            Assert.Equal(money - 500, MeManager.MainPlayer.GetItemAmount(1));
            Assert.Equal(money - 500, ServerPlayer.GetItemAmount(1));
            Assert.True(WindowManager.Instance.IsWindowPopup(WindowName.EQUIP_UPGRADE_CONFIRM_DIALOG));
        }

        [Fact]
        public void RefineEatsTheOtherSwordForOneRefineLevelAndItsMoney()
        {
            var panel = OpenEquipPanel();
            int money = MeManager.MainPlayer.GetItemAmount(1);
            On(panel.myTabPanel.GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType.Refine).transform);
            On(panel.myRefinePanel.myRefineSubmitItemSlot.GetComponentInChildren<EquipPanelRefinePanelMaterialItem>());
            panel.myRefinePanel.myRefineBtn.onClick.Invoke();
            Pump(() => MeManager.MainPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().GetRefineTimes() == 1);
            Assert.Equal(1, ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().GetRefineTimes());
            Assert.Equal(1, MeManager.MainPlayer.GetItemAmount(1001));
            Assert.Equal(1, ServerPlayer.GetItemAmount(1001));
            // equip_refine.csv: the first refine costs 200
            Assert.Equal(money - 200, MeManager.MainPlayer.GetItemAmount(1));
            Assert.True(WindowManager.Instance.IsWindowPopup(WindowName.EQUIP_REFINE_CONFIRM_DIALOG));
        }

        [Fact]
        public void WearRefusesAPieceOfAnotherPosition()
        {
            var bell = MeManager.MainPlayer.FindItemsById(1002)[0];
            var ec = Request(PacketId_Player.WearEquip, new PlayerWearEquipRequest { EquipPos = EquipPos.Weapon, Index = bell });
            Assert.Equal(ErrCode.PLAYER_EQUIPT_TYPE_POS_ERROR, ec);
            Assert.Empty(ServerPlayer.Equips);
        }

        [Fact]
        public void LevelUpRefusesTooLittleExpOtherItemsAndTheLevelLimit()
        {
            var stones = MeManager.MainPlayer.FindItemsById(1101)[0];
            var sword = Sword();
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int>() }));
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [stones] = 11 } }));
            Assert.Equal(ErrCode.PLAYER_ITEM_ID_WRONG, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [Sword(1)] = 1 } }));
            // equip_upgrade.csv: upgrade level 1 stops at level 3
            ServerPlayer.GetItem(sword).GetParam<ItemParamEquip>().Level = 3;
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [stones] = 1 } }));
            Assert.Equal(10, ServerPlayer.GetItem(stones).Count);
        }

        [Fact]
        public void RefineTakesOnlyOtherCopiesUpToTheRanksLimit()
        {
            var bell = MeManager.MainPlayer.FindItemsById(1002)[0];
            var refine = new PlayerEquipRefineRequest { EquipIndex = Sword(), MaterialsIndex = new List<int> { bell } };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR, Request(PacketId_Player.EquipRefine, refine));
            refine.MaterialsIndex = new List<int> { Sword() };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR, Request(PacketId_Player.EquipRefine, refine));
            // rank 3 allows three refines (Formula.PlayerEquipMaxRefineTimesList)
            ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().RefineLevel[0] = 4;
            refine.MaterialsIndex = new List<int> { Sword(1) };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT, Request(PacketId_Player.EquipRefine, refine));
            Assert.Equal(1, ServerPlayer.GetItem(Sword(1)).Count);
        }

        [Fact]
        public void UpgradeWantsTheLevelLimitTheRealmAndTheMaterials()
        {
            var sword = new IntData { Val = Sword() };
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            var param = ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>();
            param.Level = 3;
            Assert.Equal(ErrCode.PLAYER_JINGJIE_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            ServerPlayer.Jingjie = Jingjie.Lianqi2;
            param.UpgradeLevel = 2;
            param.Level = 20;
            // the third upgrade level wants five upgrade stones, a new player has four
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            Assert.Equal(2, param.UpgradeLevel);
        }
    }
}
