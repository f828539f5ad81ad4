using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 4: ReconnectProc after a dropped connection, against the in-process server.
    public class ReconnectTests : PlayerTestBase
    {
        readonly GameObject myProc = new GameObject("ReconnectProc");
        bool myLoggedOut;

        public ReconnectTests()
        {
            LoadScene();
            myProc.AddComponent<ReconnectProc>().myReconnectDuration = 0.1f;
            MeManager.Instance.OnLogout += OnLogout;
            EngineLoop.Step();
        }

        void OnLogout() => myLoggedOut = true;

        public override void Dispose()
        {
            MeManager.Instance.OnLogout -= OnLogout;
            Object.DestroyImmediate(myProc);
            base.Dispose();
        }

        [Fact]
        public void ADroppedConnectionReconnectsWithTheCookieAndTheNextRequestWorks()
        {
            var id = MeManager.Instance.PlayerId;
            myServer.Accounts.Get(id).Connection.Close();
            Pump(() => MeManager.Instance.IsConnecting);
            Pump(() => !MeManager.Instance.IsConnecting);
            Assert.False(myLoggedOut);
            Assert.Equal(id, MeManager.MainPlayer.Id);
            Assert.Equal(ErrCode.EC_Success, Run(cb => OperPlayerChangeName.DoOperation("Mei", cb)));
            Assert.Equal("Mei", ServerPlayer.Name);
        }

        [Fact]
        public void AReconnectThatTheServerRefusesLogsOut()
        {
            // the server restarts on the same port and no longer knows the player
            var port = myServer.Port;
            myServer.Dispose();
            using (var restarted = new GameServer.Server(port))
            {
                restarted.Start();
                Pump(() => myLoggedOut);
            }
            Assert.Null(MeManager.MainPlayer);
        }
    }
}
