/*
 * Places an entity on the grid by an origin cell and a facing, and keeps RangeList, the world
 * cells its body covers, in step with both. Assigning Pos or Direction rebuilds RangeList, marks
 * the component dirty and raises an update event. A Pos change also leaves and re-enters the
 * GridGroundComponent found on the container's root entity. Start registers with that ground and
 * End unregisters, so the root entity must carry the ground before Start.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class  GridTransformComponentInfo:EcComponentInfo
    {
        /// <summary>
        /// Body cells relative to the origin; each is passed through Direction and added to Pos to
        /// form RangeList.
        /// </summary>
        public List<Pos2d> BodyRanges;
        //以左下角为中心，方便移动
        //浮点精度，会导致GameFrame不唯一
        public Vector2 RealCenter;
        public GroundType GroundType;

    }

    [MessagePackObject]
    public class GridTransformComponent : EcComponent<GridTransformComponentInfo>
    {
        public delegate void PosUpdatedDel(GridTransformComponent transform, Pos2d prePos);
        public delegate void DirUpdatedDel(GridTransformComponent transform, Direction preDir);

        public event PosUpdatedDel OnPosUpdated;
        public event DirUpdatedDel OnDirUpdated;

        [IgnoreMember]
        [JsonIgnore]
        public List<Pos2d> RangeList = new List<Pos2d>();

        /// <summary>
        /// Serialized backing field; writing it directly skips the range rebuild, the ground update
        /// and the events.
        /// </summary>
        [Key(0)]
        public Pos2d _Pos;
        [Key(1)]
        public Direction _Direction;

        private GridGroundComponent _GridGround;
        [IgnoreMember]
        [JsonIgnore]
        public Pos2d Pos
        {
            get
            {
                return _Pos;
            }

            set
            {
                // An equal position returns early, so no event fires and the ground is not
                // touched.
                if (_Pos == value)
                {
                    return;
                }

                // LeavePos runs before the position changes and EnterPos runs after RangeList is
                // rebuilt, so the component passed in carries its old placement on leave and its
                // new one on enter.
                if (GridGround != null)
                {
                    GridGround.LeavePos(this);
                }

                var prePos = Pos;
                _Pos = value;
                UpdateRangeList();
                Dirty();

                if (GridGround != null)
                {
                    GridGround.EnterPos(this);
                }

                if (OnPosUpdated != null)
                {
                    OnPosUpdated(this, prePos);
                }
            }
        }
        [IgnoreMember]
        [JsonIgnore]
        public  GridGroundComponent GridGround
        {
            get
            {
                // Looked up lazily and cached; it stays null while there is no container or no
                // ground on the root entity, and each access retries until one is found.
                if (_GridGround == null && Container!=null)
                {
                    _GridGround = Container.RootEntity.GetComponent<GridGroundComponent>();
                }
                return _GridGround;
            }
        }
        [IgnoreMember]
        [JsonIgnore]
        public Direction Direction
        {
            get
            {
                return _Direction;
            }

            set
            {
                if (_Direction == value)
                {
                    return;
                }


                var preDir = this.Direction;
                _Direction = value;
                UpdateRangeList();
                Dirty();

                if (OnDirUpdated != null)
                {
                    OnDirUpdated(this, preDir);
                }
            }
        }

        public override void Awake()
        {
            base.Awake();
            // Builds RangeList from the deserialized Pos and Direction, because no setter has run
            // yet.
            UpdateRangeList();
            //range列表有滞后


        }

        public override void Start()
        {
            GridGround.AddTransform(this);
        }
        public override void End(MySerializable userData)
        {
            
            GridGround.RemoveTransform(this);
        }
        public void TurnTo(Direction dir)
        {
            if (Direction == dir)
            {
                return;
            }
            // Shifts the stored origin by CalcOriginOffset while Direction still holds the old
            // facing. The Direction assignment that follows then rebuilds RangeList, dirties the
            // component and raises OnDirUpdated.
            _Pos =_Pos+ CalcOriginOffset(Info.RealCenter, Direction, dir);
            Direction = dir;
        }
        //origin的计算方法，以origin的两个物理中心在固定旋转下offset相同即可
        public static Pos2d CalcOriginOffset(Vector2 realCenter, Direction preDir, Direction targetDir)
        {
            if (preDir == targetDir)
            {
                return Pos2d.Zero;
            }
            var pre = MyMath.Rotate(realCenter, preDir);
            var post = MyMath.Rotate(realCenter, targetDir);
            var preOffset = pre - post;
            return new Pos2d((int)System.Math.Round(preOffset.x), (int)System.Math.Round(preOffset.y));
        }
        public void TurnTo(Pos2d pos)
        {
            // No facing can be derived from the same cell, so the call does nothing.
            if (pos == Pos)
            {
                return;
            }
            var dir = Pos2d.LookDirection(Pos, pos);
            TurnTo(dir);
        }
        public Pos2d LocalToWorldPos(Pos2d pos)
        {
            // The local offset is passed through Direction and then translated by the origin Pos.
            return Pos + Direction * pos;
        }
        public Pos2d LocalToWorldDir(Pos2d pos)
        {
            return Direction * pos;
        }
        //检测pos是否在body内
        public bool InRange(Pos2d pos)
        {
            
            // Linear search over the cached RangeList, so the result reflects the last Pos or
            // Direction assignment.
            return RangeList.Contains(pos);
        }
        //在body内或者挨着body
        public bool NextToRange(Pos2d pos)
        {
            // True when pos is a body cell or lies orthogonally next to one; diagonal neighbours
            // don't count.
            if (InRange(pos))
            {
                return true;
            }
            if (InRange(pos + Pos2d.Forward))
            {
                return true;
            }
            if (InRange(pos + Pos2d.Back))
            {
                return true;
            }
            if (InRange(pos + Pos2d.Left))
            {
                return true;
            }
            if (InRange(pos + Pos2d.Right))
            {
                return true;
            }

            return false;
        }
        private void UpdateRangeList()
        {
            // The list is refilled in place, so outside references to RangeList stay valid. Info
            // must be bound first because BodyRanges is read from it.
            RangeList.Clear();
            
            foreach (var range in Info.BodyRanges)
            {
                RangeList.Add(Pos+ LocalToWorldDir(range));
            }
            
        }

        public override ushort GetOpCode()
        {
            return 38858;
        }
    }

}
