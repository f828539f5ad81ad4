/*
 * Grid map for a game: it keeps per-cell data and one bitmask per cell of the ground types present
 * there, and it converts between world positions, cells and facings. Awake builds entries from the
 * configured PosInfos and fills the mask array. EnterPos and LeavePos then keep entries and masks
 * in step as entity bodies arrive and leave. CanStand, FindNearCanStandPos and FindPath all read
 * GroundMasks, so a cell's standing state changes only after UpdateGroundMask has run for it.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    [MessagePackObject(false)]
    [JsonObject()]
    public class GamePosData : MySerializable
    {
        [IgnoreMember]
        [JsonIgnore]
        public GamePosInfo Info;

        [IgnoreMember]
        [JsonIgnore]
        public HashSet<EcEntity> Entitys = new HashSet<EcEntity>();

        [IgnoreMember]
        [JsonIgnore]
        public HashSet<LoGridTransformComponent> LoEntitys = new HashSet<LoGridTransformComponent>();

        public override ushort GetOpCode()
        {
            return 24821;
        }
    }

    [Serializable]
    public class GamePosInfo
    {
        public Pos2d Pos;
        public GroundType GroundType;
    }

    [Serializable]
    public class GridGroundComponentInfo : EcComponentInfo
    {
        public Vector3 OriginPos;
        public Pos2d Size;
        public List<GamePosInfo> PosInfos = new List<GamePosInfo>();
        public GamePosInfo DefPosInfo = new GamePosInfo();
    }

    [MessagePackObject(false)]
    public class GridGroundComponent : GameLogicComponent<GridGroundComponentInfo>
    {
        /// <summary>
        /// Holds entries only for configured cells and for occupied cells; a missing key means the
        /// cell uses GetDefMask.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<Pos2d, GamePosData> PosDataDict = new Dictionary<Pos2d, GamePosData>();

        /// <summary>
        /// Indexed [x, y] with dimensions Info.Size; each value is an OR of 1 &lt;&lt; ground type
        /// bits.
        /// </summary>
        private int[,] GroundMasks;

        private AreaAgentComponent AreaAgent;

        public override void Awake()
        {
            // Fetched before the masks are filled, because GetDefMask reads it.
            AreaAgent = this.GetComponent<AreaAgentComponent>();

            foreach (var info in Info.PosInfos)
            {
                var data = new GamePosData();
                data.Info = info;
                // Dictionary.Add throws if two configured PosInfos share a position.
                PosDataDict.Add(info.Pos, data);
            }

            GroundMasks = new int[Info.Size.X, Info.Size.Y];

            for (int x = 0; x < Info.Size.X; ++x)
            {
                for (int y = 0; y < Info.Size.Y; ++y)
                {
                    UpdateGroundMask(new Pos2d(x, y));
                }
            }
        }

        void UpdateGroundMask(Pos2d pos)
        {
            if (pos.X < 0 || pos.Y < 0 || pos.X >= GroundMasks.GetLength(0) || pos.Y >= GroundMasks.GetLength(1))
            {
                LogUtils.Error($"pos out of range, pos:{pos}");
                return;
            }

            var data = GetPosData(pos);
            if (data == null)
            {
                GroundMasks[pos.X, pos.Y] = GetDefMask(pos);
                return;
            }

            // For example, a cell of type 0 holding one entity of type 2 gets 1 | 4 = 5.
            int mask = 0;
            mask = 1 << (int)data.Info.GroundType;
            foreach (var ent in data.Entitys)
            {
                mask = mask | (1 << (int)ent.GridTransform.Info.GroundType);
            }

            GroundMasks[pos.X, pos.Y] = mask;
        }

        /// <summary>
        /// Gives the mask for a cell without an entry, always a single bit: 4 when
        /// AreaAgent.GridToArea returns a negative value, otherwise 1. With no AreaAgent it is 1.
        /// </summary>
        public int GetDefMask(Pos2d pos)
        {
            if (AreaAgent == null)
                return 1;
            else
            {
                //外围
                if (AreaAgent.GridToArea(pos) < 0)
                {
                    return 4;
                }
                else
                {
                    return 1;
                }
            }
        }

        public void LeavePos(GridTransformComponent transform)
        {
            foreach (var range in transform.Info.BodyRanges)
            {
                var pos = transform.LocalToWorldPos(range);
                var data = GetPosData(pos);
                data.Entitys.Remove(transform.Entity);
                // Entries that EnterPos created for unconfigured cells use DefPosInfo and are
                // dropped once empty, so the cell falls back to GetDefMask. Configured cells keep
                // their entry.
                if (data.Entitys.Count == 0 && data.Info == Info.DefPosInfo)
                    PosDataDict.Remove(pos);
                UpdateGroundMask(pos);
            }
        }

        public void EnterPos(GridTransformComponent transform)
        {
            foreach (var range in transform.Info.BodyRanges)
            {
                var pos = transform.LocalToWorldPos(range);
                var data = GetPosData(pos);
                // An unconfigured cell gets an entry with DefPosInfo; from then on, its mask
                // starts from DefPosInfo's ground type instead of GetDefMask.
                if (data == null)
                {
                    data = new GamePosData();
                    data.Info = Info.DefPosInfo;
                    PosDataDict.Add(pos, data);
                }

                data.Entitys.Add(transform.Entity);
                UpdateGroundMask(pos);
            }
        }

        public void AddTransform(GridTransformComponent transform)
        {
            EnterPos(transform);
        }

        public void RemoveTransform(GridTransformComponent transform)
        {
            LeavePos(transform);
        }

        public int GetGroundMask(Pos2d pos)
        {
            // Reads the array directly, so a pos outside Info.Size throws
            // IndexOutOfRangeException; check with InGround first when unsure.
            return GroundMasks[pos.X, pos.Y];
        }

        public GamePosData GetPosData(Pos2d pos)
        {
            GamePosData data;
            PosDataDict.TryGetValue(pos, out data);

            return data;
        }

        public GamePosData GetPosData(int x, int y)
        {
            return GetPosData(new Pos2d(x, y));
        }

        public List<Pos2d> FindPath(Pos2d sourcePos, Pos2d targetPos, List<Pos2d> bodyRanges, int moveMask, int preferDist, bool preciseTarget, AStarUtils.CheckEndDel checkEndDel = null)
        {
            return AStarUtils.FindPath(GroundMasks, sourcePos, targetPos, bodyRanges, moveMask, preferDist, preciseTarget, checkEndDel);
        }

        public Vector3 GridToPos(Pos2d grid)
        {
            // Cell (x, y) maps to OriginPos plus GameGridSize * x on the world x axis and
            // GameGridSize * y on the world z axis; the height stays at OriginPos.y.
            return new Vector3(Info.OriginPos.x + Const.GameGridSize * grid.X, Info.OriginPos.y, Info.OriginPos.z + Const.GameGridSize * grid.Y);
        }

        public Pos2d PosToGrid(Vector3 pos)
        {
            // Adding half a cell before truncation rounds to the nearest cell. With a grid size of
            // 1 and the origin at zero, (2.4, 0, 3.6) becomes (2.9, 0, 4.1) and maps to cell (2,
            // 4).
            var dir = pos - Info.OriginPos + new Vector3(Const.GameGridSize / 2f, 0, Const.GameGridSize / 2f);
            return DirToGrid(dir);
        }

        public Vector3 GridToDir(Pos2d grid)
        {
            return new Vector3(Const.GameGridSize * grid.X, 0, Const.GameGridSize * grid.Y);
        }

        public Pos2d DirToGrid(Vector3 dir)
        {
            // The int cast truncates toward zero, so small negative offsets such as -0.7 cells
            // also give 0.
            return new Pos2d((int)(dir.x / Const.GameGridSize), (int)(dir.z / Const.GameGridSize));
        }

        public Quaternion DirToRotation(Direction dir)
        {
            switch(dir)
            {
                case Direction.Up:
                    // Up uses the identity rotation, which looks along +z; values outside the four
                    // cases also fall back to identity.
                    return Quaternion.identity;
                case Direction.Down:
                    return Quaternion.LookRotation(Vector3.back);
                case Direction.Right:
                    return Quaternion.LookRotation(Vector3.right);
                case Direction.Left:
                    return Quaternion.LookRotation(Vector3.left);
            }

            return Quaternion.identity;
        }

        public bool CanStand(Pos2d pos, Direction dir, List<Pos2d> bodyRanges, int moveMask, List<Pos2d> whiteList = null)
        {
            foreach (var range in bodyRanges)
            {
                var posNow = pos + dir * range;
                // Body cells listed in whiteList are not checked at all.
                if(whiteList == null || !whiteList.Contains(posNow))
                {
                    if (!CanStand(posNow, moveMask))
                        return false;
                }
            }

            return true;
        }

        public bool CanStand(Pos2d pos, int moveMask)
        {
            if (!InGround(pos))
            {
                return false;
            }

            // Fails when the cell holds any ground-type bit missing from moveMask. For example,
            // moveMask 3 against cell mask 5 leaves bit 4 set, so the cell is refused.
            if ((~moveMask & GroundMasks[pos.X, pos.Y]) != 0)
            {
                return false;
            }

            return true;
        }

        public bool InGround(Pos2d pos)
        {
            if (pos.X < 0 || pos.X >= Info.Size.X || pos.Y < 0 || pos.Y >= Info.Size.Y)
            {
                return false;
            }

            return true;
        }

        public bool FindNearCanStandPos(Pos2d targetPos, Direction dir, List<Pos2d> bodyRanges, int moveMask, int maxDist, out Pos2d resultPos, List<Pos2d> whiteList = null)
        {
            // A negative maxDist is replaced by a search radius of 10.
            if (maxDist < 0)
                maxDist = 10;

            // The target itself is tried first, so an open target returns without an outward
            // search.
            if (CanStand(targetPos, dir, bodyRanges, moveMask, whiteList))
            {
                resultPos = targetPos;
                return true;
            }

            // The wider search goes to MyMath.LoopOut with the same standing test.
            return MyMath.LoopOut(targetPos, maxDist, (pos, dist) =>
            {
                if (CanStand(pos, dir, bodyRanges, moveMask, whiteList))
                    return true;

                return false;
            }, out resultPos, true);
        }

        public override ushort GetOpCode()
        {
            return 5490;
        }
    }
}
