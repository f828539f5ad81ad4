/*
 * Holds the local session's state: the main player, game, game result and team. It also holds the
 * maps, keyed by container id, along with which map is current, plus connection and handle values.
 * Most property setters fire their MulAction only when the value actually changes, so listeners
 * can react instead of polling; CurrentMapId fires on every assignment. ResetAll and Logout return
 * these values to their unset state: -1 handles, 0 ids and nulls.
 */
using Common;
using System;
using System.Collections.Generic;

// 本地玩家的Player/GameComponent的处理器
public class MeManager
{
    public static MeManager Instance = new MeManager();

    public MulAction OnPlayerUpdate = new MulAction();
    public MulAction OnGameUpdate = new MulAction();
    public MulAction OnGameResultUpdate = new MulAction();

    public MulAction<MapComponent> OnMapAdd = new MulAction<MapComponent>();
    public MulAction<long> OnMapRemove = new MulAction<long>();

    public MulAction<long> OnCurMapUpdate = new MulAction<long>();

    public MulAction OnConnecting = new MulAction();
    public MulAction OnConnectEnd = new MulAction();
    public event Action OnLogout;

    bool _IsConnecting;

    public bool IsConnecting
    {
        get { return _IsConnecting; }
        set
        {
            // Setting the same value does nothing. On a change, the current map is re-picked
            // before OnConnecting or OnConnectEnd fires.
            if (_IsConnecting == value)
            {
                return;
            }
            _IsConnecting = value;
            UpdateCurrentMap();
            if (_IsConnecting)
            {
                OnConnecting.Fire();
            }
            else
            {
                OnConnectEnd.Fire();
            }
        }
    }

    /// <summary>
    /// These static shortcuts return null rather than throwing when Instance is null.
    /// </summary>
    public static Player MainPlayer
    {
        get
        {
            if (Instance != null)
            {
                return Instance.Player;
            }
            return null;
        }
    }
    //该Player可能是frameComponent，tick之后服务器没有数据回来的时候
    Player _Player;

    public Player Player
    {
        get
        {
            return _Player;
        }
        set
        {
            if(_Player == value) { return; }
            _Player = value;
            OnPlayerUpdate.Fire();
        }
    }

    public Dictionary<long, MapComponent> MapDict = new Dictionary<long, MapComponent>();


    public MapComponent GetMap(MapType mapType)
    {
        foreach (var mapPair in MapDict)
        {
            // Returns the first map of that type in dictionary enumeration order, which is not
            // guaranteed to be insertion order when several maps share a type.
            if (mapPair.Value.Info.MapType == mapType)
            {
                return mapPair.Value;
            }
        }
        return null;
    }

    public MapComponent GetMap(long mapId)
    {
        MapComponent mapComponent;
        MapDict.TryGetValue(mapId, out mapComponent);
        return mapComponent;
    }

    public void SetMap(MapComponent map)
    {
        LogUtils.Info($"SetMap, id:{map.Container.Id} classId:{map.Container.ClassId}");
        // A map with an existing id replaces the old entry and still fires OnMapAdd.
        MapDict[map.Container.Id] = map;
        OnMapAdd.Fire(map);
        // A map becomes current automatically only if it is the sole map and it was added while
        // not connecting; for example, adding maps 7 then 9 keeps 7 current.
        if (!IsConnecting && MapDict.Count == 1)
        {
            CurrentMapId = map.Container.Id;
        }
    }

    public void RemoveMap(long mapId)
    {
        LogUtils.Info($"RemoveMap, id:{mapId}");
        // Removing an unknown id fires nothing.
        if (!MapDict.Remove(mapId))
        {
            return;
        }
        OnMapRemove.Fire(mapId);
        if (CurrentMapId == mapId)
        {
            UpdateCurrentMap();
        }
    }

    public void UpdateCurrentMap()
    {
        if (MapDict.Count == 0)
        {
            CurrentMapId = 0;
            return;
        }
        // Picks whichever key the dictionary yields first; with no maps, the id becomes 0.
        foreach (var pair in MapDict)
        {
            CurrentMapId = pair.Key;
            break;
        }
    }

    long _CurrentMapId;
    public long CurrentMapId
    {
        get { return _CurrentMapId; }
        set
        {
            _CurrentMapId = value;
            OnCurMapUpdate.Fire(_CurrentMapId);
        }
    }

    /// <summary>
    /// Looked up on each read, so it is null when CurrentMapId has no entry, as after ResetMap sets
    /// it to 0.
    /// </summary>
    public MapComponent CurrentMap { get { return GetMap(CurrentMapId); } }

    /// <summary>
    /// -1 marks an unset handle.
    /// </summary>
    public int PlayerHandle = -1;
    public int PlayerManagerHandle = -1;

    /// <summary>
    /// _Game is public, so writing it directly skips OnGameUpdate; only the Game property fires
    /// that event.
    /// </summary>
    public GameComponent _Game;
    public static GameComponent MainGame
    {
        get
        {
            if (Instance != null)
            {
                return Instance.Game;
            }
            return null;
        }

    }

    public static Team MainTeam
    {
        get
        {
            if (Instance != null)
            {
                return Instance.Team;
            }
            return null;
        }
    }

    public GameComponent Game
    {
        get { return _Game; }
        set
        {
            if (_Game == value)
            {
                return;
            }
            _Game = value;
            OnGameUpdate.Fire();
        }
    }

    public int GameFaction;

    GameResultMsg _GameResult;
    public GameResultMsg GameResult
    {
        get { return _GameResult; }
        set
        {
            if (_GameResult == value)
            {
                return;
            }
            _GameResult = value;
            OnGameResultUpdate.Fire();
        }
    }
    public Team Team;

    #region ChannelManager

    public string PlayerServerIp;
    public int PlayerServerPort;

    #endregion
    #region PlayerManager
    public long PlayerId;
    public int PlayerCookie;
    #endregion

    /// <summary>
    /// 重置连接服务器的所有信息
    /// </summary>
    public void ResetAll()
    {
        ResetPlayer();
        ResetPlayerConn();
    }

    /// <summary>
    /// 重置绑定的玩家句柄
    /// </summary>
    public void ResetPlayer()
    {
        PlayerHandle = -1;
        // _Player is cleared directly, so OnPlayerUpdate does not fire here. ResetMap and
        // ResetGame, by contrast, go through properties and do fire their events.
        _Player = null;
        Team = null;
        ResetMap();
        ResetGame();
    }

    private void ResetPlayerConn()
    {
        PlayerServerIp = "";
        PlayerServerPort = 0;
        PlayerManagerHandle = -1;
        PlayerId = 0;
    }

    /// <summary>
    /// 当玩家开始请求进入的时候调用
    /// </summary>
    void ResetMap()
    {
        MapDict.Clear();
        CurrentMapId = 0;
    }

    /// <summary>
    /// 当玩家开始请求进入的时候调用
    /// </summary>
    void ResetGame()
    {
        Game = null;
        GameFaction = -1;
        GameResult = null;
    }

    public void Logout()
    {
        // The player link is dropped before state is cleared, and OnLogout fires last, so its
        // listeners see the reset state.
        ConnectManager.Instance.UnlinkPlayer();
        ResetAll();
        OnLogout?.Invoke();
    }
}
