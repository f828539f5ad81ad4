/*
 * Turns the rows of a CSV table into MapAdventureSpawnerInfo objects. Initialize resolves the
 * seven expected column names to positions once per table and warns for each one it doesn't find.
 * Process uses those positions to fill one object per row and appends it to the inherited result
 * list. Plain cells are parsed as int or float, while Entitys and Weights hold JSON arrays.
 */
using System;
using System.Collections.Generic;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class MapAdventureSpawnerInfoDeserializer : CsvDeserializer<MapAdventureSpawnerInfo>
{
   /// <summary>
   /// Positions in field order MapId, Area, Percent, Entitys, Weights, LevelMin, LevelMax, where -1
   /// means the column is absent; null until Initialize runs.
   /// </summary>
   int[] indices;
   public override void Initialize(string[] columnNames)
   {
       indices = new int[7];
       indices[0] = Array.IndexOf(columnNames, "MapId");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"MapId");
       }
       indices[1] = Array.IndexOf(columnNames, "Area");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"Area");
       }
       indices[2] = Array.IndexOf(columnNames, "Percent");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"Percent");
       }
       indices[3] = Array.IndexOf(columnNames, "Entitys");
       if(indices[3] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"Entitys");
       }
       indices[4] = Array.IndexOf(columnNames, "Weights");
       if(indices[4] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"Weights");
       }
       indices[5] = Array.IndexOf(columnNames, "LevelMin");
       if(indices[5] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"LevelMin");
       }
       indices[6] = Array.IndexOf(columnNames, "LevelMax");
       if(indices[6] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAdventureSpawnerInfo),"LevelMax");
       }
   }
    public override void Process(string[] columns)
    {
       MapAdventureSpawnerInfo instance = new MapAdventureSpawnerInfo();
       string cell;
       // Each field is set only when its column exists and the cell is non-empty; otherwise it
       // keeps the value the constructor gave it.
       if (indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]]))
       {
            instance.MapId = int.Parse(cell);
       }
       if (indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]]))
       {
            instance.Area = int.Parse(cell);
       }
       if (indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]]))
       {
            // float.Parse uses the invariant culture's decimal separator.
            instance.Percent = float.Parse(cell, System.Globalization.CultureInfo.InvariantCulture);
       }
       if (indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]]))
       {
            // CSV escapes a quote inside a cell by doubling it, so doubled quotes are collapsed
            // before parsing; a cell such as [101,102] becomes the list 101, 102.
            instance.Entitys = Config.Helper.JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
       }
       if (indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]]))
       {
            // Weights is parsed the same way, separately from Entitys.
            instance.Weights = Config.Helper.JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
       }
       if (indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]]))
       {
            instance.LevelMin = int.Parse(cell);
       }
       if (indices[6] != -1 && !string.IsNullOrEmpty(cell = columns[indices[6]]))
       {
            instance.LevelMax = int.Parse(cell);
       }
       result.Add(instance);
    }
}
