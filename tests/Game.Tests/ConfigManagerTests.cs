/*
 * Declares a small config model for each kind of parser the config system offers, and parses them
 * all through ConfigManager from the Data folder under the test's base directory. The kinds are
 * keyed, plain and double-keyed CSV, a bivariate table, raw CSV, JSON, and a catalog that merges
 * one CSV per file. The test swaps Resources.RootPath and the console error stream, and registers
 * the parsers. It runs the Launch and Game phases as coroutines stepped by RunUntil, then checks
 * values, phase order and final progress. Everything swapped is restored in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Config;
using Config.Parser;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Parsed in the Launch phase, so it is readable before Game is parsed; Get takes the Id key.
    /// </summary>
    [Config("Config/t_item.csv", typeof(KeyCsvParser<,>), ParsePhase.Launch)]
    public class TItem : IConfig { [CsvKey] public int Id; public string Name; public List<int> Tags; }
    public class TItemParser : KeyCsvParser<TItem, int> { }

    /// <summary>
    /// No phase is given, and the test sees Get return null after Launch, with the rows filled only
    /// after the Game phase.
    /// </summary>
    [Config("Config/t_drop.csv", typeof(CsvParser<>))]
    public class TDrop : IConfig { public int Id; public int Weight; }
    public class TDropParser : CsvParser<TDrop> { }

    /// <summary>
    /// Keyed by Group and then Level: Get(1, 2) reads group 1 at level 2, whose Cost the test
    /// expects to be 8.
    /// </summary>
    [Config("Config/t_cost.csv", typeof(DoubleKeyCsvParser<,,>), ParsePhase.Config)]
    public class TCost : IConfig { [CsvKey] public int Group; [ExtraCsvKey] public int Level; public int Cost; }
    public class TCostParser : DoubleKeyCsvParser<TCost, int, int> { }

    public enum TElement { Fire, Water }
    /// <summary>
    /// Cells are looked up by a pair of TElement values and hold an int.
    /// </summary>
    [BivariateTableConfig("Config/t_mutex.csv", "from", ParsePhase.PostParse)]
    public class TMutexParser : BivariateTableParser<int, TElement> { }

    [RawCsvConfig("Config/t_raw.csv")]
    public class TRawParser : RawCsvParser
    {
        /// <summary>
        /// ProcessCsv stores the rows it is given here and returns them as the parse result.
        /// </summary>
        public string[][] Rows;
        protected override object ProcessCsv(string[] columnNames, string[][] config) => Rows = config;
    }

    [Config("Config/t_settings.json", typeof(JsonParser<>), ParsePhase.PlayerInitialize)]
    public class TSettings : IConfig { public string Title; public float Scale; }
    public class TSettingsParser : JsonParser<TSettings> { }

    /// <summary>
    /// A folder path; the catalog below runs this parser once per listed file.
    /// </summary>
    [Config("Config/props/", typeof(CsvParser<>), ParsePhase.FILE)]
    public class TProp : IConfig { public int ClassId; public int Value; }
    public class TPropSingleParser : CsvParser<TProp> { }

    [CatalogConfig("Config/t_props.txt", ParsePhase.LANGUAGE)]
    public class TPropCatalogParser : CatalogParser<TProp[], CatalogCache<TProp[]>>
    {
        public readonly List<TProp> All = new List<TProp>();

        /// <summary>
        /// For each listed file, the single-file parser is queued on the job and the coroutine
        /// yields until the job finishes. The job's first intermediate result then becomes that
        /// file's TProp array.
        /// </summary>
        protected override IEnumerator ParseChildFile(CatalogCache<TProp[]> cache, string file, CatalogChildParseJob<TProp[]> job)
        {
            job.Add(ConfigManager.Instance.GetParser<TPropSingleParser>(), file);
            yield return job;
            job.SetResult((TProp[])job.IntermediateResults[0]);
        }

        /// <summary>
        /// Runs after every child file and appends each file's props to All in cache order, which
        /// the test expects as 70 then 80.
        /// </summary>
        protected override object PostParse(CatalogCache<TProp[]> cache)
        {
            foreach (var props in cache.Configs)
            {
                All.AddRange(props);
            }
            return null;
        }
    }

    /// <summary>
    /// Left out of the first registrations, then registered and reloaded on its own at the end.
    /// </summary>
    [Config("Config/t_bad.csv", typeof(KeyCsvParser<,>))]
    public class TBad : IConfig { [CsvKey] public int Id; public string Name; }
    public class TBadParser : KeyCsvParser<TBad, int> { }

    public class ConfigManagerTests
    {
        [Fact]
        public void ParsesEveryParserKindInTwoPhases()
        {
            var rootPath = Resources.RootPath;
            // The Data folder under the test's base directory is used, and the old root is
            // restored in finally.
            Resources.RootPath = Path.Combine(AppContext.BaseDirectory, "Data");
            // Debug's errors go to the console's error stream
            var stderr = Console.Error;
            var errors = new StringWriter();
            // Captured so the test can require silence through the good parses, and the t_bad.csv
            // error afterwards.
            Console.SetError(errors);
            var go = new GameObject("ConfigManager");
            try
            {
                var manager = go.AddComponent<ConfigManager>();
                ConfigInject.Inject();
                manager.Initialize();
                manager.RegisterType<TItemParser>();
                manager.RegisterType<TDropParser>();
                manager.RegisterType<TCostParser>();
                manager.RegisterType<TMutexParser>();
                manager.RegisterType<TRawParser>();
                manager.RegisterType<TSettingsParser>();
                manager.RegisterType<TPropSingleParser>();
                manager.RegisterType<TPropCatalogParser>();
                var phases = new List<ParsePhase>();
                var progress = new List<float>();
                // Each finished phase and every progress value is recorded, so the checks can see
                // both phases in order and progress ending at 1.
                manager.RegisterParseFinishedListener(phases.Add);
                manager.RegisterProgressListener(progress.Add);

                Assert.Equal(ConfigManagerStatus.Waiting, manager.Status);
                // Asking for Game while the status is still Waiting throws on the coroutine's
                // first step.
                Assert.Throws<Exception>(() => manager.Parse(ParsePhase.Game).MoveNext());
                // After Launch the manager waits in BeforeParsingGame, with TItem filled and TDrop
                // still empty.
                RunUntil(manager, manager.Parse(ParsePhase.Launch), () => manager.Status == ConfigManagerStatus.BeforeParsingGame);
                Assert.Equal("Sword", manager.GetParser<TItemParser>().Get(1).Name);
                Assert.Equal(new List<int> { 1, 2 }, manager.GetParser<TItemParser>().Get(1).Tags);
                Assert.Null(manager.GetParser<TDropParser>().Get());

                RunUntil(manager, manager.Parse(ParsePhase.Game), () => manager.Status == ConfigManagerStatus.Parsed);
                Assert.Equal(new[] { ParsePhase.Launch, ParsePhase.Game }, phases);
                Assert.Equal(1f, progress[progress.Count - 1]);
                // TDrop has no key, so Get() returns every row; the weights are expected in the
                // order 10, 20, 30.
                Assert.Equal(new[] { 10, 20, 30 }, Array.ConvertAll(manager.GetParser<TDropParser>().Get(), d => d.Weight));
                Assert.Equal(8, manager.GetParser<TCostParser>().Get(1, 2).Cost);
                Assert.Equal(2, manager.GetParser<TMutexParser>().Get(TElement.Water, TElement.Fire));
                Assert.Equal("y", manager.GetParser<TRawParser>().Rows[0][1]);
                Assert.Equal(2.5f, manager.GetParser<TSettingsParser>().Get().Scale);
                Assert.Equal(new[] { 70, 80 }, manager.GetParser<TPropCatalogParser>().All.ConvertAll(p => p.Value));
                Assert.Empty(errors.ToString());

                // A table with a repeated key fails alone, through Config.Log, and the phase still ends.
                manager.RegisterType<TBadParser>();
                manager.Reload<TBadParser>(ParsePhase.Game);
                // Success here means the file name appears in the captured error stream.
                Assert.Contains("t_bad.csv", errors.ToString());
            }
            finally
            {
                // Restored even when an assert fails, so later tests write to the real error
                // stream and the usual root.
                Console.SetError(stderr);
                Resources.RootPath = rootPath;
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        /// <summary>
        /// Starts the coroutine on the manager, then steps the engine loop with a 1 ms sleep per
        /// pass until done holds or 20 seconds pass. The final assert fails with "parse did not
        /// finish" on a timeout.
        /// </summary>
        private static void RunUntil(ConfigManager manager, IEnumerator routine, Func<bool> done)
        {
            manager.StartCoroutine(routine);
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!done() && DateTime.UtcNow < deadline)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done(), "parse did not finish");
        }
    }
}
