/*
 * Answers movement questions for a grid entity. It queries the ground component with the entity's
 * position, facing, body offsets and MoveMask, which Awake copies from the info. CalcAllMovablePos
 * lists the standable cells within the MoveDist prop. FindNearCanStandPos hands the nearest-cell
 * search to the ground and falls back to the current position. FindNearCanStandPosLinked walks
 * outward from the current cell, taking only standable neighbours that come closer to the target,
 * and returns the reached cell nearest the target. Awake must run first, because it fills PropComp
 * and GridGround.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class GridMoverComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Default mask, copied into the component's MoveMask by Awake.
        /// </summary>
        public int MoveMask = 1;
    }

    [MessagePackObject]
    [Require(typeof(PropComponent))]
    public partial class GridMoverComponent : EcComponent<GridMoverComponentInfo>
    {
        private int _MoveMask;

        private PropComponent PropComp;
        private GridGroundComponent GridGround;

        [Key(0)]
        public int MoveMask
        {
            get => _MoveMask;
            set { _MoveMask = value; Dirty(); }
        }

        public override void Awake()
        {
            // Writes the backing field directly, so waking does not call Dirty.
            _MoveMask = Info.MoveMask;
            PropComp = GetComponent<PropComponent>();
            GridGround = Container.RootEntity.GetComponent<GridGroundComponent>();
        }

        public List<Pos2d> FindPath(Pos2d targetPos, int preferDist, bool preciseTarget, AStarUtils.CheckEndDel checkEndDel = null)
        {
            // Converts each body offset with LocalToWorldDir, so the path search checks the
            // footprint as currently oriented.
            List<Pos2d> posAllowList = new List<Pos2d>(GridTransform.Info.BodyRanges.Count);
            foreach (var posOff in GridTransform.Info.BodyRanges)
            {
                posAllowList.Add(GridTransform.LocalToWorldDir(posOff));
            }
            return GridGround.FindPath(GridTransform.Pos, targetPos, posAllowList, MoveMask, preferDist, preciseTarget, checkEndDel);
        }

        public bool CanStand(Pos2d pos)
        {
            return GridTransform.GridGround.CanStand(pos, GridTransform.Direction, GridTransform.Info.BodyRanges, MoveMask, GridTransform.RangeList);
        }

        public List<Pos2d> CalcAllMovablePos()
        {
            // Truncates the MoveDist prop to an int; for example, 3.7 becomes 3.
            int maxMoveDist = (int)PropComp.GetProp(PropType.MoveDist);
            return CalcAllMovablePos(GridTransform.Pos, maxMoveDist);
        }

        /// <summary>
        /// Tests every offset in the square of side 2*moveDist+1 and keeps those whose Magnitude is
        /// at most moveDist and whose cell passes CanStand; for example, moveDist 2 tests 25
        /// offsets. The center is added first, whether or not it can be stood on.
        /// </summary>
        public List<Pos2d> CalcAllMovablePos(Pos2d center, int moveDist)
        {
            List<Pos2d> posList = new List<Pos2d>() { center };

            for (int x = -moveDist; x <= moveDist; x++)
            {
                for (int y = -moveDist; y <= moveDist; y++)
                {
                    Pos2d off = new Pos2d(x, y);

                    if (off.Magnitude() <= moveDist)
                    {
                        Pos2d pos = center + off;
                        if (CanStand(pos))
                        {
                            posList.Add(pos);
                        }
                    }
                }
            }
            return posList;
        }

        public Pos2d FindNearCanStandPos(Pos2d targetPos, int maxDist)
        {
            // If the ground finds no standable cell within maxDist, the current position is
            // returned.
            if (GridTransform.GridGround.FindNearCanStandPos(targetPos, GridTransform.Direction, GridTransform.Info.BodyRanges, MoveMask, maxDist, out var result, GridTransform.RangeList))
            {
                return result;
            }
            return GridTransform.Pos;
        }

        /// <summary>
        /// Expands in rounds from the current cell. Each frontier cell tries its eight neighbours
        /// and keeps those not seen before, strictly closer to the target by RealDistance, and
        /// standable. A cell that keeps none is a dead end and becomes a candidate. After maxDist
        /// rounds the remaining frontier also becomes candidates. With maxDist below 1 the current
        /// position is returned.
        /// </summary>
        public Pos2d FindNearCanStandPosLinked(Pos2d targetPos, int maxDist)
        {
            List<Pos2d> resultList = new List<Pos2d>();
            // Shared by all rounds, so each neighbour is considered at most once.
            HashSet<Pos2d> set = new HashSet<Pos2d>();
            List<Pos2d> stack1 = new List<Pos2d>() { GridTransform.Pos };
            List<Pos2d> stack2 = new List<Pos2d>();
            for (int dist = 1; dist <= maxDist; dist++)
            {
                foreach (var curPos in stack1)
                {
                    bool next = false;
                    float maxDistLimit = Pos2d.RealDistance(curPos, targetPos);
                    foreach (var dir in MyMath.EightDirs)
                    {
                        Pos2d nextPos = curPos + dir;
                        if (set.Add(nextPos) && Pos2d.RealDistance(nextPos, targetPos) < maxDistLimit && CanStand(nextPos))
                        {
                            next = true;
                            stack2.Add(nextPos);
                        }
                    }
                    if (!next)
                    {
                        resultList.Add(curPos);
                    }
                }
                // Swaps the two lists so the new frontier is expanded next, and the old buffer is
                // cleared for reuse.
                var temp = stack1;
                stack1 = stack2;
                stack2 = temp;
                stack2.Clear();
            }
            resultList.AddRange(stack1);

            // Keeps the candidate nearest the target, and the first one on ties; for example,
            // candidates at 3.0 and 1.4 give the one at 1.4.
            float minDist = float.MaxValue;
            Pos2d result = GridTransform.Pos;
            foreach (var pos in resultList)
            {
                float dist = Pos2d.RealDistance(pos, targetPos);
                if (dist < minDist)
                {
                    minDist = dist;
                    result = pos;
                }
            }
            return result;
        }

        public override ushort GetOpCode()
        {
            return 8374;
        }
    }
}
