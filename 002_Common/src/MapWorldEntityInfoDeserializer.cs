/*
 * Converts CSV rows into MapWorldEntityInfo objects. Initialize records where the Index, EntityId,
 * EntityType, Progress and CompleteState columns sit in the header. Process reads each row at
 * those positions, parsing ints and a WorldEntityType enum, then appends the object to the
 * inherited result list.
 */
using System;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class MapWorldEntityInfoDeserializer : CsvDeserializer<MapWorldEntityInfo>
{
   /// <summary>
   /// Holds -1 for a column the header lacks. It is allocated only by Initialize, which must run
   /// first.
   /// </summary>
   int[] indices;
   public override void Initialize(string[] columnNames)
   {
       indices = new int[5];
       indices[0] = Array.IndexOf(columnNames, "Index");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapWorldEntityInfo),"Index");
       }
       indices[1] = Array.IndexOf(columnNames, "EntityId");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapWorldEntityInfo),"EntityId");
       }
       indices[2] = Array.IndexOf(columnNames, "EntityType");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapWorldEntityInfo),"EntityType");
       }
       indices[3] = Array.IndexOf(columnNames, "Progress");
       if(indices[3] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapWorldEntityInfo),"Progress");
       }
       indices[4] = Array.IndexOf(columnNames, "CompleteState");
       if(indices[4] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(MapWorldEntityInfo),"CompleteState");
       }
   }
    public override void Process(string[] columns)
    {
       MapWorldEntityInfo instance = new MapWorldEntityInfo();
       string cell;
       // Skipped when the column is missing or the cell is empty, so the field keeps its
       // constructed value.
       if (indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]]))
       {
            instance.Index = int.Parse(cell);
       }
       if (indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]]))
       {
            instance.EntityId = int.Parse(cell);
       }
       if (indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]]))
       {
            // Enum.Parse here is case-sensitive: it accepts a member name or a numeric string, and
            // an unknown name throws ArgumentException.
            instance.EntityType = (WorldEntityType)Enum.Parse(typeof(WorldEntityType), cell);
       }
       if (indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]]))
       {
            instance.Progress = int.Parse(cell);
       }
       if (indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]]))
       {
            instance.CompleteState = int.Parse(cell);
       }
       result.Add(instance);
    }
}
