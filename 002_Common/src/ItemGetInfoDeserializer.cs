/*
 * Builds ItemGetInfo objects from CSV rows. Initialize finds the Id, ItemGetType and Param columns
 * by header once, and Process fills one object per row from them and adds it to the inherited
 * result list.
 */
using System;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class ItemGetInfoDeserializer : CsvDeserializer<ItemGetInfo>
{
   int[] indices;
   public override void Initialize(string[] columnNames)
   {
       indices = new int[3];
       indices[0] = Array.IndexOf(columnNames, "Id");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(ItemGetInfo),"Id");
       }
       indices[1] = Array.IndexOf(columnNames, "ItemGetType");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(ItemGetInfo),"ItemGetType");
       }
       indices[2] = Array.IndexOf(columnNames, "Param");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(ItemGetInfo),"Param");
       }
   }
    public override void Process(string[] columns)
    {
       ItemGetInfo instance = new ItemGetInfo();
       string cell;
       // A missing column or an empty cell leaves the field as the constructor set it.
       if (indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]]))
       {
            instance.Id = int.Parse(cell);
       }
       if (indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]]))
       {
            instance.ItemGetType = (ItemGetType)Enum.Parse(typeof(ItemGetType), cell);
       }
       if (indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]]))
       {
            // Param is kept as raw text and is not parsed here.
            instance.Param = cell;
       }
       result.Add(instance);
    }
}
