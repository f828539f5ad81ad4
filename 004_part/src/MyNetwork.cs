/*
 * Puts one MyNetworkClient behind the static MyNetwork instance. Start creates the client once,
 * forwards its disconnect event and registers a handler for each server push type. LateUpdate
 * pumps the client, so network callbacks run there, on the main thread. OnDestroy tears the client
 * down, and a later Start can build a new one. MyNetworkClient sends requests through NetRpc only
 * while connected, routes replies to NetRpc and pushes to the registered listeners. It uses two
 * counters so that events left over from earlier Connect calls do not disturb the current one.
 */
using System;
using System.Collections.Generic;
using Common;
using GodNetClient;
using GodNetClient.NetCore;
using ErrCode = GodNetClient.NetCore.ErrCode;

/// <summary>
/// 客户端网络管理，由MyNetworkDriver驱动：Start建立客户端，LateUpdate在主线程派发收到的消息，
/// OnDestroy/OnApplicationQuit关闭。玩家请求用MeManager的PlayerHandle，玩家管理请求用PlayerManagerHandle。
/// </summary>
public class MyNetwork
{
    public static MyNetwork Instance = new MyNetwork();

    // 一条消息（头12字节+体最多65535字节）必须放得下
    private const int REC_BUFFER_SIZE = 128 * 1024;

    private MyNetworkClient myNetwork;

    public MyNetworkClient Network { get { return myNetwork; } }

    /// <summary>
    /// 已连上的连接断开（掉线或主动断开）
    /// </summary>
    public event Action OnDisconnected;

    public void Start()
    {
        // A second Start while a client exists does nothing, so listeners are never registered
        // twice.
        if (myNetwork != null)
        {
            return;
        }
        myNetwork = new MyNetworkClient(new NetConfig(), REC_BUFFER_SIZE);
        // The lambda reads the outer event when it runs, so subscribers added after Start are
        // still notified.
        myNetwork.OnDisconnected += () => OnDisconnected?.Invoke();
        RegisterMsgListeners();
    }

    public void LateUpdate()
    {
        if (myNetwork != null)
        {
            myNetwork.Update();
        }
    }

    public void OnDestroy()
    {
        if (myNetwork != null)
        {
            myNetwork.Destroy();
            // Setting the field to null turns LateUpdate into a no-op and lets Start create a new
            // client.
            myNetwork = null;
        }
    }

    public void OnApplicationQuit()
    {
        OnDestroy();
    }

    public void PlayerRPC(int packetId, object req, NetCallBack cb)
    {
        // The handle is read from MeManager on each call, so it reflects the latest values stored
        // there.
        myNetwork.RPC(MeManager.Instance.PlayerHandle, packetId, req, cb);
    }

    public void PlayerManagerRpc(int packetId, object req, NetCallBack cb)
    {
        myNetwork.RPC(MeManager.Instance.PlayerManagerHandle, packetId, req, cb);
    }

    // 服务器推送，按MsgType注册
    void RegisterMsgListeners()
    {
        // Each push type maps to exactly one handler; registering a type again replaces the
        // earlier handler.
        myNetwork.RegisterMsgListener(MsgType.PLAYER_CONNECT, MsgPlayerConnect.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_AWARD, MsgPlayerAward.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_KICK_OUT, MsgPlayerKickout.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_STAGE_COMPLETE, MsgPlayerStageComplete.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_WORLD_MAP_DATA_ADD, MsgPlayerWorldMapDataAdd.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_TASK_UPDATE, MsgPlayerTaskUpdate.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_REMOVE_ITEM, MsgPlayerRemoveItem.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_END_TRAVEL, MsgPlayerEndTravel.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_HOME_RANDOM_REWARD, MsgPlayerHomeRandomReward.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_WORLD_MAP_DATA_UPDATE, MsgPlayerWorldMapDataUpdate.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_HANG_UP_DATA_UPDATE, MsgHangUpDataUpdate.OnMessage);

        myNetwork.RegisterMsgListener(MsgType.GAME_DESTROY, MsgGameDestroy.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_START, MsgGameStart.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_ROUND, MsgGameRound.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.PLAYER_GAME_RESULT, MsgPlayerGameResult.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_PACK, MsgGamePack.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_ENTITY_ADD, MsgGameEntityAdd.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_ENTITY_REMOVE, MsgGameEntityRemove.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.GAME_MODIFACTION_RUN, MsgGameModifactionRun.OnMessage);

        myNetwork.RegisterMsgListener(MsgType.MAP_START, MsgMapStart.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.MAP_ENTITY_REMOVE, MsgMapEntityRemove.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.MAP_ENTITY_ADD, MsgMapEntityAdd.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.MAP_LEAVE, MsgMapLeave.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.MAP_MODIFACTION_RUN, MsgMapModifactionRun.OnMessage);
        myNetwork.RegisterMsgListener(MsgType.MAP_EXPLORE_END, MsgWorldExploreEnd.OnMessage);
    }
}

/// <summary>
/// 一条到服务器的连接：tcp客户端、rpc回调和按消息类型注册的推送处理。
/// 回复和推送靠tag的标志位区分（NetMessage.isReply），回复交给NetRpc按临时id找回调。
/// 事件都在主线程（Update）里处理。
/// </summary>
public class MyNetworkClient
{
    public event Action OnDisconnected;

    private IGodNetClient myClient;
    private NetRpc myRpc;
    private Dictionary<int, Action<NetMessage>> myMsgListeners = new Dictionary<int, Action<NetMessage>>();

    // 每次Connect最后都有一个DISCONNECTED；当前连接之前的那些（含它们的CONNECTED）不再理会
    private int myOpenConnects;
    private int myStaleConnects;
    private bool myConnected;
    private string myIp;
    private int myPort;
    private Action<int> myConnectCallback;

    public MyNetworkClient(NetConfig cfg, int recBufferSize)
    {
        myClient = GodNetClientFactory.CreateTcpClient(cfg, new RecBuffer(recBufferSize), OnNetMessage);
        myRpc = new NetRpc(myClient);
    }

    public void RegisterMsgListener(int msgType, Action<NetMessage> listener)
    {
        // Assignment by key, so a second registration for the same msgType overwrites the first.
        myMsgListeners[msgType] = listener;
    }

    public Action<NetMessage> GetMsgListener(int msgType)
    {
        Action<NetMessage> listener;
        myMsgListeners.TryGetValue(msgType, out listener);
        return listener;
    }

    /// <summary>
    /// 已连在这个地址上就直接回调0；否则断开当前连接再连，连上回调0，连不上回调EC_ConnectFailed
    /// </summary>
    public void Connect(string ip, int port, Action<int> callback)
    {
        // Only a confirmed connection to the same ip and port returns at once; while an attempt is
        // still in progress, myConnected is false, so another attempt starts.
        if (myConnected && ip == myIp && port == myPort)
        {
            callback(ErrCode.EC_Success);
            return;
        }
        myIp = ip;
        myPort = port;
        myConnected = false;
        myConnectCallback = callback;
        // Every Connect still open becomes stale. E.g. connect A gives open 1, stale 0; connecting
        // B before A's DISCONNECTED gives stale 1, open 2. A's DISCONNECTED then brings open to 1
        // and stale to 0 and is ignored, so B's CONNECTED is accepted.
        myStaleConnects = myOpenConnects;
        ++myOpenConnects;
        myClient.Connect(ip, port);
    }

    public void Disconnect()
    {
        myClient.Disconnect();
    }

    public void RPC(int handle, int packetId, object req, NetCallBack cb)
    {
        // When not connected, the call fails at once with EC_NotConnected rather than being
        // queued; cb may be null.
        if (!myConnected)
        {
            if (cb != null)
            {
                cb(null, ErrCode.EC_NotConnected);
            }
            return;
        }
        myRpc.RPC(handle, packetId, req, cb);
    }

    public void Update()
    {
        myClient.Update();
    }

    public void Destroy()
    {
        myClient.Destroy();
        myConnected = false;
        // Pending RPC callbacks are failed through DropCalls once the client is destroyed.
        DropCalls();
    }

    // 等回复的请求都回调EC_Disconnected
    void DropCalls()
    {
        // The new NetRpc is installed before the old one is destroyed, so callbacks fired by that
        // Destroy never add entries to the table being torn down.
        var rpc = myRpc;
        myRpc = new NetRpc(myClient);
        rpc.Destroy();
    }

    void OnNetMessage(NetMessageType type, NetMessage msg)
    {
        switch (type)
        {
            case NetMessageType.CONNECTED:
                // A CONNECTED that arrives while an older attempt still owes its DISCONNECTED
                // belongs to that older attempt, so it is ignored.
                if (myStaleConnects > 0)
                {
                    return;
                }
                myConnected = true;
                FinishConnect(ErrCode.EC_Success);
                break;
            case NetMessageType.DISCONNECTED:
                // Every DISCONNECTED closes one Connect, stale or current, so myOpenConnects
                // always drops here.
                --myOpenConnects;
                if (myStaleConnects > 0)
                {
                    --myStaleConnects;
                    DropCalls();
                    return;
                }
                // 状态先改好，回调里可以马上再连
                bool wasConnected = myConnected;
                myConnected = false;
                var connectCallback = myConnectCallback;
                myConnectCallback = null;
                DropCalls();
                // wasConnected tells a dropped live link, which raises the event, from a failed
                // attempt, which gets EC_ConnectFailed through the connect callback.
                if (wasConnected)
                {
                    OnDisconnected?.Invoke();
                }
                else if (connectCallback != null)
                {
                    connectCallback(ErrCode.EC_ConnectFailed);
                }
                break;
            default:
                if (msg.isReply)
                {
                    myRpc.ProcessMsg(msg);
                }
                else if (msg.msgTagType != HeartBeat.HEART_BEAT_TYPE)
                {
                    var listener = GetMsgListener(msg.type);
                    if (listener != null)
                    {
                        listener(msg);
                    }
                    else
                    {
                        LogUtils.Warn($"MyNetwork no listener of msg {msg.type} {MsgType.ToString(msg.type)}");
                    }
                }
                break;
        }
    }

    void FinishConnect(int errCode)
    {
        // Cleared before the call, so the callback can start another Connect that stores its own
        // callback.
        var cb = myConnectCallback;
        myConnectCallback = null;
        if (cb != null)
        {
            cb(errCode);
        }
    }
}
