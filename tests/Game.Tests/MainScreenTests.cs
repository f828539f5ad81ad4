using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The main screen (jobs 7, 8): the HUD of Resources/Scenes/Main and the realm upgrade from its
    // Character tab against the in-process server. A new player is level 1 at Duanti (limit 1) with
    // the exp of level 20, one pill 1301 and 5000 spirit stones (reward_config.csv row 1); Lianqi1
    // wants a pill and 1000 stones, Lianqi2 three pills (player_jingjie.csv).
    public class MainScreenTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("MainScreenTestsRoot");
        readonly Transform myMainUI;
        // the console data outlives a player: the other tests' players keep what they had seen
        readonly int mySeenExp;

        public MainScreenTests()
        {
            myRoot.AddComponent<ResourceManager>();
            mySeenExp = ConsoleDataManager.Instance.Get<int>(ConsoleDataManager.ConsoleDataKey.PLAYER_EXP);
            // the exp that this player's UI has seen (PlayerTestBase sets the level)
            ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.PLAYER_EXP, MeManager.MainPlayer.GetItemAmount(50));
            myMainUI = LoadScene().transform.Find("Canvas/MainUI");
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
            ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.PLAYER_EXP, mySeenExp);
            base.Dispose();
            EngineLoop.Reset();
        }

        string Text(string path) => myScene.transform.Find(path).GetComponent<Text>().text;

        void Click(string path) => myMainUI.Find(path).GetComponent<Button>().onClick.Invoke();

        [Fact]
        public void TheHudFollowsTheMainPlayer()
        {
            var player = MeManager.MainPlayer;
            Assert.Equal("Lv.1", Text("Canvas/MainUI/PlayerInfo/Level"));
            player.Name = "Hero";
            // the realm's limit lifted: the exp of level 20 counts, then 1000 of it goes
            player.Jingjie = Jingjie.Lianqi1;
            player.RemoveItemByIndex(player.GetItemById(50).ItemIndex, 1000, new AwardSourceData());
            var slider = myMainUI.Find("PlayerInfo/Exp").GetComponent<Slider>();
            Pump(() => slider.value == 18000);
            Assert.Equal("Hero", Text("Canvas/MainUI/PlayerInfo/Name"));
            Assert.Equal("Lv.19", Text("Canvas/MainUI/PlayerInfo/Level"));
            Assert.Equal(LanguageManager.Instance.GetEnumName(Jingjie.Lianqi1), Text("Canvas/MainUI/PlayerInfo/Jingjie"));
            // the bar runs from level 19's exp to level 20's (level_exp.csv)
            Assert.Equal((17100f, 19000f), (slider.minValue, slider.maxValue));
        }

        [Fact]
        public void EachWindowButtonOfTheMainScreenOpensItsWindow()
        {
            // a window whose view is not there yet (PicturePanel) only logs the missing asset
            foreach (var button in myMainUI.GetComponentsInChildren<PopupWindowBtn>())
            {
                button.myButton.onClick.Invoke();
                var shipped = Resources.Load<GameObject>("Bundles/Prefabs/UI/" + button.myWindowName) != null;
                Assert.Equal(shipped, WindowManager.Instance.IsWindowPopup(button.myWindowName));
                WindowManager.Instance.CloseAll();
            }
            Click("PlayerInfo/BagBtn");
            Assert.True(WindowManager.Instance.IsWindowPopup(WindowName.PLAYER_BAG_PANEL));
        }

        [Fact]
        public void TheCharacterTabsUpgradeRaisesTheRealmOnBothSidesForItsMaterials()
        {
            myMainUI.Find("Tabs/Character").GetComponent<Toggle>().isOn = true;
            Click("Panels/CharacterPanel/Home/Props/UpgradeBtn");
            Click("Panels/CharacterPanel/Upgrade/UpgradeBtn");
            Pump(() => WindowManager.Instance.IsWindowPopup(WindowName.UPGRADE_CONFIRM_DIALOG));
            foreach (var player in new[] { MeManager.MainPlayer, ServerPlayer })
            {
                Assert.Equal(Jingjie.Lianqi1, player.Jingjie);
                Assert.Equal((0, 4000), (player.GetItemAmount(1301), player.GetItemAmount(1)));
            }
            var name = LanguageManager.Instance.GetEnumName(Jingjie.Lianqi1);
            Assert.Equal(name, Text("Canvas/MainUI/PlayerInfo/Jingjie"));
            Assert.Equal(name, myScene.GetComponentInChildren<UpgradeConfirmDialog>().myToJingjieText.text);
            Assert.Equal("Lv.20", Text("Canvas/MainUI/PlayerInfo/Level"));
            // the level rose with the realm: the level-up dialog shows it once
            Assert.Equal("20", myScene.GetComponentInChildren<LevelUpConfirmDialog>().myToLevelText.text);
            Assert.False(LevelUpConfirmDialog.TryPopup());
            // the dialogs' CloseWindowBtn closes the last window; the back button shows the sheet again
            myScene.GetComponentInChildren<UpgradeConfirmDialog>().GetComponentInChildren<CloseWindowBtn>().myButton.onClick.Invoke();
            Assert.False(WindowManager.Instance.IsWindowPopup(WindowName.UPGRADE_CONFIRM_DIALOG));
            Click("Panels/CharacterPanel/BackBtn/Back");
            Assert.Equal(name, Text("Canvas/MainUI/Panels/CharacterPanel/Home/Props/Jingjie"));
        }

        [Fact]
        public void AnUpgradeWithTooFewMaterialsShowsTheErrorTextAndSendsNothing()
        {
            Assert.Equal(ErrCode.EC_Success, Run(OperPlayerUpgrade.DoOperation));
            myMainUI.Find("Tabs/Character").GetComponent<Toggle>().isOn = true;
            Click("Panels/CharacterPanel/Home/Props/UpgradeBtn");
            // level 20 is Lianqi1's limit, but Lianqi2 wants three pills
            Click("Panels/CharacterPanel/Upgrade/UpgradeBtn");
            EngineLoop.Step();
            Assert.Equal(LanguageManager.Instance.GetText("CharacterUpgradePanel.MatNotEnough"), Text("Canvas/SystemMsg/Content/Text"));
            Assert.True(myScene.transform.Find("Canvas/SystemMsg/Content").gameObject.activeSelf);
            Assert.Equal((Jingjie.Lianqi1, 4000), (ServerPlayer.Jingjie, ServerPlayer.GetItemAmount(1)));
        }
    }
}
