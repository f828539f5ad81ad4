/*
 * Declares one row of Config/stage.csv, keyed by Id. It has separate cost, award and option
 * columns for first and repeat entries, plus columns for failure rewards, monsters and view range.
 * Monsters, FactionInfoList and PartInfo carry no CsvColumn attribute, unlike the table fields.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Config/stage.csv
    /// </summary>
    [Config("Config/stage.csv", typeof(KeyCsvParser<,>))]
    public class StageInfo : IConfig
    {
        [CsvKey]
        public int Id; //ID

        [CsvColumn]
        public StageType Type;

        [CsvColumn]
        public string Icon;

        [CsvColumn]
        public int PreStage;

        [CsvColumn]
        public int GameId;

        [CsvColumn]
        public float Level;

        [CsvColumn]
        public int Repeat;

        [CsvColumn]
        public StageResetType Reset;

        //首次进入
        [CsvColumn]
        public bool FirstUserStart;

        [CsvColumn]
        public Dictionary<int, int> FirstCost;

        [CsvColumn]
        public List<int> FirstAwards;

        [CsvColumn]
        public bool FirstCanFastforward;


        //重复进入
        [CsvColumn]
        public bool RepeatUserStart;

        [CsvColumn]
        public Dictionary<int, int> RepeatCost;

        [CsvColumn]
        public List<int> RepeatAwards;

        [CsvColumn]
        public bool RepeatMopUp;

        //怪物掉落
        [CsvColumn]
        public bool MonsterAward;

        [CsvColumn]
        public bool RepeatCanFastforward;

        //失败掉落
        [CsvColumn]
        public Dictionary<int, int> FaildReward;

        [CsvColumn]
        public int ArrayId;

        [CsvColumn]
        public List<int> MonsterIds;
        //胜利结算界面
        [CsvColumn]
        public bool ShowEndUI;

        //默认视野范围
        [CsvColumn]
        public int DefMonsterViewRange;

        public List<GameMonsterInfo> Monsters;

        public List<FactionInfo> FactionInfoList;

        public StagePartInfo PartInfo;

        /// <summary>
        /// Uses an as-cast, so it returns null when PartInfo is unset or is a different
        /// StagePartInfo type.
        /// </summary>
        public T GetPartInfo<T>() where T : StagePartInfo
        {
            return PartInfo as T;
        }
    }

    /// <summary>
    /// Per-stage extra data with its own Id column and an Info field of type StageInfo.
    /// </summary>
    public class StagePartInfo : IConfig
    {
        [CsvColumn]
        public int Id;
        public StageInfo Info;
    }
}
