/*
 * Builds MapAreaSpawnerInfo objects from CSV rows in two phases. Initialize maps each of the eight
 * field names to its column position from the header and logs a warning for any column that is
 * absent. Process then reads each row through those positions and adds one filled object to the
 * inherited result list. Numbers go through int.Parse or float.Parse, Entitys and Weights are JSON
 * lists, and SpawnOnUnlock is a boolean.
 */
using System;
using System.Collections.Generic;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class MapAreaSpawnerInfoDeserializer : CsvDeserializer<MapAreaSpawnerInfo>
{
   /// <summary>
   /// Column positions in field order, MapId through SpawnOnUnlock, with -1 for a column the table
   /// lacks; Process must not run before Initialize allocates this.
   /// </summary>
   int[] indices;
   public override void Initialize(string[] columnNames)
   {
       indices = new int[8];
       indices[0] = Array.IndexOf(columnNames, "MapId");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"MapId");
       }
       indices[1] = Array.IndexOf(columnNames, "Area");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"Area");
       }
       indices[2] = Array.IndexOf(columnNames, "Percent");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"Percent");
       }
       indices[3] = Array.IndexOf(columnNames, "Entitys");
       if(indices[3] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"Entitys");
       }
       indices[4] = Array.IndexOf(columnNames, "Weights");
       if(indices[4] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"Weights");
       }
       indices[5] = Array.IndexOf(columnNames, "LevelMin");
       if(indices[5] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"LevelMin");
       }
       indices[6] = Array.IndexOf(columnNames, "LevelMax");
       if(indices[6] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"LevelMax");
       }
       indices[7] = Array.IndexOf(columnNames, "SpawnOnUnlock");
       if(indices[7] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapAreaSpawnerInfo),"SpawnOnUnlock");
       }
   }
    public override void Process(string[] columns)
    {
       MapAreaSpawnerInfo instance = new MapAreaSpawnerInfo();
       string cell;
       // An absent column or an empty cell leaves the field untouched. A malformed value throws,
       // and the row is not added.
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
            // Percent is parsed with the invariant culture's decimal separator.
            instance.Percent = float.Parse(cell, System.Globalization.CultureInfo.InvariantCulture);
       }
       if (indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]]))
       {
            // Doubled quotes from CSV escaping are turned back into single quotes so the text is
            // valid JSON; for example, [3,4] parses to a list of 3 and 4.
            instance.Entitys = Config.Helper.JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
       }
       if (indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]]))
       {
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
       if (indices[7] != -1 && !string.IsNullOrEmpty(cell = columns[indices[7]]))
       {
            // bool.Parse accepts True or False in any letter case; 1 or 0 throws FormatException.
            instance.SpawnOnUnlock = bool.Parse(cell);
       }
       result.Add(instance);
    }
}
