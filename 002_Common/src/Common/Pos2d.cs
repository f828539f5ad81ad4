/*
 * Integer grid cell or offset for stage and map positions, with vector add and subtract, Manhattan
 * and straight-line distance, a four-way facing from one cell to another, and rotation of an
 * offset by a Direction. Equality compares both coordinates. Its Key attributes make MessagePack
 * write it as the array [X, Y].
 */
using MessagePack;
using System;

namespace Common
{
    /// <summary>
    /// 格子坐标，X向右，Y向前（Forward）
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public struct Pos2d : IEquatable<Pos2d>
    {
        [Key(0)]
        public int X;
        [Key(1)]
        public int Y;

        public static readonly Pos2d Zero = new Pos2d(0, 0);
        public static readonly Pos2d Forward = new Pos2d(0, 1);
        public static readonly Pos2d Back = new Pos2d(0, -1);
        public static readonly Pos2d Left = new Pos2d(-1, 0);
        public static readonly Pos2d Right = new Pos2d(1, 0);

        public Pos2d(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// 曼哈顿长度
        /// </summary>
        public int Magnitude()
        {
            // Math.Abs throws OverflowException for int.MinValue, so a coordinate with that value
            // makes this throw.
            return Math.Abs(X) + Math.Abs(Y);
        }

        /// <summary>
        /// 曼哈顿距离
        /// </summary>
        public static int Distance(Pos2d l, Pos2d r)
        {
            // Example: (1,2) and (4,-2) differ by (-3,4), so the distance is 3 + 4 = 7.
            return (l - r).Magnitude();
        }

        /// <summary>
        /// 直线距离
        /// </summary>
        public static float RealDistance(Pos2d l, Pos2d r)
        {
            var dx = l.X - r.X;
            var dy = l.Y - r.Y;
            // Example: (0,0) to (3,4) gives sqrt(9 + 16) = 5.
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 从from看向to的朝向，取差值较大的轴，相等时取前后
        /// </summary>
        public static Direction LookDirection(Pos2d from, Pos2d to)
        {
            var off = to - from;
            // The strict comparison sends ties to the Y branch: from (0,0) to (3,-3) gives Down,
            // and to the same cell gives Up.
            if (Math.Abs(off.X) > Math.Abs(off.Y))
            {
                return off.X > 0 ? Direction.Right : Direction.Left;
            }
            return off.Y >= 0 ? Direction.Up : Direction.Down;
        }

        public static Pos2d operator +(Pos2d l, Pos2d r)
        {
            return new Pos2d(l.X + r.X, l.Y + r.Y);
        }

        public static Pos2d operator -(Pos2d l, Pos2d r)
        {
            return new Pos2d(l.X - r.X, l.Y - r.Y);
        }

        /// <summary>
        /// 按朝向旋转，与MyMath.Rotate一致：Left逆时针90度，Right顺时针90度
        /// </summary>
        public static Pos2d operator *(Direction dir, Pos2d pos)
        {
            // Up, and any other Direction value, falls through and returns pos unchanged. Example:
            // Left * (0,1) = (-1,0), Right * (0,1) = (1,0), Down * (0,1) = (0,-1).
            switch (dir)
            {
                case Direction.Down:
                    return new Pos2d(-pos.X, -pos.Y);
                case Direction.Left:
                    return new Pos2d(-pos.Y, pos.X);
                case Direction.Right:
                    return new Pos2d(pos.Y, -pos.X);
            }
            return pos;
        }

        public static bool operator ==(Pos2d l, Pos2d r)
        {
            return l.X == r.X && l.Y == r.Y;
        }

        public static bool operator !=(Pos2d l, Pos2d r)
        {
            return !(l == r);
        }

        public bool Equals(Pos2d other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            // A null or non-Pos2d argument returns false.
            return obj is Pos2d && this == (Pos2d)obj;
        }

        public override int GetHashCode()
        {
            // The multiplication wraps in an unchecked context. Example: (1,2) hashes to 397 ^ 2 =
            // 399.
            return (X * 397) ^ Y;
        }

        public override string ToString()
        {
            return $"({X},{Y})";
        }
    }
}
