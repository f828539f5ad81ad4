/*
 * Performs a fast account login through ConnectManager and reports the outcome to the caller's
 * callback. A success is held back until at least myMinLoginTime seconds have passed since the
 * request. MeManager.IsConnecting is true while the request is out and is cleared on either
 * outcome. The reply goes through a CallbackWrapper that is cleared on the next request or on
 * destroy.
 */
using System.Collections;
using UnityEngine;

public class LoginProc : MonoBehaviour
{
    public static LoginProc Instance;
    //最短登录时间
    public float myMinLoginTime = 0.7f;
    //登录开始时间
    private float myLoginTime;

    //玩家信息到达回调
    private CallbackWrapper myWrapper;

    private void Awake()
    {
        // Set on wake and cleared on destroy.
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
        if(myWrapper != null)
        {
            myWrapper.Clear();
        }
    }

    /// <summary>
    /// Each call builds its own completion callback around its caller's callback and clears the
    /// earlier one, so only the latest caller is called back.
    /// </summary>
    public void LoginFast(string account, System.Action<int> callback)
    {
        myLoginTime = Time.time;
        var args = new Common.FastLoginAuthInfo()
        {
            Account = account
        };
        if (myWrapper != null)
        {
            myWrapper.Clear();
        }
        myWrapper = new CallbackWrapper((errCode) =>
        {
            if (errCode == 0)
            {
                HandleLoginSuccess(callback);
            }
            else
            {
                MeManager.Instance.IsConnecting = false;
                // Failures are reported at once, with no minimum delay.
                callback(errCode);
            }
        });
        MeManager.Instance.IsConnecting = true;
        ConnectManager.Instance.DoLogin("fast", args, GenerateDeviceData(), myWrapper.HandleCallback);
    }

    void HandleLoginSuccess(System.Action<int> callback)
    {
        // Example: with a minimum of 0.7 and a reply after 0.25 s, success is delayed 0.45 s; a
        // reply after 0.9 s is reported immediately.
        var timePass = Time.time - myLoginTime;
        if (timePass >= myMinLoginTime)
        {
            DoLoginSuccess(callback);
        }
        else
        {
            // The coroutine runs on this component, so destroying it stops a pending success
            // report.
            StartCoroutine(DelayDoLoginSuccess(myMinLoginTime - timePass, callback));
        }
    }

    IEnumerator DelayDoLoginSuccess(float time, System.Action<int> callback)
    {
        if (time > 0)
        {
            yield return new WaitForSeconds(time);
        }
        DoLoginSuccess(callback);
    }

    void DoLoginSuccess(System.Action<int> callback)
    {
        if (callback != null)
        {
            callback(0);
        }
        // IsConnecting is cleared only after the callback runs, so the callback still sees it as
        // true.
        MeManager.Instance.IsConnecting = false;
    }

    Common.DeviceData GenerateDeviceData()
    {
        // Channel comes from the client config parser; all other fields are read from Unity's
        // SystemInfo.
        var jsonParser = Config.ConfigManager.Instance.GetParser<ClientConfigDataParser>();
        var data = jsonParser.Get();
        return new Common.DeviceData()
        {
            DeviceId = SystemInfo.deviceUniqueIdentifier,
            Channel = data.Channel,
            DeviceModel = SystemInfo.deviceModel,
            DeviceType = SystemInfo.deviceType.ToString(),
            OperatingSystem = SystemInfo.operatingSystem,
            ProcessorType = SystemInfo.processorType,
            ProcessorCount = SystemInfo.processorCount,
            MemorySize = SystemInfo.systemMemorySize,
            GraphicsDeviceName = SystemInfo.graphicsDeviceName,
            GraphicsMemorySize = SystemInfo.graphicsMemorySize,
            GraphicsShaderLevel = SystemInfo.graphicsShaderLevel
        };
    }
}
