/*
 * Tests for WindowManager opening and closing windows built from view prefabs. NewWindowManager
 * builds a manager by hand, filling its two layers and empty lists while the object is inactive,
 * and only then activates it. ProbeWindowHandler records open and close calls in a static list
 * that the constructor clears, because that list outlives each test instance. The second test
 * loads the repository's Resources and language data to check the text an error code produces in a
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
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
        /// <summary>
        /// Static so the window copy the manager creates can report to the test without holding a
        /// reference to it.
        /// </summary>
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
            // Kept inactive while the fields are assigned, then activated at the end, so the
            // manager becomes active with its layers and lists already set.
            go.SetActive(false);
            var manager = go.AddComponent<WindowManager>();
            manager.myLayerNormal = new GameObject("Normal", typeof(RectTransform)).transform;
            manager.myLayerNormal.SetParent(go.transform, false);
            manager.myLayerTop = new GameObject("Top", typeof(RectTransform)).transform;
            manager.myLayerTop.SetParent(go.transform, false);
            // Both lists start empty, so there are no masks and no windows to preload.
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
            // The step starts the manager, which opens the queued window and produces "open
            // queued".
            EngineLoop.Step();
            Assert.Equal(new[] { "open queued" }, ProbeWindowHandler.Calls);

            // The data 42 reaches OnOpen and is recorded as "open 42".
            var window = manager.Popup("ProbeWindow", 42);
            Assert.True(window.activeSelf);
            Assert.Equal("open 42", ProbeWindowHandler.Calls.Last());
            manager.Close(window);
            Assert.Equal("close", ProbeWindowHandler.Calls.Last());
            // After Close the same object still exists but is inactive.
            Assert.False(window.activeSelf);
        }

        [Fact]
        public void MessageDialogShowsTheLanguageTextOfAnErrorCode()
        {
            // Points at the repository's Resources rather than the test Data folder, because the
            // language text comes from there.
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            // Registration and language Init run before the manager is built, so the texts are
            // ready when the dialogs open.
            ClientResouceRegister.Register();
            SettingManagerRegister.Register();
            LanguageManager.Instance.Init();
            var manager = NewWindowManager();
            EngineLoop.Step();

            MessageDialog.Popup(ErrCode.PLAYER_FURNITURE_LEVEL_LIMIT);
            // a code of the network core's base class has its own text too
            MessageDialog.Popup(ErrCode.EC_ConnectFailed);
            // Each popup appends a window to myWindowList, so the texts come back in the order the
            // dialogs were opened.
            var texts = manager.myWindowList.Select(w => w.GetComponent<MessageDialog>().myText.text).ToList();
            Assert.Equal(new[] { "家具已达等级上限", "连接服务器失败" }, texts);

            var last = manager.GetTopWindow();
            // Pressing OK on the top dialog closes only that one, which leaves one window in the
            // list.
            last.GetComponent<MessageDialog>().myOkBtn.onClick.Invoke();
            Assert.Single(manager.myWindowList);
        }
    }
}
