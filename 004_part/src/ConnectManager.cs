/*
 * Runs the two-step sign-in over the single MyNetwork connection and tracks whether the signed-in
 * player is still linked. DoLogin and DoReconnect chain asynchronous callbacks; any failure goes
 * straight to the caller's callback with its error code. Success is reported only once
 * OnPlayerUpdate sees a new player object in MeManager. The callbacks share state with the two
 * event handlers subscribed in the constructor: myWaitPlayer holds the pending callback,
 * myOldPlayer holds the player to ignore, and myLinked says whether a later disconnect should
 * raise OnPlayerDisconnect.
 */
using System;
using Common;

/// <summary>
/// 登录和重连：
/// DoLogin 连ChannelManager当前的服务器，AAA登录（句柄0），记下回复里的玩家服务器、句柄、玩家id和cookie，再走DoReconnect；
/// DoReconnect 连玩家服务器，OperPMConnect（玩家id、cookie），等PlayerConnectMsg把玩家设到MeManager后回调0，出错回调错误码。
/// 登录好的玩家掉线时发OnPlayerDisconnect，UnlinkPlayer之后不再发。
/// </summary>
public class ConnectManager
{
    public static ConnectManager Instance = new ConnectManager();

    public event Action OnPlayerDisconnect;

    // 玩家已登录好，掉线要通知
    private bool myLinked;
    // OperPMConnect成功了，等玩家数据推送（换掉连接前的那个玩家）
    private Action<int> myWaitPlayer;
    private Player myOldPlayer;

    public ConnectManager()
    {
        // The constructor subscribes to MeManager.Instance and MyNetwork.Instance, so creating
        // this instance touches both singletons.
        MeManager.Instance.OnPlayerUpdate.AddListener(OnPlayerUpdate);
        MyNetwork.Instance.OnDisconnected += OnDisconnected;
    }

    public void DoLogin(string type, FastLoginAuthInfo authInfo, DeviceData deviceData, Action<int> callback)
    {
        LogUtils.Info($"ConnectManager DoLogin {type}");
        // Clears earlier state, so a disconnect during the new login neither reports the old
        // player as dropped nor calls an earlier callback.
        myLinked = false;
        myWaitPlayer = null;
        var network = MyNetwork.Instance.Network;
        network.Connect(ChannelManager.Instance.IP, ChannelManager.Instance.Port, (errCode) =>
        {
            if (errCode != ErrCode.EC_Success)
            {
                callback(errCode);
                return;
            }
            var req = new AAALoginRequest()
            {
                AccountType = type,
                Version = VersionManager.Instance.Version,
                AuthInfo = authInfo,
                DeviceData = deviceData
            };
            // Handle 0 is used because no player manager handle is known yet; the reply supplies
            // it as rep.Handle.
            network.RPC(0, ReqType.AAA_LOGIN, req, (data, ec) =>
            {
                LogUtils.Info($"ConnectManager AAA login response, {ec}");
                if (ec != ErrCode.EC_Success)
                {
                    callback(ec);
                    return;
                }
                var rep = (AAALoginResponse)data;
                var me = MeManager.Instance;
                me.PlayerServerIp = rep.Ip;
                me.PlayerServerPort = rep.Port;
                me.PlayerManagerHandle = rep.Handle;
                me.PlayerId = rep.PlayerId;
                me.PlayerCookie = rep.Cookie;
                // The reply fields are stored on MeManager before DoReconnect runs, because
                // DoReconnect reads the server address, id and cookie from there.
                DoReconnect(callback);
            });
        });
    }

    public void DoReconnect(Action<int> callback)
    {
        var me = MeManager.Instance;
        myWaitPlayer = null;
        // Remembers the player held now, so OnPlayerUpdate waits for a different object; if no
        // player is held yet, any non-null player ends the wait.
        myOldPlayer = me.Player;
        MyNetwork.Instance.Network.Connect(me.PlayerServerIp, me.PlayerServerPort, (errCode) =>
        {
            if (errCode != ErrCode.EC_Success)
            {
                callback(errCode);
                return;
            }
            OperPMConnect.DoOperation(me.PlayerId, me.PlayerCookie, VersionManager.Instance.Version, (ec) =>
            {
                if (ec != ErrCode.EC_Success)
                {
                    callback(ec);
                    return;
                }
                // 玩家数据可能先于回复到达
                myWaitPlayer = callback;
                OnPlayerUpdate();
            });
        });
    }

    public void UnlinkPlayer()
    {
        myLinked = false;
        // With myWaitPlayer and myLinked cleared before the disconnect, OnDisconnected neither
        // calls a pending callback nor raises OnPlayerDisconnect. Network is null until
        // MyNetwork.Start has run.
        myWaitPlayer = null;
        if (MyNetwork.Instance.Network != null)
        {
            MyNetwork.Instance.Network.Disconnect();
        }
    }

    void OnPlayerUpdate()
    {
        var player = MeManager.Instance.Player;
        // Ignores the update when nothing is waiting, when the player was cleared, or when it is
        // still the object held before reconnecting.
        if (myWaitPlayer == null || player == null || player == myOldPlayer)
        {
            return;
        }
        // The callback is taken and cleared before it is called, so it runs at most once even if
        // it starts another reconnect.
        var callback = myWaitPlayer;
        myWaitPlayer = null;
        myOldPlayer = null;
        myLinked = true;
        callback(ErrCode.EC_Success);
    }

    void OnDisconnected()
    {
        // A disconnect while waiting for player data ends the pending call with EC_Disconnected.
        if (myWaitPlayer != null)
        {
            var callback = myWaitPlayer;
            myWaitPlayer = null;
            callback(ErrCode.EC_Disconnected);
        }
        if (myLinked)
        {
            myLinked = false;
            OnPlayerDisconnect?.Invoke();
        }
    }
}
