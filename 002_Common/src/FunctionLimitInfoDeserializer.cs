/*
 * Turns the rows of a CSV table into FunctionLimitInfo objects. Initialize looks up the position
 * of each expected column by header name once. Process then reads each row through those positions
 * and appends the built object to the inherited result list. Initialize must run before Process,
 * because indices is only allocated there.
 */
using System;
using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class FunctionLimitInfoDeserializer : CsvDeserializer<FunctionLimitInfo>
{
   /// <summary>
   /// Column position for each field, in the order Type, Key0, Key1, Condition, Val.
   /// </summary>
   int[] indices;
   /// <summary>
   /// Missing columns only warn and store -1; Process then leaves those fields at their defaults.
   /// </summary>
   public override void Initialize(string[] columnNames)
   {
       indices = new int[5];
       indices[0] = Array.IndexOf(columnNames, "Type");
       if(indices[0] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(FunctionLimitInfo),"Type");
       }
       indices[1] = Array.IndexOf(columnNames, "Key0");
       if(indices[1] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(FunctionLimitInfo),"Key0");
       }
       indices[2] = Array.IndexOf(columnNames, "Key1");
       if(indices[2] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(FunctionLimitInfo),"Key1");
       }
       indices[3] = Array.IndexOf(columnNames, "Condition");
       if(indices[3] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(FunctionLimitInfo),"Condition");
       }
       indices[4] = Array.IndexOf(columnNames, "Val");
       if(indices[4] == -1)
       {
           Log.Warn("类{0}的成员{1}在配置表中没有对应的列",typeof(FunctionLimitInfo),"Val");
       }
   }
    public override void Process(string[] columns)
    {
       FunctionLimitInfo instance = new FunctionLimitInfo();
       string cell;
       // An empty cell is skipped and the field keeps its default. Enum.Parse takes a member name
       // or a number and throws on anything else.
       if (indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]]))
       {
            instance.Type = (FunctionType)Enum.Parse(typeof(FunctionType), cell);
       }
       if (indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]]))
       {
            // int.Parse throws FormatException on non-numeric text, so the row is never added to
            // result.
            instance.Key0 = int.Parse(cell);
       }
       if (indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]]))
       {
            instance.Key1 = int.Parse(cell);
       }
       if (indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]]))
       {
            instance.Condition = (LimitCondition)Enum.Parse(typeof(LimitCondition), cell);
       }
       if (indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]]))
       {
            instance.Val = int.Parse(cell);
       }
       result.Add(instance);
    }
}
