/*
 * Static math helpers. They cover clamping and lerp, random points on a circle in the XZ plane,
 * two progress-easing curves, and NaN or infinity checks. They also compute circle/segment and
 * segment/segment intersection parameters and run polygon tests in the XZ plane. PolCrossCol
 * builds on SegmentCross2D and PointInsidePolygon to classify how two polygons relate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
  public static class MathUtils
  {
    public static int Clamp(int val, int min, int max)
    {
      return System.Math.Max(min, System.Math.Min(max, val));
    }

    public static float Clamp(float val, float min, float max)
    {
      return System.Math.Max(min, System.Math.Min(max, val));
    }

    public static short Clamp(short val, short min, short max)
    {
      return System.Math.Max(min, System.Math.Min(max, val));
    }

    public static Vector3 Clamp(Vector3 val, Vector3 min, Vector3 max)
    {
      val.x = Clamp(val.x, min.x, max.x);
      val.y = Clamp(val.y, min.y, max.y);
      val.z = Clamp(val.z, min.z, max.z);
      return val;
    }

    public static float Lerp(float start, float end, float t)
    {
      // Clamping t keeps the result between start and end. For example, Lerp(2, 6, 0.25) gives
      // 4*0.25+2 = 3.
      return (end - start) * Clamp(t, 0, 1f) + start;
    }

    public static Vector2 ToXYVector2(this Vector3 vector)
    {
      return new Vector2(vector.x, vector.y);
    }

    public static Vector3 GetRandomPos(Vector3 pos, float dist = 1f)
    {
      var angle = RandomUtils.Range(0f, 2 * Mathf.PI);
      // The angle runs from +z towards +x, and y is kept. The result lies on a circle of radius
      // dist around pos.
      return pos + new Vector3(dist * (float)System.Math.Sin(angle), 0f, dist * (float)System.Math.Cos(angle));
    }

    public static Vector3 GetRandomPos(Vector3 pos, float minDist, float maxDist)
    {
      var dist = RandomUtils.Range(minDist, maxDist);
      return GetRandomPos(pos, dist);
    }


    /// <summary>
    /// 将匀速分布的进度值平滑化.
    /// 前smoothPart部分为先从匀速运动逐渐加速至2倍匀速的运动,中间为1倍匀速运动,
    /// 最后为smoothPart部分为从2倍匀速逐渐减速至匀速
    /// 
    /// </summary>
    /// <param name="percent"></param>
    /// <param name="smoothPart"></param>
    /// <returns></returns>
    public static float SmoothPercent(float percent, float smoothPart)
    {
      if (percent < 0) percent = 0;
      if (percent > 1) percent = 1;

      if (smoothPart < 0) smoothPart = 0;
      if (smoothPart > 1) smoothPart = 1;
      if (smoothPart == 0)
      {
        return percent;
      }

      // Each ramp lasts t1 = smoothPart/2. Speed rises linearly from 0 to b, stays at b, and then
      // falls back to 0, with k chosen so the result reaches 1. For example, smoothPart 0.5 gives
      // k≈5.33 and b≈1.33: percent 0.25 maps to ≈0.167 and 0.5 maps to 0.5.
      float t1 = smoothPart / 2, t2 = 1 - smoothPart;
      float k = 1 / (t1 - t1 * t1);
      float b = k * t1;

      if (percent <= t1)
      {
        return k * percent * percent / 2;
      }
      if (percent <= 1 - t1)
      {
        return k * t1 * t1 / 2 + b * (percent - t1);
      }

      // p counts from the start of the deceleration phase, because t1 + t2 equals 1 - t1.
      var p = percent - t1 - t2;
      return k * t1 * t1 / 2 + b * t2 + b * p - k * p * p / 2;
    }

    public static float SmoothPercent(float percent, float t1, float t2)
    {
      percent = System.Math.Min(System.Math.Max(percent, 0), 1f);
      t1 = System.Math.Min(System.Math.Max(t1, 0), 1f);
      // t2 is capped at 1 - t1, so the ease-in and ease-out phases never overlap.
      t2 = System.Math.Min(System.Math.Max(t2, 0), 1 - t1);

      // Normalises the peak speed so that the result at percent 1 is 1. A zero ease-in or ease-out
      // length leaves its acceleration at 0, since that phase is never entered.
      float speed = 1 / (1 - t1 / 2 - t2 / 2);
      float max = t2 > 0 ? speed / t2 : 0;
      float startMax = t1 > 0 ? speed / t1 : 0;
      // For example, t1=t2=0.2 gives speed 1.25 and startMax 6.25. Percent 0.2 then maps to 0.125,
      // and 0.5 maps to 0.125 + 1.25*0.3 = 0.5.
      if (percent <= t1)
      {
        return startMax * percent * percent / 2;
      }

      float middle = speed;
      float startAdjust = middle * t1 / 2;
      if (percent <= 1 - t2)
      {
        return startAdjust + middle * (percent - t1);
      }

      float endMax = middle * (1 - t1 - t2);
      float endRange = percent - (1 - t2);
      // Decelerates at rate max from speed down to 0 over the last t2, which adds speed*t2/2 and
      // brings the total to exactly 1.
      return startAdjust + endMax + (2 * middle - max * endRange) * endRange / 2;
    }

    public static bool IsValid(Vector3 v)
    {
      // Logs the offending value before returning false.
      if (float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z) || float.IsInfinity(v.x) || float.IsInfinity(v.y) ||
          float.IsInfinity(v.z))
      {
        LogUtils.Error("Vector3 not valid: " + v);
        return false;
      }

      return true;
    }

    public static bool IsValid(Quaternion q)
    {
      if (float.IsNaN(q.x) || float.IsNaN(q.y) || float.IsNaN(q.z) || float.IsNaN(q.w) || float.IsInfinity(q.x) ||
          float.IsInfinity(q.y) || float.IsInfinity(q.z) || float.IsInfinity(q.w))
      {
        LogUtils.Error("Quaternion not valid: " + q);
        return false;
      }

      return true;
    }

    /// <summary>
    /// 圆(p0,r)与线段(p1,p2)交点在线段上的时间
    /// </summary>
    /// <param name="t">0,1,2个数值,代表交点的位置</param>
    /// <returns></returns>
    public static void RoundCrossSegment(Vector2 p0, float r, Vector2 p1, Vector2 p2, out float[] t)
    {
      // Substitutes the point p1 + t*(p2-p1) into the circle equation, giving a*t² + b*t + c = 0.
      // The roots are not limited to 0..1. For example, p0=(0,0), r=1 and the segment (-2,0)-(2,0)
      // give t 0.75 and 0.25, which are the points (1,0) and (-1,0).
      float n = p2.x - p1.x, d = p1.x - p0.x;
      float a = n * n, b = 2 * n * d, c = d * d;

      n = p2.y - p1.y;
      d = p1.y - p0.y;
      a += n * n;
      b += 2 * n * d;
      c += d * d;
      c -= r * r;

      float delta = b * b - 4 * a * c;
      if (delta < 0)
      {
        t = new float[0];
        return;
      }

      if (delta == 0)
      {
        t = new float[1];
        t[0] = -b / (2f * a);
        return;
      }

      t = new float[2];
      var sqr = (float)System.Math.Sqrt(delta);
      t[0] = (-b + sqr) / (2f * a);
      t[1] = (-b - sqr) / (2f * a);
    }

    /// <summary>
    /// (1,p2-p1)和(3,p4-p3)是两条线段
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <param name="p4"></param>
    /// <param name="t1">线段1在交点处的时间</param>
    /// <param name="t2">线段2在交点处的时间</param>
    public static void SegmentCrossSegment(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out float t1, out float t2)
    {
      // Solves p1 + t1*(p2-p1) = p3 + t2*(p4-p3) by Cramer's rule. The segments actually meet only
      // when both t values lie in 0..1. Parallel segments make the denominator 0, so the float
      // division yields infinity or NaN.
      float a = p2.x - p1.x;
      float d = p4.x - p3.x;
      float b = p2.y - p1.y;
      float e = p4.y - p3.y;
      float c = p3.x - p1.x;
      float f = p3.y - p1.y;

      //求时间t1时，把t2代入第一条线段公式，求交点
      t1 = (d * f - c * e) / (d * b - a * e);
      t2 = (a * f - b * c) / (d * b - a * e);
    }

    /// <summary>
    /// 向量p是否在向量pol组成的多边形内
    /// </summary>
    /// <param name="pol"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public static bool PointInsidePolygon(Vector3[] pol, Vector3 p)
    {
      // Checks, in the XZ plane, that p is never strictly right of any edge, with points on an
      // edge counting as inside. This fits convex polygons of one winding. For example, the (x,z)
      // square (0,0),(0,1),(1,1),(1,0) contains (0.5,0.5), but the same square listed in reverse
      // order fails.
      for (int i = 0; i < pol.Length - 1; ++i)
      {
        int j = (i + 1);
        Vector3 pj = pol[i] - pol[j];
        Vector3 pp = p - pol[j];
        if (Cross2D(pj, pp) < 0)
          return false;
      }

      if (Cross2D(pol[pol.Length - 1] - pol[0], p - pol[0]) < 0)
        return false;
      return true;
    }

    /// <summary>
    /// Uses only x and z, ignoring y, as does Dot2D below.
    /// </summary>
    public static float Cross2D(Vector3 v1, Vector3 v2)
    {
      return v1.x * v2.z - v1.z * v2.x;
    }

    public static float Dot2D(Vector3 v1, Vector3 v2)
    {
      return v1.x * v2.x + v1.z * v2.z;
    }

    public static void Vertical2d(Vector3 v, out Vector3 v1, out Vector3 v2)
    {
      // Gives the two perpendiculars of v in the XZ plane, turned in opposite directions, with y
      // kept.
      v1 = new Vector3(v.z, v.y, -v.x);
      v2 = new Vector3(-v.z, v.y, v.x);
    }

    /// <summary>
    /// 线段交点求取（一个点、无交点、有交点三种情况）
    /// </summary>
    /// <param name="p1">特殊情况：两条线段重合且两条线段有两个及以上交点，会返回false</param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <param name="p4"></param>
    /// <param name="p0"></param>
    /// <returns></returns>
    public static bool SegmentCross2D(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, out Vector3 p0,
      bool crossP4 = true)
    {
      p0 = Vector3.zero;
      float s1, s2, s3, s4;
      // s1 and s2 are twice the signed areas of p3 and p4 against the line through p1 and p2, so
      // equal signs mean both points lie on one side. s3 does the same for p1 against the line
      // through p3 and p4, and s4 is derived from the other three without a second cross product.
      s1 = (p1.x - p3.x) * (p2.z - p3.z) - (p1.z - p3.z) * (p2.x - p3.x);
      s2 = (p1.x - p4.x) * (p2.z - p4.z) - (p1.z - p4.z) * (p2.x - p4.x);

      if (s1 * s2 > 0) return false;

      s3 = (p3.x - p1.x) * (p4.z - p1.z) - (p3.z - p1.z) * (p4.x - p1.x);
      s4 = s3 + s1 - s2;

      if (s3 * s4 > 0) return false;
      if (s1 == 0 && s2 == 0) return false;
      if (s1 == 0)
      {
        p0 = p3;
        return true;
      }

      if (s2 == 0)
      {
        // With crossP4 false, a hit exactly at p4 is dropped. In a polygon walk, that vertex is
        // the p3 of the next edge, so the hit is still reported there and counted only once.
        if (crossP4)
        {
          p0 = p4;
        }
        else
        {
          return false;
        }

        return true;
      }

      if (s3 == 0)
      {
        p0 = p1;
        return true;
      }

      if (s4 == 0)
      {
        p0 = p2;
        return true;
      }

      // Interpolates along segment 1 by the ratio of the areas. For example, the (x,z) segments
      // (0,0)-(2,0) and (1,-1)-(1,1) give s1=-2, s2=2 and s3=2, so p0=(1,0).
      p0 = p1 + s3 / (s2 - s1) * (p2 - p1);

      return true;
    }

    /// <summary>
    /// 求两个多边形的差集或并集；仅对完全相交或相离的两个多边形集合有效
    /// </summary>
    /// <param name="pol">多边形1</param>
    /// <param name="pol2">多边形2</param>
    /// <param name="crossList">相两者交点列表</param>
    /// <param name="edgeList">在1中每个交点相邻的边数-1的集合</param>
    /// <param name="inside">根据差集和并集的情况，如果只有两个多边形差集或并集中的一个，此属性才有效</param>
    /// <param name="outside">根据差集和并集的情况，如果只有两个多边形差集或并集中的一个，此属性才有效</param>
    public static void PolCrossCol(Vector3[] pol, Vector3[] pol2, out List<Vector3> crossList,
      out List<int> edgeList, out bool inside, out bool outside)
    {
      crossList = new List<Vector3>();
      edgeList = new List<int>();
      // Tests each edge of pol against every edge of pol2 and keeps at most two crossings per pol
      // edge. edgeList records, for each crossing, the index of the pol edge it lies on.
      for (int i = 0; i < pol.Length; ++i)
      {
        int next = (i == (pol.Length - 1)) ? 0 : (i + 1);
        int crossNum = 0;
        for (int j = 0; j < pol2.Length; ++j)
        {
          int next2 = (j == (pol2.Length - 1)) ? 0 : (j + 1);
          Vector3 result;
          if (SegmentCross2D(pol[i], pol[next], pol2[j], pol2[next2], out result, false))
          {
            crossList.Add(result);
            edgeList.Add(i);
            crossNum++;
            if (crossNum >= 2)
            {
              break;
            }
          }
        }
      }

      if (crossList.Count == 0)
      {
        // With no crossings, inside means pol's first vertex lies in pol2, and outside means
        // pol2's first vertex lies in pol. Both stay false when the polygons cross or are apart.
        if (PointInsidePolygon(pol2, pol[0]))
        {
          inside = true;
          outside = false;
          return;
        }

        if (PointInsidePolygon(pol, pol2[0]))
        {
          inside = false;
          outside = true;
          return;
        }
      }

      inside = false;
      outside = false;
    }
  }
}
