/*
 * Drives fast login against an in-process game server, which is built with port 0 and then reached
 * through myServer.Port. The constructor points the channel's current server at it, starts the
 * network and adds a LoginProc. Each login runs until its callback fires by pumping the network
 * and the engine loop. Dispose tears everything down in reverse order: the login object, logout,
 * the network, then the server. The test checks three things: the same account keeps its player
 * id, a second account gets another id, and a changed cookie is refused on reconnect.
 */
using System;
using System.IO;
using System.Threading;
using Common;
using Config;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Fast login (LoginProc, ConnectManager) against the stand-in game server, started here on a free port.
    public class LoginTests : IDisposable
    {
        readonly GameServer.Server myServer = new GameServer.Server(0);
        readonly GameObject myLoginProc = new GameObject("LoginProc");
        int? myResult;

        public LoginTests()
        {
            // Forces the serializer setup before any message is sent.
            TestSerializer.Ensure();
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            myServer.Start();
            ChannelManager.Instance.myCurrentServer = new ServerConfig { name = "test", ip = "127.0.0.1", port = myServer.Port };
            MyNetwork.Instance.Start();
            myLoginProc.AddComponent<LoginProc>();
        }

        public void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(myLoginProc);
            MeManager.Instance.Logout();
            MyNetwork.Instance.OnDestroy();
            myServer.Dispose();
        }

        static void Pump(Func<bool> done)
        {
            // Each round delivers received network messages with LateUpdate, steps the engine once
            // and sleeps 5 ms, until done is true. The test fails after 10 seconds.
            for (var end = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(5))
            {
                Assert.True(DateTime.Now < end, "timed out");
                MyNetwork.Instance.LateUpdate();
                EngineLoop.Step();
            }
        }

        int Login(string account)
        {
            // Cleared first, so the wait does not end at once on the previous login's code.
            myResult = null;
            var start = Time.time;
            // Time.time is read around the call because a successful login (code 0) must take at
            // least myMinLoginTime. A failed one is exempt.
            LoginProc.Instance.LoginFast(account, ec => myResult = ec);
            Pump(() => myResult != null);
            // (Time.time is a float: a frame's rounding is allowed)
            Assert.True(myResult != 0 || Time.time - start >= LoginProc.Instance.myMinLoginTime - 0.001f);
            return myResult.Value;
        }

        [Fact]
        public void AnAccountGetsItsPlayerEachLoginAndAWrongCookieIsRefused()
        {
            Assert.Equal(ErrCode.EC_Success, Login("alice"));
            // A new player: level 1, an empty name, and exactly the amount of each item in the
            // new-player reward.
            var first = MeManager.MainPlayer;
            Assert.Equal(MeManager.Instance.PlayerId, first.Id);
            Assert.Equal(1, first.Level);
            Assert.Equal("", first.Name);
            foreach (var p in ConfigManager.Instance.GetParser<RewardConfigInfoParser>().Get(GameServer.Accounts.NEW_PLAYER_REWARD).Reward)
            {
                Assert.Equal(p.Value, first.GetItemAmount(p.Key));
            }
            // a piece of equipment is one item each, with its params
            Assert.NotNull(first.GetItemById(1001).GetParam<ItemParamEquip>());

            Assert.Equal(ErrCode.EC_Success, Login("alice"));
            // A second login of the same account builds a new Player object with the same Id.
            Assert.NotSame(first, MeManager.MainPlayer);
            Assert.Equal(first.Id, MeManager.MainPlayer.Id);
            Assert.Equal(ErrCode.EC_Success, Login("bob"));
            Assert.NotEqual(first.Id, MeManager.MainPlayer.Id);

            int? result = null;
            // Changing the stored cookie makes the reconnect present one the server did not issue,
            // and the answer is PLAYER_COOKIE_ERROR.
            MeManager.Instance.PlayerCookie++;
            ConnectManager.Instance.DoReconnect(ec => result = ec);
            Pump(() => result != null);
            Assert.Equal(ErrCode.PLAYER_COOKIE_ERROR, result);
        }
    }
}
