using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The whole start, as a player runs it: the host program (its own process, so the engine and
    // the serializer start fresh as in Unity) against the stand-in server: root objects, config in
    // two phases, the login click, the splash and Main scenes, the first-login window.
    public class StartTests
    {
        [Fact]
        public void HostReachesTheMainScreenWithTheFirstLoginWindow()
        {
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            using (var server = new GameServer.Server(0))
            {
                server.Start();
                var start = new ProcessStartInfo("dotnet", $"Host.dll --port {server.Port}")
                {
                    WorkingDirectory = AppContext.BaseDirectory,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // the player's prefs live under the home folder: a fresh one for this run
                var home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"))).FullName;
                start.Environment["HOME"] = home;
                using (var host = Process.Start(start))
                {
                    var error = host.StandardError.ReadToEndAsync();
                    host.StandardInput.Write("wait LoginScene/Canvas/LoginPanel/LoginContent/LoginBtn\ntype Account start-test\n"
                        + "click LoginBtn\nwait Windows/Top/PlayerInitialPanel\ndump\nquit\n");
                    host.StandardInput.Flush();
                    var output = host.StandardOutput.ReadToEndAsync();
                    if (!host.WaitForExit(60000))
                    {
                        host.Kill(true);
                        Assert.Fail("the host did not reach the first-login window");
                    }
                    var dump = output.Result.Substring(Math.Max(0, output.Result.LastIndexOf("Root\n", StringComparison.Ordinal)));
                    Assert.Contains("Game阶段配置表解析完成", output.Result);
                    Assert.Contains("\nMainScene\n", dump);
                    Assert.Contains("Level \"Lv.1\"", dump);
                    Assert.Contains("PlayerInitialPanel", dump);
                    Assert.DoesNotContain("Exception", error.Result);
                }
                Directory.Delete(home, true);
            }
        }
    }
}
