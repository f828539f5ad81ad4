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
    }
}
