/*
 * Picks an index or id by weight using running totals. A draw r selects the first index whose
 * total exceeds r. For example, weights 1,3,0,2 give totals 1,4,4,6. Then r=0 picks index 0, r
 * from 1 to 3 picks 1, and r of 4 or 5 picks 3, so the zero-weight entry is never chosen.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
  public class WeightRandomSelector
  {
    private int TotalWeight = 0;
    private List<int> WeightList;
    private List<int> IdList;

    private List<int> OriginWeightList;


    public WeightRandomSelector(List<int> list, List<int> weightList)
    {
      IdList = list;
      OriginWeightList = weightList;
      WeightList = new List<int>();
      foreach (var item in weightList)
      {
        TotalWeight += item;
        WeightList.Add(TotalWeight);
      }
    }

    /// <summary>
    /// This constructor leaves IdList null, so only the index-based methods work on the result.
    /// </summary>
    public WeightRandomSelector(List<int> weightList)
    {
      OriginWeightList = weightList;
      WeightList = new List<int>();
      foreach (var item in weightList)
      {
        TotalWeight += item;
        WeightList.Add(TotalWeight);
      }
    }

    public int SelectByWeight()
    {
      if (IdList.Count == 0)
      {
        return -1;
      }

      return IdList[SelectIndexByWeight()];
    }

    public int SelectIndexByWeight()
    {
      if (WeightList.Count == 0)
      {
        return -1;
      }

      int rand = RandomUtils.Range(0, WeightList[WeightList.Count - 1]);
      for (int i = 0; i < WeightList.Count; i++)
      {
        if (rand < WeightList[i])
        {
          return i;
        }
      }

      // A draw not below any running total falls back to the last index.
      return WeightList.Count - 1;
    }

    public int GetIndexByWeight()
    {
      // Unlike SelectIndexByWeight, this returns -1 when all weights are 0 or when the draw is not
      // below any running total.
      if (WeightList[WeightList.Count - 1] == 0)
      {
        return -1;
      }

      int rand = RandomUtils.Range(0, WeightList[WeightList.Count - 1]);
      for (int i = 0; i < WeightList.Count; i++)
      {
        if (rand < WeightList[i])
        {
          return i;
        }
      }

      return -1;
    }

    public int CalCountByWeight(int id, int totalAmount)
    {
      if (IdList.Count == 0)
      {
        return 0;
      }

      var index = IdList.IndexOf(id);
      // The share is truncated by integer division. For example, weights 1 and 3 with totalAmount
      // 10 give 30/4 = 7 for the id with weight 3.
      return totalAmount * OriginWeightList[index] / TotalWeight;
    }

    public List<int> GetAvailableIdList()
    {
      var list = new List<int>();
      for (int i = 0; i < IdList.Count; i++)
      {
        // Keeps ids with positive weight, in their original order.
        if (OriginWeightList[i] > 0)
        {
          list.Add(IdList[i]);
        }
      }

      return list;
    }
  }
}
