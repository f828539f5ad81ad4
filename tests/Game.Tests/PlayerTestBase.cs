using System;
using System.IO;
using System.Threading;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A job's test base: the stand-in game server in this process on a free port, and the client
    // logged in (LoginProc.LoginFast) with a new account of its own.
    public abstract class PlayerTestBase : IDisposable
    {
        protected readonly GameServer.Server myServer = new GameServer.Server(0);
        readonly GameObject myLoginProc = new GameObject("LoginProc");
        // the root's sound objects (Resources/Scenes/root), which the scenes' music and the windows' sounds go through
        readonly GameObject mySound = new GameObject("Sound");
        protected GameObject myScene;

        protected PlayerTestBase()
        {
            TestSerializer.Ensure();
            Resources.RootPath = Path.Combine(RepoRoot, "Resources");
            // what ConsoleInitProc sets up for the windows' texts
            ClientResouceRegister.Register();
            SettingManagerRegister.Register();
            LanguageManager.Instance.Init();
            myServer.Start();
            ChannelManager.Instance.myCurrentServer = new ServerConfig { name = "test", ip = "127.0.0.1", port = myServer.Port };
            MyNetwork.Instance.Start();
            myLoginProc.AddComponent<LoginProc>();
            myLoginProc.AddComponent<BgmManager>();
            var sound = mySound.AddComponent<SoundManager>();
            sound.myAudioSource = mySound.GetComponent<AudioSource>();
            sound.myAudioSourceClick = mySound.AddComponent<AudioSource>();
            int? result = null;
            LoginProc.Instance.LoginFast(GetType().Name + Guid.NewGuid().ToString("N"), ec => result = ec);
            Pump(() => result != null);
            Assert.Equal(ErrCode.EC_Success, result);
            // the console data outlives a player: the level that the UI has seen is this player's, as
            // on a fresh start, not one that another test's player reached (LevelUpConfirmDialog.TryPopup)
            LevelUpConfirmDialog.ResetLevel();
        }

        /// <summary>The folder of Game.sln, above the tests' build.</summary>
        public static string RepoRoot
        {
            get
            {
                var root = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
                return root;
            }
        }

        /// <summary>Builds a scene from its view, as the host does (Resources/Scenes/name), and runs a frame.</summary>
        protected GameObject LoadScene(string name = "Main")
        {
            myScene = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/" + name));
            EngineLoop.Step();
            return myScene;
        }

        public virtual void Dispose()
        {
            if (myScene != null) UnityEngine.Object.DestroyImmediate(myScene);
            UnityEngine.Object.DestroyImmediate(myLoginProc);
            UnityEngine.Object.DestroyImmediate(mySound);
            MeManager.Instance.Logout();
            MyNetwork.Instance.OnDestroy();
            myServer.Dispose();
        }

        /// <summary>The player that the server keeps for the client's player.</summary>
        protected Player ServerPlayer => myServer.Accounts.Get(MeManager.Instance.PlayerId).Player;

        /// <summary>Runs the client's network and frames until done holds (10 s at most).</summary>
        protected static void Pump(Func<bool> done)
        {
            for (var end = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(5))
            {
                Assert.True(DateTime.Now < end, "timed out");
                MyNetwork.Instance.LateUpdate();
                EngineLoop.Step();
            }
        }

        /// <summary>Runs an operation that reports an error code, until it does; returns the code.</summary>
        protected static int Run(Action<Action<int>> operation)
        {
            int? result = null;
            operation(ec => result = ec);
            Pump(() => result != null);
            return result.Value;
        }
    }
}
