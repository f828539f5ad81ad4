/*
 * Turns one level-property CSV into a table of class id to level to row. The first two columns are
 * read as class id and level, and every later column as a property whose header is a PropType
 * name.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;

namespace Common
{
    [RawCsvConfig("Config/", ParsePhase.FILE)]
    public class LevelPropSingleParser : RawCsvParser
    {
        protected override object ProcessCsv(string[] columnNames, string[][] config)
        {
            // A header that does not start with class_id, level is logged, and null is returned
            // instead of a table.
            if(columnNames[0] != "class_id" || columnNames[1] != "level")
            {
                LogUtils.Error("第一列必须是class_id,第二列必须是level");
                return null;
            }
            var infoDict = new Dictionary<int, Dictionary<int, LevelPropInfo>>();
            var propTypes = new List<PropType>();

            for(int col = 2; col < columnNames.Length; col++)
            {
                // Enum.Parse is case-sensitive and throws on a header that names no PropType.
                propTypes.Add((PropType)Enum.Parse(typeof(PropType), columnNames[col]));
            }

            foreach (var row in config)
            {
                int classId = int.Parse(row[0]);
                Dictionary<int, LevelPropInfo> levelDict;
                if (!infoDict.TryGetValue(classId, out levelDict))
                {
                    levelDict = new Dictionary<int, LevelPropInfo>();
                    infoDict.Add(classId, levelDict);
                }
                LevelPropInfo info = new LevelPropInfo();
                info.Level = int.Parse(row[1]);
                info.Props = new Dictionary<PropType, int>();
                // Under headers class_id,level,X,Y, the row 1,5,10,20 stores infoDict[1][5] with
                // X=10 and Y=20. A repeated class and level pair makes the final Add throw.
                for (int col = 2; col < columnNames.Length; col++)
                {
                    info.Props.Add(propTypes[col - 2], int.Parse(row[col]));
                }
                levelDict.Add(info.Level, info);
            }
            return infoDict;
        }
    }
}
