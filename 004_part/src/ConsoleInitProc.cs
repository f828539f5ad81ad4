/*
 * On wake, sets 60 fps and disables screen sleep, then initialises JSON, the network serializer
 * and the resource, log and settings hooks, in that order.
 */
using Common;
using UnityEngine;

public class ConsoleInitProc : MonoBehaviour
{
    public void Awake()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        JsonUtils.Init();
        GodNetClient.NetMessageRegister.Instance.SetupSerializer(new GFrameCore.NetMessageSerializer(new AutoMPG.RootSerializer()));
        ClientResouceRegister.Register();
        LogUtilsRegister.Register();
        SettingManagerRegister.Register();
    }
}
