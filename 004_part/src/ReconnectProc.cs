/*
 * Reacts to ConnectManager's disconnect event by showing a blocking message, resetting the player
 * and retrying the reconnect. Link and connection errors are retried up to myMaxReconnectTimes
 * attempts, with attempts starting at least myReconnectDuration seconds apart. Any other non-zero
 * code, or running out of attempts, logs the player out. Success closes the dialog. IsConnecting
 * stays true across all attempts.
 */
using Common;
using System.Collections;
using UnityEngine;

public class ReconnectProc : MonoBehaviour
{
    public int myMaxReconnectTimes = 4;
    public float myReconnectDuration = 3;

    private float myReconnectStartTime;
    private int myReconnectTimes;

    public void Start()
    {
        ConnectManager.Instance.OnPlayerDisconnect += Instance_OnPlayerDisconnect;
    }

    private void OnDestroy()
    {
        // The null check covers a ConnectManager that no longer exists when this component is
        // destroyed.
        if (ConnectManager.Instance != null)
        {
            ConnectManager.Instance.OnPlayerDisconnect -= Instance_OnPlayerDisconnect;
        }
    }

    private void Instance_OnPlayerDisconnect()
    {
        LogUtils.Info("ReconnectProc Player lost connection");
        MessageDialog.PopupBlock(LanguageManager.Instance.GetText("msg_reconnect"));
        MeManager.Instance.ResetPlayer();
        MeManager.Instance.IsConnecting = true;
        // The counter resets on each new disconnect, so every loss gets the full number of
        // attempts.
        myReconnectTimes = 0;
        ReconnectOnce();
    }

    void ReconnectOnce()
    {
        myReconnectStartTime = Time.time;
        ++myReconnectTimes;
        ConnectManager.Instance.DoReconnect((errCode) =>
        {
            if (errCode == ErrCode.PLAYER_LINK_ERROR || errCode == ErrCode.EC_NotConnected || errCode == ErrCode.EC_ConnectFailed)
            {
                LogUtils.Info("ReconnectProc link error, retry...");
                // The counter is raised before each attempt. With the default of 4, the first
                // attempt plus three retries are made before giving up.
                if (myReconnectTimes >= myMaxReconnectTimes)
                {
                    LogUtils.Info("ReconnectProc reconnect failed, retry time over limit.");
                    ReconnectFailed();
                }
                else
                {
                    var timePass = Time.time - myReconnectStartTime;
                    //如果过去的时间超过了重连时间, 则立即重连
                    StartCoroutine(DelayReconnectOnce(Mathf.Max(0.1f, myReconnectDuration - timePass)));
                }
            }
            else if (errCode != 0)
            {
                LogUtils.Info($"ReconnectProc reconnect failed, errCode:{errCode}");
                ReconnectFailed();
            }
            else
            {
                //重连成功
                ReconnectSuccess();
            }
        });
    }

    void ReconnectSuccess()
    {
        LogUtils.Info("ReconnectProc reconnect success.");
        MeManager.Instance.IsConnecting = false;
        MessageDialog.CloseBlock();
    }

    void ReconnectFailed()
    {
        MeManager.Instance.IsConnecting = false;
        MeManager.Instance.Logout();
    }

    IEnumerator DelayReconnectOnce(float time)
    {
        yield return new WaitForSeconds(time);
        ReconnectOnce();
    }
}
