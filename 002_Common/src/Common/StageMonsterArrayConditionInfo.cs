/*
 * A condition row names up to three monster array types, one slot for each group of a layout.
 * GetArrayType maps a 1-based group id to its slot.
 */
using Config;
using Config.Parser;

namespace Common
{
    [Config(@"Config/stage_monster_array_condition.csv", typeof(KeyCsvParser<,>), ParsePhase.PostParse)]
    public class StageMonsterArrayConditionInfo : IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public MonsterArrayType Type1;
        [CsvColumn]
        public MonsterArrayType Type2;
        [CsvColumn]
        public MonsterArrayType Type3;

        public MonsterArrayType GetArrayType(int index)
        {
            switch (index)
            {
                case 1:
                    return Type1;
                case 2:
                    return Type2;
                case 3:
                    return Type3;
                // Any group id outside 1 to 3 maps to no type.
                default:
                    return MonsterArrayType.None;
            }
        }
    }
}
