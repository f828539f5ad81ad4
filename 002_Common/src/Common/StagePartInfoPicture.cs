/*
 * Picture stage rows are each linked both ways to the StageInfo with the same Id. They are grouped
 * by WorldMapIndex, so one call returns all picture stages of a world map in the order PostParse
 * read them.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    [Config(@"Config/stage_picture.csv", typeof(CsvParser<,>), ParsePhase.PostParse)]
    public class StagePartInfoPicture : StagePartInfo, IConfig
    {
        [CsvColumn]
        public int WorldMapIndex;
    }

    public class StagePartInfoPictureParser : CsvParser<StagePartInfoPicture, StagePartInfoPictureDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            // Clearing first lets a repeated parse rebuild the groups without duplicating rows.
            WorldMapInfoDict.Clear();
            var parser = ConfigManager.Instance.GetParser<StageInfoParser>();
            foreach (var info in configs)
            {
                // Links are set both ways, so StageInfo.PartInfo and this row's Info point at each
                // other.
                var stageInfo = parser.Get(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                List<StagePartInfoPicture> infoList;
                if (!WorldMapInfoDict.TryGetValue(info.WorldMapIndex, out infoList))
                {
                    infoList = new List<StagePartInfoPicture>();
                    WorldMapInfoDict.Add(info.WorldMapIndex, infoList);
                }
                infoList.Add(info);
            }
        }

        private Dictionary<int, List<StagePartInfoPicture>> WorldMapInfoDict = new Dictionary<int, List<StagePartInfoPicture>>();
        /// <summary>
        /// Returns null, not an empty list, for a map index with no picture rows; the list is the
        /// stored one, not a copy.
        /// </summary>
        public List<StagePartInfoPicture> GetInfosByIndex(int worldMapIndex)
        {
            List<StagePartInfoPicture> list;
            WorldMapInfoDict.TryGetValue(worldMapIndex, out list);
            return list;
        }
    }
}
