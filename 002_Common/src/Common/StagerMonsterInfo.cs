/*
 * Each row places one monster in a stage. PostParse turns the rows into GameMonsterInfo entries
 * grouped by StageId. StageInfoParser assigns that list as Monsters for stages without a layout
 * ArrayId.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    [Config(@"Config/stage_monster.csv", typeof(CsvParser<,>), ParsePhase.PostParse)]
    public class StagerMonsterInfo : IConfig
    {
        [CsvColumn]
        public int StageId;
        [CsvColumn]
        public int MonsterId;
        [CsvColumn]
        public int PosX;
        [CsvColumn]
        public int PosY;
        [CsvColumn]
        public Direction Rot;
        [CsvColumn]
        public float LevelAdd;
        [CsvColumn]
        public int Faction;
    }

    public class StagerMonsterInfoParser : CsvParser<StagerMonsterInfo, StagerMonsterInfoDeserializer>
    {
        protected override void PostParse(StagerMonsterInfo[] configs)
        {
            base.PostParse(configs);

            // Clearing first keeps a repeated parse from appending the same monsters twice.
            InfoDict.Clear();
            foreach (var info in configs)
            {
                List<GameMonsterInfo> list;
                if (!InfoDict.TryGetValue(info.StageId, out list))
                {
                    list = new List<GameMonsterInfo>();
                    InfoDict.Add(info.StageId, list);
                }
                // Builds a new GameMonsterInfo per row, kept in read order within its stage.
                list.Add(new GameMonsterInfo
                {
                    Id = info.MonsterId,
                    Pos = new Pos2d { X = info.PosX, Y = info.PosY },
                    Rot = info.Rot,
                    LevelAdd = info.LevelAdd,
                    Faction = info.Faction,
                });
            }
        }

        private Dictionary<int, List<GameMonsterInfo>> InfoDict = new Dictionary<int, List<GameMonsterInfo>>();

        /// <summary>
        /// Returns null for a stage with no rows. The returned list is the stored one, so stages
        /// given it share that instance.
        /// </summary>
        public List<GameMonsterInfo> Get(int stageId)
        {
            List<GameMonsterInfo> list;
            InfoDict.TryGetValue(stageId, out list);
            return list;
        }
    }
}
