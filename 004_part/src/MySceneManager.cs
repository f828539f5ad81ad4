/*
 * Wraps Unity scene loading with names for the login, main, map and splash scenes. Loading with a
 * splash stores the target and opens the splash scene. EnterTargetScene, meant for use after the
 * splash, then loads the stored target and clears it. Both load paths record the scene being left
 * in myPreviousScene.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneManager : MonoBehaviour
{
    public static MySceneManager Instance;

    public string CurrentScene => SceneManager.GetActiveScene().name;

    public string myLoginScene;
    public string myMainScene = "Main";
    /// <summary>
    /// Format for map scene names; EnterMapScene(3) loads map_3 through the splash.
    /// </summary>
    public static string MAP_SCENE = "map_{0}";
    public string mySplashScene;
    public string myTargetScene;
    public string myPreviousScene;

    private void Awake() {
        Instance = this;
    }

    private void OnDestroy() {
        Instance = null;
    }

    public bool IsCurrentMapScene() {
        // While the splash is showing, the pending target decides, so a load toward map_3 already
        // counts as a map scene.
        return CurrentScene.StartsWith("map_") || (CurrentScene == mySplashScene && myTargetScene.StartsWith("map_"));
    }

    public bool IsCurrentGameScene() {
        return CurrentScene.StartsWith("game_") || (CurrentScene == mySplashScene && myTargetScene.StartsWith("game_"));
    }

    /// <summary>
    /// 通过带进度条的场景切换进入场景
    /// </summary>
    public void LoadSceneWithSplash(string scene) {
        myPreviousScene = CurrentScene;
        myTargetScene = scene;
        SceneManager.LoadScene(mySplashScene);
    }
    /// <summary>
    /// 不通过加载场景进入场景，这样场景加载会比较快
    /// </summary>
    public void LoadSceneWithoutSplash(string scene) {
        myPreviousScene = CurrentScene;
        SceneManager.LoadScene(scene);
    }
    /// <summary>
    /// 在Splash界面以后调用，进入目标Scene
    /// </summary>
    public void EnterTargetScene() {

        SceneManager.LoadScene(myTargetScene, LoadSceneMode.Single);
        myTargetScene = null;
    }
    /// <summary>
    /// 进入登录页面
    /// </summary>
    public void EnterLoginScene() {
        // Asking for the login scene while already in it does nothing.
        if (CurrentScene != myLoginScene) {
            LoadSceneWithoutSplash(myLoginScene);
        }
    }
    /// <summary>
    /// 进入地图场景
    /// </summary>
    public void EnterMapScene(int mapClassId) {
        LoadSceneWithSplash(string.Format(MAP_SCENE, mapClassId));
    }
    /// <summary>
    /// 进入主场景
    /// </summary>
    /// <param name="force">当已经在场景中，当前场景为战斗场景时使用</param>
    public void EnterMainScene(bool force) {
        // Without force, asking for the main scene while already in it does nothing.
        if (force || CurrentScene != myMainScene) {
            LoadSceneWithSplash(myMainScene);
        }
    }


}
