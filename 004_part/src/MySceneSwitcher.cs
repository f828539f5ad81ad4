/*
 * Picks which scene to load when game, map, connection or login state changes in MeManager. The
 * order of preference is the current game's scene, then the current map's scene, then the main
 * scene. Each Enter helper returns true once it has asked MySceneManager to load something, which
 * ends the chain. Nothing happens without a main player, and game and map updates are ignored
 * while a connection is in progress, leaving that case to HandleConnectEnd. Logging out always
 * goes to the login scene.
 */
using Common;
using UnityEngine;

public class MySceneSwitcher : MonoBehaviour
{
    public static MySceneSwitcher Instance;

    private void Awake()
    {
        Instance = this;
        MeManager.Instance.OnGameUpdate.AddListener(HandleOnGameUpdate);
        MeManager.Instance.OnCurMapUpdate.AddListener(HandleCurMapUpdate);
        MeManager.Instance.OnConnectEnd.AddListener(HandleConnectEnd);
        MeManager.Instance.OnLogout += HandleOnLogout;
    }

    private void OnDestroy()
    {
        Instance = null;
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnGameUpdate.RemoveListener(HandleOnGameUpdate);
            MeManager.Instance.OnCurMapUpdate.RemoveListener(HandleCurMapUpdate);
            MeManager.Instance.OnConnectEnd.RemoveListener(HandleConnectEnd);
            MeManager.Instance.OnLogout -= HandleOnLogout;
        }
    }

    private void HandleOnGameUpdate()
    {
        if (MeManager.MainPlayer == null) return;
        if (MeManager.Instance.IsConnecting) return;

        if (EnterCurGameScene()) return;
        if (EnterCurMapScene()) return;
        EnterMainScene();
    }

    private void HandleCurMapUpdate(long mapId)
    {
        if (MeManager.MainPlayer == null) return;
        if (MeManager.Instance.IsConnecting) return;

        // A map change does not pull the player out of a game scene that is already running.
        if (MySceneManager.Instance.IsCurrentGameScene()) return;

        if (EnterCurMapScene()) return;
        EnterMainScene();
    }

    private void HandleConnectEnd()
    {
        if (MeManager.MainPlayer == null) return;

        if (EnterCurGameScene()) return;
        if (EnterCurMapScene()) return;
        // After a reconnect the main scene is entered with force set, unlike the other two paths.
        EnterMainScene(true);
    }

    private void HandleOnLogout()
    {
        MySceneManager.Instance.EnterLoginScene();
    }

    private void EnterMainScene(bool force = false)
    {
        MySceneManager.Instance.EnterMainScene(force);
    }

    private bool EnterCurMapScene()
    {
        var map = MeManager.Instance.CurrentMap;
        if (map != null)
        {
            MySceneManager.Instance.EnterMapScene(map.Container.ClassId);
            return true;
        }
        return false;
    }

    private bool EnterCurGameScene()
    {
        if (MeManager.MainGame != null)
        {
            MySceneManager.Instance.LoadSceneWithSplash(MeManager.MainGame.Info.SceneName);
            return true;
        }
        return false;
    }
}
