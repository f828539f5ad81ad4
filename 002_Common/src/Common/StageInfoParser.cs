/*
 * After the base parse, gives each stage its monster list and its per-faction entry points. A
 * stage with a positive ArrayId gets monsters generated from that layout; any other stage gets the
 * monster rows listed for its Id. Stage entry rows are then grouped by faction into each stage's
 * FactionInfoList. The monster parsers read here must already have run their PostParse; otherwise
 * GenerateByArrayId returns an empty list and Get returns null.
 */
using Config.Parser;
using MessagePack;
using System.Collections.Generic;

namespace Common
{
    public class StageInfoParser : KeyCsvParser<StageInfo, int, StageInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();

            var parser = Config.ConfigManager.Instance.GetParser<StagerMonsterInfoParser>();
            foreach (var info in GetAll())
            {
                if (info.ArrayId > 0)
                {
                    info.Monsters = Config.ConfigManager.Instance.GetParser<StageMonsterArrayInfoParser>().GenerateByArrayId(info.MonsterIds, info.ArrayId);
                }
                else
                {
                    // Get returns null for a stage with no monster rows, so Monsters can stay
                    // null.
                    info.Monsters = parser.Get(info.Id);
                }
            }
            foreach (var entryInfo in Config.ConfigManager.Instance.GetParser<StageEntryInfoParser>().GetAll())
            {
                var monsterInfo = Get(entryInfo.StageId);
                // Entry rows whose StageId has no stage are skipped.
                if (monsterInfo != null)
                {
                    if (monsterInfo.FactionInfoList == null)
                        monsterInfo.FactionInfoList = new List<FactionInfo>();

                    // The first entry row of a faction creates its FactionInfo, and later rows
                    // append to it. EntryPosList and EntryDirList therefore stay index-aligned,
                    // with one position and one direction per entry row.
                    var factionInfo = FindFactionInfo(monsterInfo.FactionInfoList, entryInfo.Faction);
                    if (factionInfo == null)
                    {
                        factionInfo = new FactionInfo();
                        factionInfo.Faction = entryInfo.Faction;
                        monsterInfo.FactionInfoList.Add(factionInfo);
                    }
                    factionInfo.EntryPosList.Add(new Pos2d(entryInfo.PosX, entryInfo.PosY));
                    factionInfo.EntryDirList.Add(entryInfo.Rot);
                }
            }
        }
        /// <summary>
        /// Linear search by faction; returns null when the list has none.
        /// </summary>
        private FactionInfo FindFactionInfo(List<FactionInfo> list, int faction)
        {
            foreach (FactionInfo info in list)
            {
                if (info.Faction == faction)
                    return info;
            }
            return null;
        }
    }
}
