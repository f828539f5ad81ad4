/*
 * Serializable data for a network of line segments. Nodes hold a position and the indexes of the
 * lines touching them. Lines hold node indexes and a length. LNPos marks a point on one line.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
  [System.Serializable]
  public class LNPos
  {
    public Vector3 Pos;
    public int LineIndex;
  }

  [System.Serializable]
  public class LNMesh
  {
    public List<LNNode> NodeList = new List<LNNode>();
    public List<LNLine> LineList = new List<LNLine>();
  }

  [System.Serializable]
  public class LNLine
  {
    /// <summary>
    /// LineNavgation reads entries 0 and 1 as the two endpoints of the segment.
    /// </summary>
    public List<int> NodeIndexs;
    public float Length;
  }

  [System.Serializable]
  public class LNNode
  {
    public Vector3 Pos;
    public List<int> LineIndexs = new List<int>();
  }
}
