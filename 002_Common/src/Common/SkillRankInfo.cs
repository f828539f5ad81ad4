/*
 * Keyed rows of Config/skill_rank.csv giving a Piece amount for each skill rank, with a helper for
 * the pieces needed to advance one rank.
 */
using Config;
using Config.Parser;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/skill_rank.csv
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/skill_rank.csv", typeof(KeyCsvParser<,>))]
    public class SkillRankInfo : IConfig
    {
        [CsvKey]
        public int Rank;
        [CsvColumn]
        public int Piece;
    }

    public class SkillRankInfoParser : KeyCsvParser<SkillRankInfo, int, SkillRankInfoDeserializer>
    {
        public int GetRankUpPiece(int rank)
        {
            // The pieces needed to rank up are next.Piece minus info.Piece, so 30 minus 10 gives
            // 20. A missing current or next row returns int.MaxValue.
            int nextRank = Formula.CalcPlayerSkillNextRank(rank);
            var info = Get(rank);
            var next = Get(nextRank);
            if (info == null || next == null)
            {
                return int.MaxValue;
            }
            return next.Piece - info.Piece;
        }
    }
}
