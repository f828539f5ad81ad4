/*
 * Drives the bag screens through host commands and checks what they show against the player's item
 * data, the configs and the in-process server's copy of the player. Each test gets a new instance.
 * The constructor initializes ItemGetManager once per process through a static flag, loads the
 * scene and steps a few frames. Dispose destroys this instance's ResourceManager object before the
 * base cleanup. The merge and split tests pass Pump a condition on the client's item amounts, then
 * compare MainPlayer with ServerPlayer.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The bag (jobs 13, 15, 16): the main screen's bag button, PlayerBagPanel with its item info,
    // BagualuPanel's merge and equipment split, against the in-process server.
    public class BagTests : PlayerTestBase
    {
        /// <summary>
        /// Static, so it outlives each test instance and Init runs only on the first construction
        /// in the process.
        /// </summary>
        static bool ourItemGetInited;
        /// <summary>
        /// Runs the text commands that Do sends; each test instance has its own.
        /// </summary>
        readonly GameHost myHost = new GameHost();
        // the root object that loads the icons' sprites
        readonly GameObject myResources = new GameObject("ResourceManager", typeof(ResourceManager));

        public BagTests()
        {
            // ConfigInitializer's managers: where each item is got from
            if (!ourItemGetInited)
            {
                ItemGetManager.Instance.Init();
                ourItemGetInited = true;
            }
            LoadScene();
            // A few engine frames pass after the scene loads, before any test sends its first
            // command.
            Step();
        }

        public override void Dispose()
        {
            // DestroyImmediate removes the per-test ResourceManager object at once, before the
            // base cleanup runs.
            Object.DestroyImmediate(myResources);
            base.Dispose();
        }

        /// <summary>
        /// Advances the engine loop a fixed number of frames, three by default, so a click's UI
        /// changes are in place before the asserts read them.
        /// </summary>
        static void Step(int frames = 3)
        {
            for (int i = 0; i < frames; i++) EngineLoop.Step();
        }

        // a host command ("click PATH", "toggle PATH"), then a few frames
        void Do(string command)
        {
            // An empty string from Execute counts as success; any other text fails the test and
            // shows up as the actual value.
            Assert.Equal(string.Empty, myHost.Execute(command));
            Step();
        }

        /// <summary>
        /// Expects the path to resolve, since GetComponent is called on whatever GameHost.Find
        /// returns.
        /// </summary>
        static T Find<T>(string path) where T : Component => GameHost.Find(path).GetComponent<T>();

        /// <summary>
        /// Collects the ItemData behind each ItemIcon under the list, in hierarchy order;
        /// GetComponentsInChildren without includeInactive only returns active icons.
        /// </summary>
        static List<ItemData> Shown(Transform items) =>
            items.GetComponentsInChildren<ItemIcon>().Select(icon => icon.myItemData).ToList();

        static int Amount(Player player, int id) => player.GetItemAmount(id);

        [Fact]
        public void TheBagListsTheItemsByTypeAndTheInfoOpensBagualuFromAWhereToGetRow()
        {
            // The bag opens on its equipment view.
            Do("click BagBtn");
            var items = GameHost.Find("PlayerBagPanel/Items").transform;
            // Every index of the player's equipment-type items must be shown, and nothing else.
            // Both sides are sorted so the grid's order does not matter.
            var equips = MeManager.MainPlayer.FindItemsByType(Const.EquipTypes).Values.SelectMany(l => l).OrderBy(i => i);
            Assert.Equal(equips, Shown(items).Select(i => i.ItemIndex).OrderBy(i => i));

            Do("click Tabs/Pill");
            // The Pill tab must hold exactly item 1301, so the clone clicked next is that item.
            Assert.Equal(new[] { 1301 }, Shown(items).Select(i => i.Id));
            Do("click Items/Item(Clone)");
            Assert.Equal(Formula.GetItemName(1301), Find<Text>("Info/Name").text);
            // Selecting the item fills Info. Its first where-to-get row must be the merge source,
            // under the enum's localized name.
            Assert.Equal(LanguageManager.Instance.GetEnumName(ItemGetType.ItemMerge), Find<Text>("Info/Gets/Get(Clone)/Type").text);

            // Clicking that row opens BagualuPanel's merge view with 1301 already chosen.
            Do("click Info/Gets/Get(Clone)");
            var merge = Find<MergePanel>("BagualuPanel/Merge");
            Assert.Equal(1301, merge.ItemId);
            // the pill's recipe waits for level 5 (function_limit.csv)
            Assert.True(GameHost.Find("Merge/Detail/Limit") != null);
            // While the limit row shows, the merge button is absent, so a player below the level
            // cannot start the merge.
            Assert.Null(GameHost.Find("Merge/Detail/MergeGo"));
        }

        [Fact]
        public void AMergeTakesTheMaterialsAndGivesTheProductOnBothSidesAndShowsItsAward()
        {
            // Baselines taken before the merge. The asserts expect 1102 to go to one, 1101 to fall
            // by five and item 1 to fall by 100.
            int stones = Amount(MeManager.MainPlayer, 1101), money = Amount(MeManager.MainPlayer, 1);
            // 1102 is passed to Popup as the item the panel opens on.
            WindowManager.Instance.Popup(WindowName.BAGUALU_PANEL, 1102);
            Step();
            Do("click MergeBtn");
            // The wait needs both the product and the spent material on the client, so the
            // server's reply has been applied before anything is compared.
            Pump(() => Amount(MeManager.MainPlayer, 1102) == 1 && Amount(MeManager.MainPlayer, 1101) == stones - 5);
            // The same three amounts must hold on the client and on ServerPlayer.
            foreach (var player in new[] { MeManager.MainPlayer, ServerPlayer })
            {
                Assert.Equal(1, Amount(player, 1102));
                Assert.Equal(stones - 5, Amount(player, 1101));
                Assert.Equal(money - 100, Amount(player, 1));
            }
            // One more Step lets the award window open before its title is read.
            Step();
            Assert.Equal(LanguageManager.Instance.GetText("MergePanel.AwardTitle"), Find<AwardPanel>("AwardPanel").myTitle.text);
        }

        [Fact]
        public void ASplitOfTheChosenEquipmentGivesItsSplitItemsOnBothSidesAndShowsItsAward()
        {
            // what ItemSplitInfoParser gives back for the spare equipment of rank 3
            var rank3 = MeManager.MainPlayer.FindItemDatasByType(Const.EquipTypes).Where(i => i.Info.Rank == 3).ToList();
            var parser = Config.ConfigManager.Instance.GetParser<ItemSplitInfoParser>();
            // Expected totals come from the parser's split of each rank-3 item rather than fixed
            // numbers. For example, 10 of 1201 held plus splits giving 3 and 4 makes 17. The
            // indexer needs every split to include both 1201 and 1.
            int sand = Amount(MeManager.MainPlayer, 1201) + rank3.Sum(i => parser.SplitItem(i)[1201]);
            int money = Amount(MeManager.MainPlayer, 1) + rank3.Sum(i => parser.SplitItem(i)[1]);
            WindowManager.Instance.Popup(WindowName.BAGUALU_PANEL);
            Step();
            Do("click Tabs/SplitTab");
            // Quick/Rank3 selects the rank-3 equipment in one click; the selection count must
            // equal the list built above.
            Do("click Quick/Rank3");
            Assert.Equal(rank3.Count, Find<EquipSplitPanel>("BagualuPanel/Split").mySelectedItemList.Count);
            Do("click SplitBtn");
            // Only 1201 is waited on; removal and the item 1 total are checked once that has
            // arrived.
            Pump(() => Amount(MeManager.MainPlayer, 1201) == sand);
            foreach (var player in new[] { MeManager.MainPlayer, ServerPlayer })
            {
                // Each split item must be gone by its index on both sides.
                Assert.All(rank3, i => Assert.Null(player.GetItem(i.ItemIndex)));
                Assert.Equal(sand, Amount(player, 1201));
                Assert.Equal(money, Amount(player, 1));
            }
            Step();
            Assert.Equal(LanguageManager.Instance.GetText("EquipSplitPanel.split_success"), Find<AwardPanel>("AwardPanel").myTitle.text);
        }

        [Fact]
        public void SplittingNothingShowsTheMaterialsEmptyMessageAndSendsNothing()
        {
            var messages = new List<string>();
            // The handler goes on a static event, so finally removes it even when an assert fails;
            // otherwise it would keep collecting in later tests.
            BroadcastManager.Instance.OnSystemMsg += messages.Add;
            // The server's equipment count before the click; an unchanged count afterwards shows
            // nothing was split.
            int equips = ServerPlayer.FindItemsByType(Const.EquipTypes).Values.Sum(l => l.Count);
            try
            {
                WindowManager.Instance.Popup(WindowName.BAGUALU_PANEL);
                Step();
                Do("click Tabs/SplitTab");
                Do("click SplitBtn");
                // The captured list must hold exactly one message, the materials-empty text.
                Assert.Equal(new[] { LanguageManager.Instance.GetText("EquipSplitPanel.materials_empty") }, messages);
                Assert.Equal(equips, ServerPlayer.FindItemsByType(Const.EquipTypes).Values.Sum(l => l.Count));
            }
            finally
            {
                BroadcastManager.Instance.OnSystemMsg -= messages.Add;
            }
        }

        [Fact]
        public void ANewItemMarksItsBagTabUntilItIsSeen()
        {
            WindowManager.Instance.Popup(WindowName.PLAYER_BAG_PANEL);
            Step();
            var newObj = GameHost.Find("Tabs/Material/NewMark").GetComponent<ItemTypesNewMark>().myNewObj;
            // Baseline: the Material tab's new mark is hidden before any item arrives.
            Assert.False(newObj.activeSelf);
            // Merging one 1102 gives the client a fresh item, which must light the Material tab's
            // mark.
            OperPlayerItemMerge.DoOperation(1102, 1);
            Pump(() => Amount(MeManager.MainPlayer, 1102) == 1);
            Step();
            Assert.True(newObj.activeSelf);
            // The first index found for 1102 is the one just made, since the player had none
            // before.
            var index = MeManager.MainPlayer.FindItemsById(1102)[0];
            Assert.True(ItemNewMarkManager.Instance.IsNewItem(index));

            // what the lists call when the player has seen the item
            ItemNewMarkManager.Instance.RemoveNewItem(index);
            // After the removal, one Step lets the mark refresh, and it must be hidden again.
            Step();
            Assert.False(newObj.activeSelf);
        }
    }
}
