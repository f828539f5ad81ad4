/*
 * Reads a CSV table of StageMonsterArrayInfo rows. Initialize looks up the eight column names
 * once, keeps their positions and warns for each missing one. Process then fills one object per
 * row through those positions and appends it to the inherited result list, so Initialize must run
 * before any Process. Cells hold ints, a Direction enum name for Rot and a float for LevelAdd.
 */
using System;
using System.Globalization;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class StageMonsterArrayInfoDeserializer : CsvDeserializer<StageMonsterArrayInfo>
{
   /// <summary>
   /// Positions in field order Catalog, ArrayId, GroupId, PosX, PosY, Rot, LevelAdd, Faction, where
   /// -1 means the table has no such column.
   /// </summary>
   int[] indices;
   public override void Initialize(string[] columnNames)
   {
       indices = new int[8];
       indices[0] = Array.IndexOf(columnNames, "Catalog");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"Catalog");
       }
       indices[1] = Array.IndexOf(columnNames, "ArrayId");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"ArrayId");
       }
       indices[2] = Array.IndexOf(columnNames, "GroupId");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"GroupId");
       }
       indices[3] = Array.IndexOf(columnNames, "PosX");
       if(indices[3] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"PosX");
       }
       indices[4] = Array.IndexOf(columnNames, "PosY");
       if(indices[4] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"PosY");
       }
       indices[5] = Array.IndexOf(columnNames, "Rot");
       if(indices[5] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"Rot");
       }
       indices[6] = Array.IndexOf(columnNames, "LevelAdd");
       if(indices[6] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"LevelAdd");
       }
       indices[7] = Array.IndexOf(columnNames, "Faction");
       if(indices[7] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(StageMonsterArrayInfo),"Faction");
       }
   }
    public override void Process(string[] columns)
    {
       StageMonsterArrayInfo instance = new StageMonsterArrayInfo();
       string cell;
       // A field is assigned only when its column exists and the cell text is non-empty; otherwise
       // it keeps the value set by the constructor.
       if (indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]]))
       {
            instance.Catalog = int.Parse(cell);
       }
       if (indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]]))
       {
            instance.ArrayId = int.Parse(cell);
       }
       if (indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]]))
       {
            instance.GroupId = int.Parse(cell);
       }
       if (indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]]))
       {
            // PosX and PosY are whole numbers: a cell like 3.5 makes int.Parse throw
            // FormatException, and the row is not added to result.
            instance.PosX = int.Parse(cell);
       }
       if (indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]]))
       {
            instance.PosY = int.Parse(cell);
       }
       if (indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]]))
       {
            // Rot takes a Direction member name or a number. Enum.Parse is case-sensitive here and
            // throws ArgumentException for unknown names.
            instance.Rot = (Direction)Enum.Parse(typeof(Direction), cell);
       }
       if (indices[6] != -1 && !string.IsNullOrEmpty(cell = columns[indices[6]]))
       {
            // LevelAdd is a float, parsed with the invariant culture's decimal separator.
            instance.LevelAdd = float.Parse(cell, CultureInfo.InvariantCulture);
       }
       if (indices[7] != -1 && !string.IsNullOrEmpty(cell = columns[indices[7]]))
       {
            instance.Faction = int.Parse(cell);
       }
       result.Add(instance);
    }
}
