/*
 * Scans the repository's C# sources for GetParser calls and checks that every parser type asked
 * for is registered once the Config and Common ParserTypes registrations have run.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Config;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CommonWireTests
    {
        [Fact]
        public void ParserTypesRegisterEveryParserTheCodeAsksFor()
        {
            var go = new GameObject("ConfigManager");
            try
            {
                var manager = go.AddComponent<ConfigManager>();
                ConfigInject.Inject();
                manager.Initialize();
                Config.ParserTypes.Register();
                Common.ParserTypes.Register();

                // Only files under a src folder inside a directory named 00, then a digit from 1
                // to 4 and a word, are read. Namespace prefixes are stripped, and the generic
                // placeholder T is dropped.
                var asked = Directory.GetFiles(PlayerTestBase.RepoRoot, "*.cs", SearchOption.AllDirectories)
                    .Where(f => Regex.IsMatch(f, @"[\\/]00[1-4]_\w+[\\/]src[\\/]"))
                    .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"GetParser<(?:\w+\.)*(\w+)>").Select(m => m.Groups[1].Value))
                    .Where(n => n != "T").Distinct().ToList();
                Assert.Contains("ItemInfoParser", asked);
                var types = typeof(ConfigManager).Assembly.GetTypes().ToLookup(t => t.Name);
                foreach (var name in asked)
                {
                    // Single throws unless exactly one type in ConfigManager's assembly has the
                    // name, so an unknown or ambiguous name fails too.
                    Assert.True(manager.GetParser(types[name].Single()) != null, name);
                }
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
    }
}
