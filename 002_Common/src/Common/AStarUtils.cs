/*
 * Runs A* search on a grid for a body that may cover several cells. FindPath keeps its open list
 * as a binary heap: HeapPush and HeapPop order it with Less. It tests each neighbour with CanStand
 * and stops at the first expanded cell that IsEnd accepts, then rebuilds the route through Parent
 * links in BuildPath. A cheaper route to a known cell does not update the old node in place; it
 * pushes a new Node, and the closed set throws away the stale copy when it comes out of the heap.
 * It also tracks the best expanded cell, so a fallback path exists when no end is found.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 格子地图上的A*寻路，四方向，每步代价1
    /// </summary>
    public static class AStarUtils
    {
        /// <summary>
        /// 返回true表示pos可以作为终点
        /// </summary>
        public delegate bool CheckEndDel(Pos2d pos);

        /// <summary>
        /// Search record for one cell. G is the number of steps from src, H is the heuristic, Order
        /// is the push sequence used as the last tie-break, and Parent is the previous node on the
        /// route.
        /// </summary>
        private class Node
        {
            public Pos2d Pos;
            public int G;
            public int H;
            public int Order;
            public Node Parent;
        }

        /// <summary>
        /// 从src寻路到dst，返回的路径首个为src，最后一个为终点。
        /// masks: 每格的地面掩码，某格有moveMask以外的位即不可站立；body: 身体各格相对偏移（已按朝向转好），
        /// 每格都要可站立，起点时身体所在的格子不算阻挡。
        /// 终点：有checkEnd时由它判断，否则与dst的曼哈顿距离不超过preferDist。
        /// 找不到终点时，preciseTarget为true返回null，否则返回到离dst最近的可达格的路径。
        /// </summary>
        public static List<Pos2d> FindPath(int[,] masks, Pos2d src, Pos2d dst, List<Pos2d> body, int moveMask, int preferDist, bool preciseTarget, CheckEndDel checkEnd)
        {
            // A null or empty body falls back to Const.DefRange, so CanStand always has at least
            // the cells of that range to check.
            if (body == null || body.Count == 0)
            {
                body = Const.DefRange;
            }
            // These are the cells the body covers at src. CanStand skips their masks, so the mover
            // is not blocked by the cells it already stands on.
            var selfCells = new HashSet<Pos2d>();
            foreach (var off in body)
            {
                selfCells.Add(src + off);
            }

            var open = new List<Node>();
            var nodeDict = new Dictionary<Pos2d, Node>();
            // closed holds the positions already expanded; nodeDict holds the cheapest node pushed
            // so far for each position.
            var closed = new HashSet<Pos2d>();
            int order = 0;

            // The start node is never checked with CanStand; it is only placed in the heap.
            var start = new Node { Pos = src, G = 0, H = Heuristic(src, dst, preferDist), Order = order++ };
            nodeDict.Add(src, start);
            HeapPush(open, start);
            Node best = start;

            while (open.Count > 0)
            {
                var cur = HeapPop(open);
                // A position can sit in the heap several times. Copies of one position share the
                // same H, so the copy with the lowest G has the lowest f and comes out first;
                // every later copy is skipped here.
                if (!closed.Add(cur.Pos))
                {
                    continue;
                }

                // The start is tested like any other node, so if src already counts as an end, the
                // path is just [src].
                if (IsEnd(cur.Pos, dst, preferDist, checkEnd))
                {
                    return BuildPath(cur);
                }

                //离目标最近的，距离相同取步数少的
                int curDist = Pos2d.Distance(cur.Pos, dst);
                int bestDist = Pos2d.Distance(best.Pos, dst);
                // Example: a cell at distance 2 reached in 5 steps replaces a best at distance 2
                // reached in 7 steps; a cell at distance 3 never replaces either of them.
                if (curDist < bestDist || curDist == bestDist && cur.G < best.G)
                {
                    best = cur;
                }

                foreach (var dir in MyMath.FourDirs)
                {
                    var next = cur.Pos + dir;
                    if (closed.Contains(next))
                    {
                        continue;
                    }
                    if (!CanStand(masks, next, body, moveMask, selfCells))
                    {
                        continue;
                    }

                    int g = cur.G + 1;
                    Node node;
                    // Skip next when a node already reaches it in at most g steps; only a strictly
                    // shorter route adds a new heap entry.
                    if (nodeDict.TryGetValue(next, out node) && node.G <= g)
                    {
                        continue;
                    }
                    //更短的路径重新入堆，旧的出堆时被closed跳过
                    node = new Node { Pos = next, G = g, H = Heuristic(next, dst, preferDist), Order = order++, Parent = cur };
                    nodeDict[next] = node;
                    HeapPush(open, node);
                }
            }

            // The open list is exhausted without reaching any end.
            if (preciseTarget)
            {
                return null;
            }
            // best starts as the start node, so this never returns null; when nothing else is
            // reachable the path is [src].
            return BuildPath(best);
        }

        private static bool IsEnd(Pos2d pos, Pos2d dst, int preferDist, CheckEndDel checkEnd)
        {
            if (checkEnd != null)
            {
                return checkEnd(pos);
            }
            return Pos2d.Distance(pos, dst) <= preferDist;
        }

        private static int Heuristic(Pos2d pos, Pos2d dst, int preferDist)
        {
            // The distance is reduced by preferDist and floored at zero, and a negative preferDist
            // counts as 0. Example: distance 7 with preferDist 2 gives 5; distance 1 with
            // preferDist 2 gives 0. When checkEnd is given, the heuristic still aims at dst.
            int h = Pos2d.Distance(pos, dst) - (preferDist > 0 ? preferDist : 0);
            return h > 0 ? h : 0;
        }

        private static bool CanStand(int[,] masks, Pos2d pos, List<Pos2d> body, int moveMask, HashSet<Pos2d> selfCells)
        {
            foreach (var off in body)
            {
                var cell = pos + off;
                // A body cell outside the masks array makes the whole placement invalid, even if
                // every other cell is free.
                if (cell.X < 0 || cell.Y < 0 || cell.X >= masks.GetLength(0) || cell.Y >= masks.GetLength(1))
                {
                    return false;
                }
                if (selfCells.Contains(cell))
                {
                    continue;
                }
                // The cell is blocked when its mask has any bit outside moveMask. Example:
                // moveMask 0b011 with mask 0b101 leaves bit 0b100, so the cell is blocked; mask
                // 0b010 passes.
                if ((~moveMask & masks[cell.X, cell.Y]) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static List<Pos2d> BuildPath(Node end)
        {
            var path = new List<Pos2d>();
            // Walks Parent links from the end back to the start, then reverses the list so that
            // src comes first.
            for (var node = end; node != null; node = node.Parent)
            {
                path.Add(node.Pos);
            }
            path.Reverse();
            return path;
        }

        //f小的优先，相同时h小的优先，再相同时先入的优先
        private static bool Less(Node l, Node r)
        {
            int lf = l.G + l.H;
            int rf = r.G + r.H;
            if (lf != rf)
            {
                return lf < rf;
            }
            if (l.H != r.H)
            {
                return l.H < r.H;
            }
            return l.Order < r.Order;
        }

        private static void HeapPush(List<Node> heap, Node node)
        {
            heap.Add(node);
            int i = heap.Count - 1;
            while (i > 0)
            {
                // Sift-up in an array heap: the parent of i is at (i-1)/2 and its children are at
                // 2i+1 and 2i+2. A new node climbs while Less ranks it before its parent.
                int parent = (i - 1) / 2;
                if (!Less(heap[i], heap[parent]))
                {
                    break;
                }
                var temp = heap[i];
                heap[i] = heap[parent];
                heap[parent] = temp;
                i = parent;
            }
        }

        private static Node HeapPop(List<Node> heap)
        {
            // Requires a non-empty heap. The last element moves to the root and sifts down. With
            // one element, the root is removed and the loop stops at once because there are no
            // children.
            var top = heap[0];
            int last = heap.Count - 1;
            heap[0] = heap[last];
            heap.RemoveAt(last);
            int i = 0;
            while (true)
            {
                int l = i * 2 + 1;
                int r = l + 1;
                int min = i;
                if (l < heap.Count && Less(heap[l], heap[min]))
                {
                    min = l;
                }
                if (r < heap.Count && Less(heap[r], heap[min]))
                {
                    min = r;
                }
                if (min == i)
                {
                    break;
                }
                var temp = heap[i];
                heap[i] = heap[min];
                heap[min] = temp;
                i = min;
            }
            return top;
        }
    }
}
