using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 35: the red dots of the main screen. A new player can take the realm upgrade to Lianqi1
    // (a pill 1301 and 1000 stones); Lianqi2 wants three pills that it lacks.
    public class RedDotTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("RedDotTestsRoot");

        public RedDotTests()
        {
            myRoot.AddComponent<ResourceManager>();
            LoadScene();
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        GameObject Dot(string path) => myScene.transform.Find("Canvas/MainUI/" + path + "/RedDot/Dot").gameObject;

        [Fact]
        public void TheCharacterTabsDotShowsWhileTheRealmUpgradeIsPossibleAndItsMirrorFollows()
        {
            var tab = Dot("Tabs/Character");
            Pump(() => tab.activeSelf);
            myScene.transform.Find("Canvas/MainUI/Tabs/Character").GetComponent<Toggle>().isOn = true;
            var upgradeButton = Dot("Panels/CharacterPanel/Home/Props/UpgradeBtn");
            Pump(() => upgradeButton.activeSelf);

            Assert.Equal(ErrCode.EC_Success, Run(OperPlayerUpgrade.DoOperation));
            Pump(() => !tab.activeSelf);
            Assert.False(upgradeButton.activeSelf);
        }

        [Fact]
        public void TheMainTabsDotShowsWhenAnyOfItsButtonsDoes()
        {
            var multi = myScene.transform.Find("Canvas/MainUI/Tabs/Main/RedDot").GetComponent<RedDotMultiItem>();
            var gacha = myScene.transform.Find("Canvas/MainUI/Panels/MainPanel/GachaBtn").GetComponent<GachaPanelRedDotItem>();
            EngineLoop.Step();
            Assert.Equal(multi.myItems.Exists(item => item.ShowRedDot()), Dot("Tabs/Main").activeSelf);
            // ten gacha boxes' price in jade coins (item 2) lights the gacha button, then the tab
            MeManager.MainPlayer.Award(new List<AwardData> { new AwardData { Index = 9001, Id = 2, Amount = 1000 } }, new AwardSourceData());
            Pump(() => gacha.IsShow);
            EngineLoop.Step();
            Assert.True(Dot("Tabs/Main").activeSelf);
        }
    }
}
