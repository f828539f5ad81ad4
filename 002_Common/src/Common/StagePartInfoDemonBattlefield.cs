/*
 * Demon battlefield rows are keyed by Layer and linked both ways to the stage with the same Id.
 * PostParse also records the highest Layer.
 */
using Config;
using Config.Parser;
using System;
using System.Linq;

namespace Common
{
    [Config(@"Config/stage_demon_battlefield.csv", typeof(KeyCsvParser<,>), ParsePhase.PostParse)]
    public class StagePartInfoDemonBattlefield : StagePartInfo
    {
        [CsvKey]
        public int Layer;
    }

    public class StagePartInfoDemonBattlefieldParser : KeyCsvParser<StagePartInfoDemonBattlefield, int, StagePartInfoDemonBattlefieldDeserializer>
    {
        /// <summary>
        /// Starts at 0 and is not reset in PostParse, so it never drops below 0 or below a value
        /// from an earlier parse.
        /// </summary>
        public int MaxStageDemonBattlefieldLayer = 0;
		
        public override void PostParse()
        {
            base.PostParse();
            foreach (var kv in configs)
            {
                var info = kv.Value;
                var stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                MaxStageDemonBattlefieldLayer = Math.Max(MaxStageDemonBattlefieldLayer, info.Layer);
            }
        }
    }
}
