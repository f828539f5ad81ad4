/*
 * Keyed rows of Config/player_jingjie.csv, each giving a Jingjie its level cap, item dictionary
 * and skill level cap, plus a lookup from player level to Jingjie.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/player_jingjie.csv 
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/player_jingjie.csv", typeof(KeyCsvParser<,>))]
    public class PlayerJingjieInfo : IConfig
    {
        [CsvKey]
        public Jingjie Jingjie;

        [CsvColumn]
        public int LevelLimit;
        [CsvColumn]
        public Dictionary<int, int> Items;

        [CsvColumn]
        public int SkillLevelLimit;
    }

    public class PlayerJingjieInfoParser : KeyCsvParser<PlayerJingjieInfo, Jingjie, PlayerJingjieInfoDeserializer>
    {
        /// <summary>
        /// Picks the Jingjie whose LevelLimit is the smallest one at or above level, and returns at
        /// once on an exact match. With limits 10, 20 and 30, levels 15 and 20 both give the 20
        /// row. Level 35 exceeds every limit and falls back to Jingjie.Duanti.
        /// </summary>
        public Jingjie CalcJingjieByLevel(int level)
        {
            int minLevel = int.MaxValue;
            Jingjie jingjieOfMinLevelGreaterThanLevel = Jingjie.Duanti;
            foreach (var v in GetAll())
            {
                if (v.LevelLimit >= level)
                {
                    if (level == v.LevelLimit)
                    {
                        return v.Jingjie;
                    }
                    if (v.LevelLimit < minLevel)
                    {
                        minLevel = v.LevelLimit;
                        jingjieOfMinLevelGreaterThanLevel = v.Jingjie;
                    }
                }
            }
            return jingjieOfMinLevelGreaterThanLevel;
        }
    }
}
