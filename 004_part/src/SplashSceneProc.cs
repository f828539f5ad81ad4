/*
 * On start, immediately asks MySceneManager to enter its target scene.
 */
using UnityEngine;

public class SplashSceneProc : MonoBehaviour
{
    private void Start()
    {
        MySceneManager.Instance.EnterTargetScene();
    }
}
