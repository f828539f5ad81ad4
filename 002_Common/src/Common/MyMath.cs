/*
 * Grid helpers on Pos2d. LoopOut and GetLoopOutList expand outward from a center one ring at a
 * time in four directions, so ring i holds the cells at Manhattan distance i. LoopOut stops at the
 * first cell the callback accepts, while GetLoopOutList collects every cell. Other helpers scale a
 * cell into a block and rotate directions and vectors. Direction values outside the four handled
 * ones are logged as errors and returned unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
  public class MyMath
  {
    public delegate bool LoopOutCallback(Pos2d pos, int dist);

    /// <summary>
    /// 以center为中心向外逐层搜索直到搜索到满足条件的点
    /// </summary>
    /// <param name="center"></param>
    /// <param name="maxDist"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static bool LoopOut(Pos2d center, int maxDist, LoopOutCallback callback, out Pos2d resPos,
      bool includingCenter = true)
    {
      // Without a callback the search fails at once and reports the center.
      if (callback == null)
      {
        resPos = center;
        return false;
      }

      if (includingCenter)
      {
        // The search stops at the center if the callback accepts it.
        if (callback(center, 0))
        {
          resPos = center;
          return true;
        }
      }

      // The center is marked visited even when it is excluded, so it is never passed to the
      // callback in later rings.
      var hs = new HashSet<Pos2d>() { center };
      var frontLayer = new List<Pos2d>() { center };
      var nextLayer = new List<Pos2d>();

      // Ring i is passed to the callback with distance i. For example, maxDist 1 tests the four
      // neighbours, in FourDirs order.
      for (var i = 1; i <= maxDist; i++)
      {
        foreach (var curPos in frontLayer)
        {
          foreach (var dir in FourDirs)
          {
            var nextPos = curPos + dir;
            // HashSet.Add returns false for a cell seen before, so each cell is tested at most
            // once.
            if (!hs.Add(nextPos)) continue;
            if (callback(nextPos, i))
            {
              resPos = nextPos;
              return true;
            }

            nextLayer.Add(nextPos);
          }
        }

        // Swapping the lists reuses their storage instead of allocating a new list per ring.
        var temp = frontLayer;
        frontLayer = nextLayer;
        nextLayer = temp;
        nextLayer.Clear();
      }

      resPos = center;
      return false;
    }

    /// <summary>
    /// 以center为中心搜索maxDist范围内的所有点
    /// </summary>
    /// <param name="center"></param>
    /// <param name="maxDist"></param>
    /// <returns></returns>
    public static List<Pos2d> GetLoopOutList(Pos2d center, int maxDist, bool includingCenter = true)
    {
      var resList = new List<Pos2d>();
      if (includingCenter)
      {
        resList.Add(center);
      }

      var hs = new HashSet<Pos2d> { center };
      var frontLayer = new List<Pos2d> { center };
      var nextLayer = new List<Pos2d>();

      // Produces a diamond of cells. For example, maxDist 2 with the center included gives 1 + 4 +
      // 8 = 13 cells, and in general 2n(n+1)+1.
      for (var i = 1; i <= maxDist; i++)
      {
        foreach (var curPos in frontLayer)
        {
          foreach (var dir in FourDirs)
          {
            var nextPos = curPos + dir;
            if (!hs.Add(nextPos)) continue;
            nextLayer.Add(nextPos);
            resList.Add(nextPos);
          }
        }

        var temp = frontLayer;
        frontLayer = nextLayer;
        nextLayer = temp;
        nextLayer.Clear();
      }

      return resList;
    }

    public static List<Pos2d> ScalePos2d(Pos2d localPos, int size)
    {
      var res = new List<Pos2d>(size * size);
      // Covers a size-by-size block. Odd sizes are centered, while even sizes reach one cell
      // further on the positive side. For example, size 2 gives offsets 0..1 and size 4 gives
      // -1..2.
      if (size == 1)
      {
        res.Add(localPos);
        return res;
      }

      if (size == 0)
      {
        return res;
      }

      int range;
      if (size % 2 == 1)
      {
        range = (size - 1) / 2;
        for (var x = -range; x <= range; x++)
        {
          for (var y = -range; y <= range; y++)
          {
            res.Add(localPos + new Pos2d(x, y));
          }
        }

        return res;
      }

      range = size / 2;
      for (var x = -range + 1; x <= range; x++)
      {
        for (var y = -range + 1; y <= range; y++)
        {
          res.Add(localPos + new Pos2d(x, y));
        }
      }

      return res;
    }

    public static List<Pos2d> ScalePos2dList(List<Pos2d> list, int size)
    {
      // Blocks are concatenated in list order, and overlapping blocks keep their duplicate cells.
      var resList = new List<Pos2d>(list.Count * size * size);
      foreach (var pos in list)
      {
        resList.AddRange(ScalePos2d(pos, size));
      }

      return resList;
    }

    public static List<Pos2d> FourDirs = new List<Pos2d>
    {
      Pos2d.Forward,
      Pos2d.Left,
      Pos2d.Back,
      Pos2d.Right,
    };

    /// <summary>
    /// The four diagonals come first, then the four axis directions.
    /// </summary>
    public static List<Pos2d> EightDirs = new List<Pos2d>
    {
      new Pos2d(-1, -1),
      new Pos2d(1, 1),
      new Pos2d(-1, 1),
      new Pos2d(1, -1),
      Pos2d.Forward,
      Pos2d.Left,
      Pos2d.Back,
      Pos2d.Right,
    };

    /// <summary>
    /// Left turns (x,y) into (-y,x), so (1,0) becomes (0,1). Right turns (x,y) into (y,-x), so
    /// (1,0) becomes (0,-1).
    /// </summary>
    public static Vector2 Rotate(Vector2 pos, Direction dir)
    {
      switch (dir)
      {
        case Direction.Up:
          return pos;
        case Direction.Down:
          return new Vector2(-(pos).x, -(pos).y);
        case Direction.Left:
          return new Vector2(-(pos).y, (pos).x);
        case Direction.Right:
          return new Vector2((pos).y, -(pos).x);
        default:
          LogUtils.Error("Direction not supported:" + dir);
          break;
      }

      return pos;
    }

    public static Direction Inverse(Direction dir)
    {
      switch (dir)
      {
        case Direction.Up:
          return Direction.Down;
        case Direction.Down:
          return Direction.Up;
        case Direction.Left:
          return Direction.Right;
        case Direction.Right:
          return Direction.Left;

        default:
          LogUtils.Error("Direction not supported:" + dir);
          break;
      }

      return dir;
    }

    public static Direction Clockwise(Direction dir)
    {
      switch (dir)
      {
        case Direction.Up:
          return Direction.Right;
        case Direction.Down:
          return Direction.Left;
        case Direction.Left:
          return Direction.Up;
        case Direction.Right:
          return Direction.Down;
        default:
          LogUtils.Error("Direction not supported:" + dir);
          break;
      }

      return dir;
    }

    public static Direction AntiClockwise(Direction dir)
    {
      switch (dir)
      {
        case Direction.Up:
          return Direction.Left;
        case Direction.Down:
          return Direction.Right;
        case Direction.Left:
          return Direction.Down;
        case Direction.Right:
          return Direction.Up;
        default:
          LogUtils.Error("Direction not supported:" + dir);
          break;
      }

      return dir;
    }

    /// <summary>
    /// dir is treated as a relative turn: Up keeps sourceDir, Down reverses it, Right turns it
    /// clockwise and Left turns it anticlockwise. For example, Rotate(Left, Right) is Up.
    /// </summary>
    public static Direction Rotate(Direction sourceDir, Direction dir)
    {
      switch (dir)
      {
        case Direction.Up:
          return sourceDir;
        case Direction.Down:
          return Inverse(sourceDir);
        case Direction.Right:
          return Clockwise(sourceDir);
        case Direction.Left:
          return AntiClockwise(sourceDir);
        default:
          LogUtils.Error("Direction not supported:" + dir);
          break;
      }

      return sourceDir;
    }
  }
}
