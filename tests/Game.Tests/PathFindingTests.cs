using System.Collections.Generic;
using Common;
using Xunit;

namespace Game.Tests
{
    public class PathFindingTests
    {
        // 5x5 ground (mask 1) with a wall (mask 2) in column x=2, open only at the given rows.
        static int[,] Ground(params int[] openRows)
        {
            var masks = new int[5, 5];
            for (int x = 0; x < 5; x++)
                for (int y = 0; y < 5; y++)
                    masks[x, y] = x == 2 && System.Array.IndexOf(openRows, y) < 0 ? 2 : 1;
            return masks;
        }

        static void AssertSteps(List<Pos2d> path, int[,] masks)
        {
            for (int i = 1; i < path.Count; i++)
            {
                Assert.Equal(1, Pos2d.Distance(path[i - 1], path[i]));
                Assert.Equal(1, masks[path[i].X, path[i].Y]);
            }
        }

        [Fact]
        public void FindPath_GoesAroundObstacle()
        {
            var masks = Ground(4);
            var path = AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), null, 1, 0, true, null);

            Assert.Equal(new Pos2d(0, 0), path[0]);
            Assert.Equal(new Pos2d(4, 0), path[path.Count - 1]);
            Assert.Contains(new Pos2d(2, 4), path);
            Assert.Equal(13, path.Count);
            AssertSteps(path, masks);
        }

        [Fact]
        public void FindPath_BlockedTarget()
        {
            var masks = Ground(4);
            masks[4, 0] = 2;

            Assert.Null(AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), null, 1, 0, true, null));

            // Not precise: ends on the nearest reachable cell.
            var path = AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), null, 1, 0, false, null);
            Assert.Equal(new Pos2d(3, 0), path[path.Count - 1]);
            AssertSteps(path, masks);

            // A prefer distance of 1 makes the neighbour a real end; a wider mask walks through.
            Assert.Equal(new Pos2d(3, 0), AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), null, 1, 1, true, null)[^1]);
            Assert.Equal(5, AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), null, 3, 0, true, null).Count);
        }

        [Fact]
        public void FindPath_MultiCellBodyNeedsRoomForEveryCell()
        {
            var body = new List<Pos2d> { Pos2d.Zero, Pos2d.Forward };

            // A one-cell gap at the top row leaves no room for the second cell.
            Assert.Null(AStarUtils.FindPath(Ground(4), new Pos2d(0, 0), new Pos2d(4, 0), body, 1, 0, true, null));

            var masks = Ground(2, 3);
            var path = AStarUtils.FindPath(masks, new Pos2d(0, 0), new Pos2d(4, 0), body, 1, 0, true, null);
            Assert.Contains(new Pos2d(2, 2), path);
            Assert.DoesNotContain(new Pos2d(2, 3), path);
            AssertSteps(path, masks);
        }
    }
}
