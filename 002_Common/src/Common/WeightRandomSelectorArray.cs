/*
 * Runs the same running-total weighted draw as WeightRandomSelector, but the ids are held in an
 * untyped Array and returned as object through GetValue.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Common
{
  public class WeightRandomSelectorArray
  {
    private int TotalWeight = 0;
    private List<int> WeightList;
    private Array IdList;

    private List<int> OriginWeightList;


    public WeightRandomSelectorArray(Array list, List<int> weightList)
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

    public object SelectByWeight()
    {
      return IdList.GetValue(SelectIndexByWeight());
    }

    public int SelectIndexByWeight()
    {
      int rand = RandomUtils.Range(0, WeightList[WeightList.Count - 1]);
      for (int i = 0; i < WeightList.Count; i++)
      {
        if (rand < WeightList[i])
        {
          return i;
        }
      }

      // The fallback uses the Array's length, so it lines up with the last weight only when both
      // have the same count.
      return IdList.Length - 1;
    }
  }
}
