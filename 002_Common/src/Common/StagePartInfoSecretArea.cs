/*
 * Secret area rows are each linked both ways to the StageInfo with the same Id. They are grouped
 * by ElementType, and each group is sorted by ascending StageLevel, so callers get every secret
 * area of one element in level order.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;

namespace Common
{
    [Config(@"Config/stage_secret_area.csv", typeof(CsvParser<,>), ParsePhase.PostParse)]
    public class StagePartInfoSecretArea : StagePartInfo
    {
        [CsvColumn]
        public int StageLevel;
        [CsvColumn]
        public ElementType ElementType;
        [CsvColumn]
        public int RecommendLevel;
    }

    public class StagePartInfoSecretAreaParser : CsvParser<StagePartInfoSecretArea, StagePartInfoSecretAreaDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            // Clearing first lets a repeated parse rebuild the groups without duplicating rows.
            ElementInfoDict.Clear();
            var parser = ConfigManager.Instance.GetParser<StageInfoParser>();
            foreach (var info in configs)
            {
                var stageInfo = parser.Get(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                List<StagePartInfoSecretArea> infoList;
                if (!ElementInfoDict.TryGetValue(info.ElementType, out infoList))
                {
                    infoList = new List<StagePartInfoSecretArea>();
                    ElementInfoDict.Add(info.ElementType, infoList);
                }
                infoList.Add(info);
            }

            foreach (var kv in ElementInfoDict)
            {
                // The sort is ascending: levels 3, 1, 2 become 1, 2, 3. List.Sort is unstable, so
                // rows with equal StageLevel have no fixed order.
                kv.Value.Sort((StagePartInfoSecretArea x, StagePartInfoSecretArea y) => { return x.StageLevel - y.StageLevel; });
            }
        }

        private Dictionary<ElementType, List<StagePartInfoSecretArea>> ElementInfoDict = new Dictionary<ElementType, List<StagePartInfoSecretArea>>();
        /// <summary>
        /// Returns null for an element with no rows; otherwise it returns the stored sorted list
        /// itself, so changes to it affect later calls.
        /// </summary>
        public List<StagePartInfoSecretArea> GetInfosByElementType(ElementType elementType)
        {
            List<StagePartInfoSecretArea> list;
            ElementInfoDict.TryGetValue(elementType, out list);
            return list;
        }
    }
}
