/*
 * Finds routes over an LNMesh. SamplePosition snaps a point to the nearest segment, comparing
 * distances in the XY plane. CalcPath snaps both ends and then runs a best-first search over
 * nodes. A linked list kept sorted by InsertLeaf acts as the priority queue, ordered by length
 * travelled plus straight-line distance to the snapped target. Each StepInfo links back to its
 * predecessor, so the node chain can be rebuilt once a node touching the target's line is
 * expanded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
  public class LineNavgation
  {
    /// <summary>
    /// Tolerance added to maxDist, so a line lying exactly at the limit still counts.
    /// </summary>
    public const float Epsilon = 0.001f;

    /// <summary>
    /// 求一个点相对路线网络最近的位置
    /// </summary>
    /// <returns></returns>
    public static LNPos SamplePosition(LNMesh mesh, Vector3 sourcePos, float maxDist = -1)
    {
      // A negative maxDist means no limit. If no line qualifies, the result keeps LineIndex -1 and
      // the unchanged source position.
      var minDist = float.MaxValue;
      var resPos = sourcePos;
      var resInex = -1;
      for (int i = 0; i < mesh.LineList.Count; i++)
      {
        var line = mesh.LineList[i];
        var nearPos = CalcNearPos(mesh.NodeList[line.NodeIndexs[0]].Pos, mesh.NodeList[line.NodeIndexs[1]].Pos,
                                  sourcePos);
        // The nearest point is found in 3D, but lines are compared only by their x and y distance.
        var dist = DistanceXY(sourcePos, nearPos);
        if (dist < minDist)
        {
          if (maxDist < 0 || dist < maxDist + Epsilon)
          {
            minDist = dist;
            resPos = nearPos;
            resInex = i;
          }
        }
      }

      return new LNPos { LineIndex = resInex, Pos = resPos };
    }

    private static float DistanceXY(Vector3 v1, Vector3 v2)
    {
      return Vector2.Distance(v1, v2);
    }

    /// <summary>
    /// 计算两个点在路线网络中的路径
    /// </summary>
    /// <param name="mesh">导航网络</param>
    /// <param name="sourcePos">起始位置</param>
    /// <param name="targetPos">目标位置</param>
    /// <returns></returns>
    public static List<Vector3> CalcPath(LNMesh mesh, Vector3 sourcePos, Vector3 targetPos, bool fixTargetPos = true)
    {
      var sourceLNPos = SamplePosition(mesh, sourcePos);
      var targetLNPos = SamplePosition(mesh, targetPos);
      var path = new List<Vector3> { sourcePos };
      if (fixTargetPos)
      {
        path.Add(targetLNPos.Pos);
      }
      else
      {
        path.Add(targetPos);
      }

      // Both points sit on the same line, so the path is just source then target and no search
      // runs.
      if (sourceLNPos.LineIndex == targetLNPos.LineIndex)
      {
        return path;
      }

      // Nodes are marked when seeded or expanded, so each node is expanded at most once.
      var mapHas = new HashSet<int>();
      var list = new LinkedList<StepInfo>();
      // Seeds both endpoints of the source line. Each seed's cost runs from the snapped source
      // point, and its prediction adds the straight distance to the snapped target.
      foreach (var nodeIndex in mesh.LineList[sourceLNPos.LineIndex].NodeIndexs)
      {
        var node = mesh.NodeList[nodeIndex];
        var dist1 = Vector3.Distance(sourceLNPos.Pos, node.Pos);
        var dist2 = dist1 + Vector3.Distance(node.Pos, targetLNPos.Pos);
        var curStep = new StepInfo(dist1, dist2, nodeIndex, sourceLNPos.LineIndex, null);
        InsertLeaf(list, curStep);
        mapHas.Add(nodeIndex);
      }

      StepInfo lastStep = null;
      while (list.Count > 0)
      {
        var curStep = list.First.Value;
        lastStep = curStep;
        list.RemoveFirst();
        // Seeds are exempt because they were marked on insertion. A node can be queued several
        // times, but only its first pop, the one with the lowest prediction, is expanded.
        if (curStep.PreStep != null && !mapHas.Add(curStep.NodeIndex)) continue;
        bool over = false;
        foreach (var lineIndex in mesh.NodeList[curStep.NodeIndex].LineIndexs)
        {
          if (curStep.LineIndex == lineIndex) continue;
          // A node on the target's line ends the search, since the final leg runs straight along
          // that line to the target.
          if (lineIndex == targetLNPos.LineIndex)
          {
            over = true;
            break;
          }

          var line = mesh.LineList[lineIndex];
          var otherNode = OtherNode(line, curStep.NodeIndex);
          if (mapHas.Contains(otherNode)) continue;
          var otherNodeOb = mesh.NodeList[otherNode];
          // Uses the stored line Length, not a distance computed from the node positions.
          var dist1 = curStep.CurValue + line.Length;
          var dist2 = dist1 + Vector3.Distance(otherNodeOb.Pos, targetLNPos.Pos);
          var nextStep = new StepInfo(dist1, dist2, otherNode, lineIndex, curStep);
          InsertLeaf(list, nextStep);
        }

        if (over) break;
      }

      while (lastStep != null)
      {
        // Walking back from the last step and inserting each node at index 1 leaves the nodes in
        // forward order between the source and the target.
        path.Insert(1, mesh.NodeList[lastStep.NodeIndex].Pos);
        lastStep = lastStep.PreStep;
      }

      LogUtils.Warn("path:"+JsonUtils.ToJson(path));
      return path;
    }

    private static int OtherNode(LNLine line, int nodeIndex)
    {
      // Returns the second endpoint if nodeIndex is the first one, and the first endpoint
      // otherwise.
      if (line.NodeIndexs[0] == nodeIndex) return line.NodeIndexs[1];
      return line.NodeIndexs[0];
    }

    private static void InsertLeaf(LinkedList<StepInfo> list, StepInfo step)
    {
      var insert = false;
      for (var cur = list.First; cur != null; cur = cur.Next)
      {
        // Uses a strict comparison, so a step whose prediction ties with existing entries goes
        // after them, and ties are popped first in, first out.
        if (cur.Value.PredictValue > step.PredictValue)
        {
          list.AddBefore(cur, step);
          insert = true;
          break;
        }
      }

      if (!insert)
      {
        list.AddLast(step);
      }
    }

    /// <summary>
    /// 求线段上离指定点最近的位置
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private static Vector3 CalcNearPos(Vector3 p1, Vector3 p2, Vector3 pos)
    {
      var dir = p2 - p1;
      var vec = pos - p1;
      // mult is the projection of pos onto the segment, as a fraction of its length, clamped to
      // the endpoints. For example, p1=(0,0,0), p2=(2,0,0) and pos=(1,1,0) give dot=2,
      // sqrMagnitude=4 and mult=0.5, so the result is (1,0,0).
      var mult = Vector3.Dot(dir, vec) / dir.sqrMagnitude;
      if (mult <= 0) return p1;
      if (mult >= 1) return p2;
      return p1 + dir * mult;
    }
  }

  public class StepInfo
  {
    /// <summary>
    /// CurValue is the line length accumulated from the snapped source, and PredictValue adds the
    /// straight distance to the target. LineIndex is the line used to arrive at NodeIndex, and
    /// PreStep is the step it came from.
    /// </summary>
    public float CurValue;
    public float PredictValue;
    public int NodeIndex;
    public int LineIndex;
    public StepInfo PreStep;

    public StepInfo(float curValue, float predictValue, int nodeIndex, int lineIndex, StepInfo preStep)
    {
      CurValue = curValue;
      PredictValue = predictValue;
      NodeIndex = nodeIndex;
      LineIndex = lineIndex;
      PreStep = preStep;
    }
  }
}
