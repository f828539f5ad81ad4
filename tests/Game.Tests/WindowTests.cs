using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;
using ErrCode = Common.ErrCode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // the test window's component (Data/Bundles/Prefabs/UI/ProbeWindow.view.json)
    public class ProbeWindowHandler : MonoBehaviour, IWindowHandler
    {
        public static readonly List<string> Calls = new List<string>();
        public void OnOpen(object data) => Calls.Add("open " + data);
        public void OnClose() => Calls.Add("close");
    }

    public class WindowTests : IDisposable
    {
        public WindowTests()
        {
            EngineLoop.Reset();
            ProbeWindowHandler.Calls.Clear();
        }

        public void Dispose() => EngineLoop.Reset();

        static WindowManager NewWindowManager()
        {
            var go = new GameObject("Windows", typeof(RectTransform));
            go.SetActive(false);
            var manager = go.AddComponent<WindowManager>();
            manager.myLayerNormal = new GameObject("Normal", typeof(RectTransform)).transform;
            manager.myLayerNormal.SetParent(go.transform, false);
            manager.myLayerTop = new GameObject("Top", typeof(RectTransform)).transform;
            manager.myLayerTop.SetParent(go.transform, false);
            manager.myMaskList = new List<WindowMask>();
            manager.myPreloadWindowList = new List<string>();
            go.SetActive(true);
            return manager;
        }

        [Fact]
        public void PopupReachesTheHandlersOpenWithItsDataAndCloseReachesTheirClose()
        {
            Resources.RootPath = Path.Combine(AppContext.BaseDirectory, "Data");
            // a window queued for this scene opens when the scene's WindowManager starts
            DefaultPopupWindowManager.Instance.Enqueue(SceneManager.GetActiveScene().name, "ProbeWindow", "queued");
            var manager = NewWindowManager();
            EngineLoop.Step();
            Assert.Equal(new[] { "open queued" }, ProbeWindowHandler.Calls);

            var window = manager.Popup("ProbeWindow", 42);
            Assert.True(window.activeSelf);
            Assert.Equal("open 42", ProbeWindowHandler.Calls.Last());
            manager.Close(window);
            Assert.Equal("close", ProbeWindowHandler.Calls.Last());
            Assert.False(window.activeSelf);
        }

        [Fact]
        public void MessageDialogShowsTheLanguageTextOfAnErrorCode()
        {
            Resources.RootPath = RepoResources();
            ClientResouceRegister.Register();
            SettingManagerRegister.Register();
            LanguageManager.Instance.Init();
            var manager = NewWindowManager();
            EngineLoop.Step();

            MessageDialog.Popup(ErrCode.PLAYER_FURNITURE_LEVEL_LIMIT);
            // a code of the network core's base class has its own text too
            MessageDialog.Popup(ErrCode.EC_ConnectFailed);
            var texts = manager.myWindowList.Select(w => w.GetComponent<MessageDialog>().myText.text).ToList();
            Assert.Equal(new[] { "家具已达等级上限", "连接服务器失败" }, texts);

            var last = manager.GetTopWindow();
            last.GetComponent<MessageDialog>().myOkBtn.onClick.Invoke();
            Assert.Single(manager.myWindowList);
        }

        static string RepoResources()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "Resources");
        }

        [Fact]
        public void DebugOperationsSendTheirRequestIds()
        {
            TestSerializer.Ensure();
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            MyNetwork.Instance.Start();
            try
            {
                int connected = -1;
                MyNetwork.Instance.Network.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, ec => connected = ec);
                using var peer = server.AcceptSocket();
                for (var end = DateTime.Now.AddSeconds(5); connected < 0; System.Threading.Thread.Sleep(5))
                {
                    Assert.True(DateTime.Now < end, "timed out");
                    MyNetwork.Instance.LateUpdate();
                }

                OperPlayerDebugApplySkill.DoOperation(1, 0, new Pos2d(2, 3));
                OperPlayerDebugChangeEquip.DoOperation(1, 401, 2, 1, new List<int> { 1 });
                OperPlayerDebugGiveItem.DoOperation(7, 1, 10);
                OperPlayerDebugMove.DoOperation(1, new Pos2d(4, 5));
                OperPlayerDebugSetEquipLevel.DoOperation(3);
                OperPlayerDebugSetLevel.DoOperation(4);
                OperPlayerDebugSetSkillLevel.DoOperation(5);
                OperPlayerDebugSetSkillRank.DoOperation(6);

                var expected = new[]
                {
                    ReqType.PLAYER_DEBUG_APPLY_SKILL, ReqType.PLAYER_DEBUG_CHANGE_EQUIP, ReqType.PLAYER_DEBUG_GIVE_ITEM,
                    ReqType.PLAYER_DEBUG_MOVE, ReqType.PLAYER_DEBUG_SET_EQUIP_LEVEL, ReqType.PLAYER_DEBUG_SET_LEVEL,
                    ReqType.PLAYER_DEBUG_SET_SKILL_LEVEL, ReqType.PLAYER_DEBUG_SET_SKILL_RANK,
                };
                var sent = new List<int>();
                var bodies = new List<object>();
                while (sent.Count < expected.Length)
                {
                    // F0F0, body length, handle, tag, session (big-endian), then the body; heartbeats are skipped
                    var head = Read(peer, 16);
                    var body = Read(peer, BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2)));
                    int tag = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(8));
                    if (tag == 13) continue;
                    sent.Add(tag);
                    bodies.Add(NetMessageRegister.Instance.Deserialize(0, new ArraySegment<byte>(body)));
                }
                Assert.Equal(expected.Select(id => NetCore.Tag(id, TAG_SOURCE.CONNECTION, TAG_SIGN.REQUEST)), sent);
                Assert.Equal(new List<int> { 7, 1, 10 }, ((IntList)bodies[2]).Val);
                Assert.Equal(new Pos2d(4, 5), ((PlayerDebugMoveRequest)bodies[3]).Pos);
            }
            finally
            {
                MyNetwork.Instance.OnDestroy();
                server.Stop();
            }
        }

        static byte[] Read(Socket socket, int n)
        {
            var buf = new byte[n];
            for (int got = 0; got < n; got += socket.Receive(buf, got, n - got, SocketFlags.None)) { }
            return buf;
        }
    }
}
