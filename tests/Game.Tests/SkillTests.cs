using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Skills (jobs 10, 12, 14): equip and take off, level up, rank up and the merge of pages, through
    // their panels against the in-process server; a new player has skills 3001, 3002, 3004, 500
    // insight, 20 pages of 3002 and 30 of 3003 (reward_config.csv row 1).
    public class SkillTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("Root");

        public SkillTests()
        {
            // the root's sprite loader, and the main screen, as the host builds it after the login
            myRoot.AddComponent<ResourceManager>();
            LoadScene();
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        /// <summary>The active object at the end of that path (as the host finds it), once there.</summary>
        static GameObject Find(string path)
        {
            Pump(() => Host.GameHost.Find(path) != null);
            return Host.GameHost.Find(path);
        }

        static void Toggle(string path) => Find(path).GetComponent<Toggle>().isOn = true;

        static void Click(string path) => Find(path).GetComponent<Button>().onClick.Invoke();

        static string TextOf(string path) => Find(path).GetComponent<Text>().text;

        [Fact]
        public void ASkillIsEquippedInAnEmptySlotAndTakenOff()
        {
            var index = MeManager.MainPlayer.GetItemById(3001).ItemIndex;
            Toggle("Tabs/Character");
            Toggle("Home/Tabs/MainSkillTab");
            // an empty slot opens the list of the kind's skills
            Toggle("MainSkill/Main0");
            Toggle("ChangeSkill/List/Slot/Item(Clone)");
            Assert.Equal("太乙剑诀", TextOf("ChangeSkill/Detail/Name"));
            Click("ChangeSkill/Detail/ConfirmBtn");
            Pump(() => MeManager.MainPlayer.GetSkill(ItemType.MainSkill, 0) == index);
            Assert.Equal(index, ServerPlayer.GetSkill(ItemType.MainSkill, 0));
            Assert.Equal("太乙剑诀", TextOf("Home/SkillDetail/Name"));

            // the slot's skill: replace, and the list offers to take it off
            Click("Home/SkillDetail/ReplaceBtn");
            Click("ChangeSkill/Detail/TakeOffBtn");
            Pump(() => MeManager.MainPlayer.GetSkill(ItemType.MainSkill, 0) == 0);
            Assert.Equal(0, ServerPlayer.GetSkill(ItemType.MainSkill, 0));
            Assert.Equal("空", TextOf("MainSkill/Main0/Icon/None"));
        }

        [Fact]
        public void AnEquippedSkillIsLevelledUpThenRankedUp()
        {
            var index = MeManager.MainPlayer.GetItemById(3002).ItemIndex;
            Run(done => OperPlayerEquipSkill.DoOperation(ItemType.ActiveSkill, 0, index, () => done(0)));
            Toggle("Tabs/Character");
            Toggle("Home/Tabs/ActiveSkillTab");
            Click("Home/SkillDetail/LevelUpBtn");
            Assert.Equal("40", TextOf("SkillUpgrade/LevelUp/CanLevelUp/Cost"));
            Click("SkillUpgrade/LevelUp/CanLevelUp/LevelUpBtn");
            Pump(() => TextOf("SkillUpgrade/LevelUp/Level/Value") == "2");
            foreach (var player in new[] { MeManager.MainPlayer, ServerPlayer })
            {
                Assert.Equal(2, player.GetPlayerSkillData(3002).Level);
                Assert.Equal(460, player.GetItemAmount(Const.GanwuId));
            }

            Toggle("SkillUpgrade/Tabs/RankUpTab");
            Assert.Equal("20/20", TextOf("SkillUpgrade/RankUp/Piece/Count"));
            Click("SkillUpgrade/RankUp/RankUpBtn");
            Pump(() => MeManager.MainPlayer.GetPlayerSkillData(3002).Rank == 3);
            Assert.Equal(3, ServerPlayer.GetPlayerSkillData(3002).Rank);
            Assert.Equal(0, ServerPlayer.GetItemAmount(5002));
            Assert.Equal("蓝阶", TextOf("SkillRankUpConfirmDialog/Rank"));
            Assert.Equal("灵品", TextOf("SkillUpgrade/RankUp/Rank"));
        }

        [Fact]
        public void ThePagesOfTheBagAreMergedIntoTheSkillAndItsAwardShown()
        {
            // ConfigInitializer's managers: where the bag's item info finds an item's sources
            if (ItemGetManager.Instance.Get(5003) == null)
            {
                ItemGetManager.Instance.Init();
            }
            Click("PlayerInfo/BagBtn");
            Toggle("PlayerBagPanel/Tabs/Skill");
            ItemIconSkillPiece pages = null;
            Pump(() => (pages = Find("PlayerBagPanel/Items").GetComponentsInChildren<ItemIconSkillPiece>().FirstOrDefault(icon => icon.myInfo.ClassId == 5003)) != null);
            pages.GetComponentInParent<Toggle>().isOn = true;
            Click("PlayerBagPanel/SkillMergeBtn");
            Assert.Equal("30/30", TextOf("SkillMergeConfirmDialog/Piece/Count"));
            Click("SkillMergeConfirmDialog/MergeBtn");
            // (the skill is pushed before the reply that takes the pages)
            Pump(() => MeManager.MainPlayer.HasItem(3003) && MeManager.MainPlayer.GetItemAmount(5003) == 0);

            foreach (var player in new[] { MeManager.MainPlayer, ServerPlayer })
            {
                Assert.Equal(0, player.GetItemAmount(5003));
                Assert.Equal(3, player.GetPlayerSkillData(3003).Rank);
            }
            Assert.Equal(3003, Find("AwardPanel/Slot").GetComponentInChildren<ItemIcon>().myInfo.ClassId);
            Assert.Null(Host.GameHost.Find("SkillMergeConfirmDialog"));
        }
    }
}
