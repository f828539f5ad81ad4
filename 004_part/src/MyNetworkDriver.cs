/*
 * Forwards Start, LateUpdate, OnDestroy and quit callbacks to the MyNetwork singleton, ticking it
 * each frame after the Update calls.
 */
using UnityEngine;

public class MyNetworkDriver : MonoBehaviour
{
    void Start()
    {
        MyNetwork.Instance.Start();
    }

    void OnDestroy()
    {
        MyNetwork.Instance.OnDestroy();
    }

    void LateUpdate()
    {
        MyNetwork.Instance.LateUpdate();
    }

    void OnApplicationQuit()
    {
        MyNetwork.Instance.OnApplicationQuit();
    }
}
