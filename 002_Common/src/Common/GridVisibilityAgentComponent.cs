/*
 * Stores each map cell in one of three visibility states using two sets: a cell is in sight,
 * unlocked, or locked when it is in neither set. SetPosVisibility is the single writer. It keeps
 * each cell in at most one set, marks the component dirty and raises OnPosVisibilityUpdate with
 * the old and new states. Both sets are serialized.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class GridVisibilityAgentComponentInfo : EcComponentInfo
    {
    }

    /// <summary>
    /// 地图格子的可见性：视野内、已解锁（视野外）、未解锁
    /// </summary>
    [MessagePackObject]
    public class GridVisibilityAgentComponent : EcComponent<GridVisibilityAgentComponentInfo>
    {
        public delegate void PosVisibilityUpdateDel(Pos2d pos, PosVisibility preVi, PosVisibility vi);
        public event PosVisibilityUpdateDel OnPosVisibilityUpdate;

        [Key(0)]
        public HashSet<Pos2d> InSightPosSet = new HashSet<Pos2d>();
        [Key(1)]
        public HashSet<Pos2d> UnlockPosSet = new HashSet<Pos2d>();

        /// <summary>
        /// 视野内优先，其次已解锁，其余为未解锁
        /// </summary>
        public PosVisibility GetPosVisibility(Pos2d pos)
        {
            // If a cell were somehow in both sets, InSight would win because it is checked first.
            if (InSightPosSet.Contains(pos))
            {
                return PosVisibility.InSight;
            }
            if (UnlockPosSet.Contains(pos))
            {
                return PosVisibility.Unlock;
            }
            return PosVisibility.Lock;
        }

        public void SetPosVisibility(Pos2d pos, PosVisibility vi)
        {
            var preVi = GetPosVisibility(pos);
            // An unchanged state returns early, with no dirty mark and no event.
            if (preVi == vi)
            {
                return;
            }
            // Both sets are cleared before adding, so a cell never ends up in both; setting Lock
            // just leaves the cell in neither set.
            InSightPosSet.Remove(pos);
            UnlockPosSet.Remove(pos);
            if (vi == PosVisibility.InSight)
            {
                InSightPosSet.Add(pos);
            }
            else if (vi == PosVisibility.Unlock)
            {
                UnlockPosSet.Add(pos);
            }
            Dirty();
            if (OnPosVisibilityUpdate != null)
            {
                OnPosVisibilityUpdate(pos, preVi, vi);
            }
        }

        public override ushort GetOpCode()
        {
            return 3199;
        }
    }
}
