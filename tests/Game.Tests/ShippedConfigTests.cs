/*
 * Runs the client's config startup in-process twice: once with '.' and once with ',' as the
 * decimal separator, against the repository's Resources tables. The culture goes on the current
 * thread and becomes the default for new threads. It then registers resources, logging and
 * settings, and parses the Launch and Game phases through the ConfigManager coroutine. After
 * initialising the managers, it asserts that nothing reached the redirected error stream and
 * spot-checks values from the tables. The finally block puts back the culture, the error stream,
 * the swapped manager instances and the resource callbacks, and destroys the ConfigManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common;
using Config;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Every table of Resources/Config parsed in both phases, then the managers initialised, with no
    // error logged.
    public class ShippedConfigTests
    {
        // also on a machine whose decimal separator is a comma: the tables' decimals keep their value
        [Theory]
        [InlineData(".")]
        [InlineData(",")]
        public void ShippedTablesParseAndTheManagersInitWithoutAnError(string decimalSeparator)
        {
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
            // The group separator is set to the other symbol, so the two never coincide.
            culture.NumberFormat.NumberGroupSeparator = decimalSeparator == "," ? "." : ",";
            var threadCulture = CultureInfo.CurrentCulture;
            var defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
            // the parse workers are threads of their own
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = culture;
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            // what ConsoleInitProc sets up (the serializer only once per process)
            TestSerializer.Ensure();
            JsonUtils.Init();
            // These callbacks are saved before ClientResouceRegister replaces them, and are put
            // back at the end through ResourceUtils.Register.
            var loadText = ResourceUtils.OnLoadText;
            var loadLines = ResourceUtils.OnLoadLines;
            var fileStream = ResourceUtils.OnGetFileStream;
            ClientResouceRegister.Register();
            LogUtilsRegister.Register();
            SettingManagerRegister.Register();
            // managers whose Init adds to what an earlier Init left run on fresh instances
            var componentTypes = ComponentTypeManager.Instance;
            var myComponentTypes = MyComponentTypeManager.Instance;
            var itemGet = ItemGetManager.Instance;
            ComponentTypeManager.Instance = new ComponentTypeManager();
            MyComponentTypeManager.Instance = new MyComponentTypeManager();
            ItemGetManager.Instance = new ItemGetManager();

            // Debug's errors go to the console's error stream
            var stderr = Console.Error;
            // Console errors are captured here so the assert after the managers' Init can require
            // none.
            var errors = new StringWriter();
            Console.SetError(errors);
            var go = new GameObject("ConfigManager");
            try
            {
                // as ConfigInitializer does
                var manager = go.AddComponent<ConfigManager>();
                ConfigInject.Inject();
                manager.Initialize();
                Config.ParserTypes.Register();
                Common.ParserTypes.Register();
                // The Launch phase stops at BeforeParsingGame, and the client config is readable
                // already.
                Run(manager, ParsePhase.Launch, ConfigManagerStatus.BeforeParsingGame);
                Assert.Equal("local", manager.GetParser<ClientConfigDataParser>().Get().Channel);
                Run(manager, ParsePhase.Game, ConfigManagerStatus.Parsed);

                // as ConfigInitializer.InitManagers does
                TimeManager.Instance.Init();
                LanguageManager.Instance.Init();
                VersionManager.Instance.Init();
                ItemManager.Instance.Init();
                ComponentTypeManager.Instance.Init();
                MyComponentTypeManager.Instance.Init();
                LineNavigationManager.Instance.Init();
                ItemGetManager.Instance.Init();
                DataRangersSdk.Instance.Init();
                Assert.Empty(errors.ToString());

                var sword = (EquipInfo)manager.GetParser<ItemInfoParser>().Get(1001).PartInfo;
                Assert.Equal(EquipPos.Weapon, sword.TypeInfo.EquipPos);
                // Item 1001 is a weapon, and its main property at level 2 has the value 20.
                Assert.Equal(20, manager.GetParser<LevelPropParser>().GetProp(sword.MainPropId, 2, sword.MainPropType));
                var stage = manager.GetParser<StageInfoParser>().Get(10002);
                Assert.Equal(2, stage.Monsters.Count);
                Assert.Equal(new Pos2d(1, 1), stage.FactionInfoList.Single().EntryPosList.Single());
                Assert.Equal(Jingjie.Lianqi1, manager.GetParser<PlayerJingjieInfoParser>().CalcJingjieByLevel(15));
                Assert.Equal(38, manager.GetParser<MapWorldEntityInfoParser>().GetMaxPosUnlockProgress(0));
                Assert.Equal("道具不足", LanguageManager.Instance.GetErrText(ErrCode.PLAYER_ITEM_NOT_ENOUGH));
                Assert.Equal(1, VersionManager.Instance.FirstMainVersion);
                Assert.Equal(28800000, TimeManager.ServerLocalTimeOffset);
                Assert.NotNull(LineNavigationManager.Instance.GetMesh(1));
                Assert.Contains((ItemGetType.ItemMerge, (object)null), ItemGetManager.Instance.Get(1102));
                Assert.Equal(typeof(MyWorldStage), MyComponentTypeManager.Instance.GetMyComponentType(typeof(WorldStageComponent)));
                // These decimals come from the tables. With ',' as the separator they fail if the
                // parse followed the thread culture.
                Assert.Equal(0.5f, manager.GetParser<RewardRuleInfoParser>().Get(10003).Percent);
                Assert.Equal(1.1f, manager.GetParser<LevelNumberParser>().GetNumber(1, 1));
            }
            finally
            {
                CultureInfo.CurrentCulture = threadCulture;
                CultureInfo.DefaultThreadCurrentCulture = defaultCulture;
                Console.SetError(stderr);
                // ConfigManager.OnDestroy shuts the parse worker threads down
                UnityEngine.Object.DestroyImmediate(go);
                ComponentTypeManager.Instance = componentTypes;
                MyComponentTypeManager.Instance = myComponentTypes;
                ItemGetManager.Instance = itemGet;
                ResourceUtils.Register(loadText, loadLines, fileStream);
            }
        }

        static void Run(ConfigManager manager, ParsePhase phase, ConfigManagerStatus done)
        {
            // Starts the parse as a coroutine, then steps the engine each round with a 1 ms sleep
            // until Status reaches done. It fails after 20 seconds.
            manager.StartCoroutine(manager.Parse(phase));
            for (var end = DateTime.Now.AddSeconds(20); manager.Status != done; System.Threading.Thread.Sleep(1))
            {
                Assert.True(DateTime.Now < end, "parse did not finish");
                EngineLoop.Step();
            }
        }
    }
}
