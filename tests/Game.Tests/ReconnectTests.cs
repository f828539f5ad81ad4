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
            // a root object, as the host keeps it across scene loads
            Object.DontDestroyOnLoad(myProc);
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

        [Fact]
        public void AKickedOutPlayersFailedLoginShowsItsError()
        {
            MsgPlayerKickout.OnMessage(null);
            Assert.True(myLoggedOut);
            myServer.Dispose();
            // the login scene again, as after a kick-out: its own panel's login fails
            Object.DestroyImmediate(myScene);
            var login = LoadScene("login").transform;
            Pump(() => login.Find("Canvas/LoginPanel/LoginContent").gameObject.activeInHierarchy);
            login.Find("Canvas/LoginPanel/LoginContent/LoginBtn").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // the block "登录中……" closed (it has no ok button), the error shown
            Pump(() => login.GetComponentsInChildren<MessageDialog>().Length == 1 && login.GetComponentInChildren<MessageDialog>().myOkBtn != null);
            Assert.Equal(LanguageManager.Instance.GetErrText(ErrCode.EC_ConnectFailed), login.GetComponentInChildren<MessageDialog>().myText.text);
        }

        [Fact]
        public void APlayerInAMapOrAGameReconnectsIntoItsScene()
        {
            var scenes = new GameObject("Scenes");
            Object.DontDestroyOnLoad(scenes);
            // each scene from its view, as the host builds it (map_100 from map_)
            var built = new System.Collections.Generic.List<string>();
            EngineLoop.SceneBuilder = name =>
            {
                built.Add(name);
                Object.Instantiate(Resources.Load<GameObject>("Scenes/" + (name.StartsWith("map_") ? "map_" : name)));
            };
            var manager = scenes.AddComponent<MySceneManager>();
            manager.mySplashScene = "splash";
            scenes.AddComponent<MySceneSwitcher>();
            try
            {
                // from the main scene, as after the login
                UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
                EngineLoop.Step();
                Assert.Equal(ErrCode.EC_Success, Run(cb => OperPlayerExplore.DoOperation(0, cb)));
                var mapClassId = MeManager.Instance.CurrentMap.Container.ClassId;
                var mapScene = string.Format(MySceneManager.MAP_SCENE, mapClassId);
                Pump(() => EngineLoop.ActiveScene == mapScene);
                built.Clear();
                myServer.Accounts.Get(MeManager.Instance.PlayerId).Connection.Close();
                Pump(() => MeManager.Instance.IsConnecting);
                Pump(() => !MeManager.Instance.IsConnecting && EngineLoop.ActiveScene == mapScene);
                Assert.Equal(new[] { "splash", mapScene }, built);

                // a game comes before the map (the game is started while the switcher is away, so that
                // its scene is reached by the reconnect)
                Object.DestroyImmediate(scenes.GetComponent<MySceneSwitcher>());
                ServerPlayer.Gm = true;
                Assert.Equal(ErrCode.EC_Success, Run(cb => MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugStartStage, new PlayerStartStageRequest() { StageId = 10001 }, (data, ec) => cb(ec))));
                var gameScene = MeManager.MainGame.Info.SceneName;
                scenes.AddComponent<MySceneSwitcher>();
                built.Clear();
                myServer.Accounts.Get(MeManager.Instance.PlayerId).Connection.Close();
                Pump(() => MeManager.Instance.IsConnecting);
                Pump(() => !MeManager.Instance.IsConnecting && EngineLoop.ActiveScene == gameScene);
                Assert.Equal(new[] { "splash", gameScene }, built);
            }
            finally
            {
                EngineLoop.SceneBuilder = null;
                Object.DestroyImmediate(scenes);
                EngineLoop.Reset();
            }
        }
    }
}
