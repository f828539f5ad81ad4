/*
 * Game-level component and its config: it owns the faction setup, the list of active battles,
 * damage and death events, and a first-in-first-out queue of round messages for presentation.
 * Sibling game components are reached through lazily cached getters. IsDebugGame is true only when
 * a GameDebugCenterComponent is on the same entity. Damage and death are broadcast through
 * FireDamage and FireDie, which keep handler exceptions from reaching the caller. Round messages
 * enter through HandlePackMsg or HandleRoundMsg and leave in arrival order through GetRoundMsg.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    [MessagePackObject(false)]
    public class FactionInfo : MySerializable
    {
        /// <summary>
        /// MessagePack keys 0 to 2 fix the layout of FactionInfo; renumbering them breaks data
        /// already packed.
        /// </summary>
        [Key(0)]
        public int Faction;

        [Key(1)]
        public List<Pos2d> EntryPosList = new List<Pos2d>();

        [Key(2)]
        public List<Direction> EntryDirList = new List<Direction>();

        public override ushort GetOpCode()
        {
            return 43510;
        }
    }

    /// <summary>
    /// Plain config class without MessagePack keys; AllowFastForward defaults to true when a config
    /// does not set it.
    /// </summary>
    [Serializable]
    public class GameComponentInfo : EcComponentInfo
    {
        public string SceneName;
        public bool AllowManual;
        public List<FactionInfo> FactionInfoList;
        public bool AllowFastForward = true;
    }

    [MessagePackObject(false)]
    public class GameComponent : EcComponent<GameComponentInfo>
    {
        public delegate void DamageDel(int sourceId, int sourceFaction, int targetId, int targetFaction, int hp, bool block, bool crit, Pos2d pos);
        public delegate void DieDel(int sourceId, int sourceFaction, int targetId, int targetFaction);

        public event DamageDel OnDamage;
        public event DieDel OnDie;

        /// <summary>
        /// Runtime-only list maintained through AddBattle and RemoveBattle, and excluded from both
        /// MessagePack and JSON output.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public List<BattleComponent> BattleList = new List<BattleComponent>();




        #region 因特殊原因保存的游戏逻辑数据
        /// <summary>
        /// StageId is the only member given a MessagePack key in this component.
        /// </summary>
        [Key(0)]
        public int StageId;
        #endregion

        #region 悬挂
        private GridGroundComponent _Ground;
        [IgnoreMember]
        [JsonIgnore]
        public GridGroundComponent Ground
        {
            get
            {
                // Caches only a found component; while the sibling is absent, each access repeats
                // the lookup. The other getters in this region work the same way.
                if (_Ground == null)
                    _Ground = this.GetComponent<GridGroundComponent>();

                return _Ground;
            }
        }

        private RoundDriverComponent _RoundDriver;
        [IgnoreMember]
        [JsonIgnore]
        public RoundDriverComponent RoundDriver
        {
            get
            {
                if (_RoundDriver == null)
                    _RoundDriver = this.GetComponent<RoundDriverComponent>();

                return _RoundDriver;
            }
        }

        private PlayerSpawnerComponent _PlayerSpawn;
        [IgnoreMember]
        [JsonIgnore]
        public PlayerSpawnerComponent PlayerSpawn
        {
            get
            {
                if (_PlayerSpawn == null)
                    _PlayerSpawn = this.GetComponent<PlayerSpawnerComponent>();

                return _PlayerSpawn;
            }
        }

        private MonsterSpawnerComponent _MonsterSpawner;
        [IgnoreMember]
        [JsonIgnore]
        public MonsterSpawnerComponent MonsterSpawner
        {
            get
            {
                if (_MonsterSpawner == null)
                    _MonsterSpawner = this.GetComponent<MonsterSpawnerComponent>();

                return _MonsterSpawner;
            }
        }

        private GameEndComponent _GameEnd;
        [IgnoreMember]
        [JsonIgnore]
        public GameEndComponent GameEnd
        {
            get
            {
                if (_GameEnd == null)
                    _GameEnd = this.GetComponent<GameEndComponent>();

                return _GameEnd;
            }
        }

        private GameMonsterNormalComponent _MonsterNormal;
        [IgnoreMember]
        [JsonIgnore]
        public GameMonsterNormalComponent MonsterNormal
        {
            get
            {
                if (_MonsterNormal == null)
                    _MonsterNormal = this.GetComponent<GameMonsterNormalComponent>();

                return _MonsterNormal;
            }
        }

        private GameDebugCenterComponent _DebugCenter;
        [IgnoreMember]
        [JsonIgnore]
        public GameDebugCenterComponent DebugCenter
        {
            get
            {
                if (_DebugCenter == null)
                    _DebugCenter = this.GetComponent<GameDebugCenterComponent>();

                return _DebugCenter;
            }
        }

        #endregion

        public bool IsDebugGame()
        {
            // Goes through the DebugCenter getter, so the lookup runs only once when the component
            // exists.
            return DebugCenter != null;
        }

        public override ushort GetOpCode()
        {
            return 49967;
        }

        public void AddBattle(BattleComponent battle)
        {
            BattleList.Add(battle);
        }

        public void RemoveBattle(BattleComponent battle)
        {
            // Removes the first matching entry; removing a battle that is not in the list does
            // nothing.
            BattleList.Remove(battle);
        }

        public void FireDamage(int sourceId, int sourceFaction, int targetId, int targetFaction, int hp, bool block, bool crit, Pos2d pos)
        {
            // A handler that throws is logged with the source and target ids and not rethrown, so
            // the caller's flow continues. As with any multicast delegate, handlers after the
            // throwing one in the invocation list do not run for that call.
            try
            {
                OnDamage?.Invoke(sourceId, sourceFaction, targetId, targetFaction, hp, block, crit, pos);
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, $"OnDamage excep, sourceId:{sourceId}, targetId:{targetId}");
            }
        }

        public void FireDie(int sourceId, int sourceFaction, int targetId, int targetFaction)
        {
            // Uses the same exception handling as FireDamage.
            try
            {
                OnDie?.Invoke(sourceId, sourceFaction, targetId, targetFaction);
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, $"OnDie excep, sourceId:{sourceId}, targetId:{targetId}");
            }
        }

        //主动移除的GameComponent
        [IgnoreMember]
        public bool GameDestroyed { get; set; }


        #region 以下部分都是表现相关

        /// <summary>
        /// A transient queue, ignored by MessagePack, that HandleRoundMsg fills and GetRoundMsg
        /// drains.
        /// </summary>
        [IgnoreMember]
        public LinkedList<GameRoundMsg> RoundMsgList = new LinkedList<GameRoundMsg>();

        public void HandlePackMsg(GamePackMsg msg)
        {
            LogUtils.Info($"GamePlayManager HandlePackMsg, roundCount:{msg.RoundList.Count}");

            // Rounds are enqueued in the order they appear in the pack.
            foreach(var roundMsg in msg.RoundList)
            {
                HandleRoundMsg(roundMsg);
            }
        }

        public void HandleRoundMsg(GameRoundMsg msg)
        {
            LogUtils.Info($"GamePlayManager HandleRoundMsg, stepCount:{msg.StepList.Count}");

            RoundMsgList.AddLast(msg);
        }

        /// <summary>
        /// Dequeues the oldest round message, or returns null when the queue is empty; each message
        /// is handed out once.
        /// </summary>
        public GameRoundMsg GetRoundMsg()
        {
            if(RoundMsgList.Count == 0)
                return null;

            var msg = RoundMsgList.First.Value;
            RoundMsgList.RemoveFirst();

            return msg;
        }

        #endregion
    }
}
