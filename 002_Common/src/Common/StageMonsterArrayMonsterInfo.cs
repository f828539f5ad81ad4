/*
 * Each row tags a monster id with the MonsterArrayType that Generate uses to bucket monsters, plus
 * an unlock level and reward rule ids.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    [Config(@"Config/stage_monster_array_monster.csv", typeof(KeyCsvParser<,>), ParsePhase.PostParse)]
    public class StageMonsterArrayMonsterInfo : IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public MonsterArrayType MonsterArrayType;
        [CsvColumn]
        public float UnlockLevel;
        [CsvColumn]
        public List<int> RewardRules;
    }

    public class StageMonsterArrayMonsterInfoParser : KeyCsvParser<StageMonsterArrayMonsterInfo, int, StageMonsterArrayMonsterInfoDeserializer>
    {
        public List<int> GetUnlockMonster(float level)
        {
            // Returns the ids of all rows with UnlockLevel at most level, in GetAll order; the
            // result is empty when none qualify.
            return GetAll().Where(x => x.UnlockLevel <= level).Select(x => x.Id).ToList();
        }
    }
}
