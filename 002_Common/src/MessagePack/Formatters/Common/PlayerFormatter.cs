/*
 * Converts a Player and several award, bag and map-change messages to and from MessagePack bytes,
 * with one formatter class per type. Each Serialize writes the object as an array whose element
 * positions act as keys. Primitives are written directly through MessagePackBinary, while enums,
 * strings and collections go to formatters fetched from the resolver. Each Deserialize walks the
 * same positions back into locals and only then builds the object through its setters. Serialize
 * and Deserialize in a class must agree on position order, or existing bytes no longer read back
 * correctly. A null object is written and read as a single nil.
 */
using MessagePack;
using System;
using System.Collections.Generic;

#pragma warning disable 168
#pragma warning disable 414

namespace MessagePack.Formatters.Common
{

    /// <summary>
    /// Encodes a Player as a 32-element positional array. Position n written in Serialize is read
    /// by case n in Deserialize, so an existing position must not be reordered or reused for
    /// another member, or older bytes will load into the wrong fields.
    /// </summary>
    public sealed class PlayerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.Player>
    {

        /// <summary>
        /// Writes value into bytes starting at offset and returns the number of bytes written, not
        /// the new offset. bytes is passed by ref because the writers may grow or replace the array
        /// when it is too small, so callers must keep the array they get back.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.Player value, MessagePack.IFormatterResolver formatterResolver)
        {
            // A null Player is written as one nil byte with no array header, and 1 is returned.
            // Deserialize checks for that nil first and returns null.
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // startOffset is remembered so the return value is the total span written, whatever
            // size each individual writer produced.
            var startOffset = offset;
            // This uses the general header writer, not the fixed one used by the smaller
            // formatters, because a one-byte fixarray header only holds counts up to 15 and 32
            // needs a wider form. The count must equal the number of writes below, or a reader
            // will take the following data as extra elements.
            offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 32);
            // Position 0. Each MessagePackBinary writer returns the bytes it produced, and adding
            // that to offset positions the next write immediately after it.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.Id);
            // Position 1. Enums, strings and nested objects go through the resolver's formatter
            // for their exact type. GetFormatterWithVerify throws when the resolver has no
            // formatter for that type, so a missing registration fails here at run time.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Serialize(ref bytes, offset, value.Profession, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Icon, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Level);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Serialize(ref bytes, offset, value.Jingjie, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Qi);
            // Position 7, a single MessagePack boolean.
            offset += MessagePackBinary.WriteBoolean(ref bytes, offset, value.Gm);
            // Position 8. A nested dictionary is serialized by whatever formatter the resolver
            // returns for the full generic type, so the inner key and value types, ItemType
            // included, must also be resolvable.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, int>>>().Serialize(ref bytes, offset, value.EquipedSkills, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.EquipPos, int>>().Serialize(ref bytes, offset, value.Equips, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.ItemIndex);
            // Position 11. ItemData values are written by the resolver's ItemData formatter, so
            // changing that type's layout changes the bytes of every stored Player.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::Common.ItemData>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>>().Serialize(ref bytes, offset, value.ItemIdDict, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::Common.PlayerWorldMapData>>().Serialize(ref bytes, offset, value.WorldMaps, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.HashSet<int>>>().Serialize(ref bytes, offset, value.GotWorldMapProgressReward, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.WorldMapScoreRecord, formatterResolver);
            // Position 16, written as a 64-bit integer like Id, the two timestamps and
            // LastHomeRandomRewardRefreshTime.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.CorporationId);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.RewardPercentAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::Common.Quality, int>>>().Serialize(ref bytes, offset, value.RewardQualityAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>>().Serialize(ref bytes, offset, value.RewardAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.StageCount, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.DemonBattlefieldLayer);
            // Position 22. On read, when the array ends before this position, the status falls
            // back to PlayerStatus.Home, which is set in Deserialize.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.PlayerStatus>().Serialize(ref bytes, offset, value.PlayerStatus, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.PlayerHangUpData>().Serialize(ref bytes, offset, value.HangUpData, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.TaskData>>().Serialize(ref bytes, offset, value.Tasks, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<int>>().Serialize(ref bytes, offset, value.AchievementRewards, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.GetFruitTreeRewardCount);
            // Position 27. This is a dictionary whose values are int pairs, so the resolver must
            // also provide a formatter for the two-int ValueTuple.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>>>().Serialize(ref bytes, offset, value.HomeRandomRewards, formatterResolver);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.LastHomeRandomRewardRefreshTime);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.PlayerFastHangUpData>().Serialize(ref bytes, offset, value.FastHangUpData, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.GotFixedRewardTimes, formatterResolver);
            // Position 31, the last of the 32 positions declared in the header.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.LastOnlineTime);

            // The caller expects a byte count. Returning offset itself would count the starting
            // offset twice when the caller adds the result to its own position.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads a Player starting at offset and reports through readSize how many bytes it
        /// consumed, so an enclosing formatter, such as one for a list of players, can step past it
        /// to the next element.
        /// </summary>
        public global::Common.Player Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A leading nil means the Player was written as null. Nil occupies exactly one byte,
            // which is why readSize is set to 1.
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the count stored in the data, not the 32 this class writes. The loop below
            // accepts both shorter and longer arrays, so the two counts do not have to match.
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every member starts at a default and changes only if its position is present in the
            // data. Scalars default to 0 or false, and reference types such as strings and
            // collections default to null.
            long id = 0L;
            // Profession and Jingjie fall back to default(T) when their positions are absent.
            global::Common.Profession profession = default(global::Common.Profession);
            string name = null;
            string icon = null;
            int level = 0;
            global::Common.Jingjie jingjie = default(global::Common.Jingjie);
            int qi = 0;
            bool gm = false;
            global::System.Collections.Generic.Dictionary<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, int>> equipedSkills = null;
            global::System.Collections.Generic.Dictionary<global::Common.EquipPos, int> equips = null;
            int itemIndex = 0;
            global::System.Collections.Generic.Dictionary<int, global::Common.ItemData> items = null;
            global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>> itemIdDict = null;
            global::System.Collections.Generic.Dictionary<int, global::Common.PlayerWorldMapData> worldMaps = null;
            global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.HashSet<int>> gotWorldMapProgressReward = null;
            global::System.Collections.Generic.Dictionary<int, int> worldMapScoreRecord = null;
            long corporationId = 0L;
            global::System.Collections.Generic.Dictionary<int, int> rewardPercentAtTimes = null;
            global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::Common.Quality, int>> rewardQualityAtTimes = null;
            global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>> rewardAtTimes = null;
            global::System.Collections.Generic.Dictionary<int, int> stageCount = null;
            int demonBattlefieldLayer = 0;
            // Unlike Profession and Jingjie, which use default(T), a missing status position
            // yields PlayerStatus.Home.
            global::Common.PlayerStatus playerStatus = global::Common.PlayerStatus.Home;
            global::Common.PlayerHangUpData hangUpData = null;
            global::System.Collections.Generic.List<global::Common.TaskData> tasks = null;
            global::System.Collections.Generic.HashSet<int> achievementRewards = null;
            int getFruitTreeRewardCount = 0;
            global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>> homeRandomRewards = null;
            long lastHomeRandomRewardRefreshTime = 0L;
            global::Common.PlayerFastHangUpData fastHangUpData = null;
            global::System.Collections.Generic.Dictionary<int, int> gotFixedRewardTimes = null;
            long lastOnlineTime = 0L;

            // Positions are read strictly in order, one element per iteration. For example, a
            // 30-element array fills cases 0 through 29 and leaves gotFixedRewardTimes null and
            // lastOnlineTime 0. A 34-element array fills all 32 cases and sends positions 32 and
            // 33 to the default branch.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Each reader reports the element's length through readSize, and the
                        // single advance after the switch uses that value.
                        id = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        // This reads through the resolver to match how position 1 was written;
                        // reading a raw integer here would not necessarily match the formatter's
                        // wire form.
                        profession = formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        // A nil string element reads back as null rather than as an empty string.
                        name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        icon = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        level = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        jingjie = formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        qi = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        gm = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 8:
                        // The inner dictionaries are produced by the resolver's formatters. This
                        // method does not touch their contents, so key types must round-trip
                        // through those formatters.
                        equipedSkills = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        equips = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.EquipPos, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        itemIndex = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 11:
                        items = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::Common.ItemData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 12:
                        itemIdDict = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        worldMaps = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::Common.PlayerWorldMapData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 14:
                        gotWorldMapProgressReward = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.HashSet<int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 15:
                        worldMapScoreRecord = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        corporationId = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 17:
                        rewardPercentAtTimes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 18:
                        rewardQualityAtTimes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::Common.Quality, int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 19:
                        rewardAtTimes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 20:
                        stageCount = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 21:
                        demonBattlefieldLayer = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 22:
                        // When this case is reached, the data's value replaces the Home fallback.
                        playerStatus = formatterResolver.GetFormatterWithVerify<global::Common.PlayerStatus>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 23:
                        hangUpData = formatterResolver.GetFormatterWithVerify<global::Common.PlayerHangUpData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 24:
                        tasks = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.TaskData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 25:
                        achievementRewards = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 26:
                        getFruitTreeRewardCount = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 27:
                        homeRandomRewards = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 28:
                        lastHomeRandomRewardRefreshTime = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 29:
                        fastHangUpData = formatterResolver.GetFormatterWithVerify<global::Common.PlayerFastHangUpData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 30:
                        gotFixedRewardTimes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 31:
                        lastOnlineTime = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    default:
                        // A position beyond 31 is skipped whole, nested content included, by
                        // measuring the next block. This lets data carrying extra trailing members
                        // still load, while those members are discarded.
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // Every branch sets readSize through its out parameter, so this single advance
                // moves past exactly the element just handled. An element that reports the wrong
                // size would shift every later position.
                offset += readSize;
            }

            // The object is built only after all positions are read, using the parameterless
            // constructor and property setters. Any logic in those setters therefore runs in the
            // order below, not in data order, and sees every value already decoded.
            var ____result = new global::Common.Player();
            ____result.Id = id;
            ____result.Profession = profession;
            ____result.Name = name;
            ____result.Icon = icon;
            ____result.Level = level;
            ____result.Jingjie = jingjie;
            ____result.Qi = qi;
            ____result.Gm = gm;
            ____result.EquipedSkills = equipedSkills;
            ____result.Equips = equips;
            ____result.ItemIndex = itemIndex;
            ____result.Items = items;
            ____result.ItemIdDict = itemIdDict;
            ____result.WorldMaps = worldMaps;
            ____result.GotWorldMapProgressReward = gotWorldMapProgressReward;
            ____result.WorldMapScoreRecord = worldMapScoreRecord;
            ____result.CorporationId = corporationId;
            ____result.RewardPercentAtTimes = rewardPercentAtTimes;
            ____result.RewardQualityAtTimes = rewardQualityAtTimes;
            ____result.RewardAtTimes = rewardAtTimes;
            ____result.StageCount = stageCount;
            ____result.DemonBattlefieldLayer = demonBattlefieldLayer;
            ____result.PlayerStatus = playerStatus;
            ____result.HangUpData = hangUpData;
            ____result.Tasks = tasks;
            ____result.AchievementRewards = achievementRewards;
            ____result.GetFruitTreeRewardCount = getFruitTreeRewardCount;
            ____result.HomeRandomRewards = homeRandomRewards;
            ____result.LastHomeRandomRewardRefreshTime = lastHomeRandomRewardRefreshTime;
            ____result.FastHangUpData = fastHangUpData;
            ____result.GotFixedRewardTimes = gotFixedRewardTimes;
            ____result.LastOnlineTime = lastOnlineTime;

            // This is the total consumed, header included, and it mirrors the Serialize return
            // value.
            readSize = offset - startOffset;
            return ____result;
        }
    }

    /// <summary>
    /// Two positions: the AwardData list at 0 and its AwardSourceData at 1.
    /// </summary>
    public sealed class PlayerAwardMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardMsg>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardMsg value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // With two elements, the one-byte fixarray header is enough. The count is packed into
            // that single byte, so this writer is only valid for counts of 15 or fewer.
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            // A null DataList is passed to the list formatter unchanged, and that formatter
            // decides how it is written.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.AwardData>>().Serialize(ref bytes, offset, value.DataList, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Serialize(ref bytes, offset, value.SourceData, formatterResolver);

            return offset - startOffset;
        }

        /// <summary>
        /// This follows the same positional scheme as the Player reader. An absent position leaves
        /// dataList or sourceData null, and any position past 1 is skipped.
        /// </summary>
        public global::Common.PlayerAwardMsg Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length can be 0. In that case the loop never runs and both members come back null,
            // while readSize still covers the header byte.
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            global::System.Collections.Generic.List<global::Common.AwardData> dataList = null;
            global::Common.AwardSourceData sourceData = null;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        dataList = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.AwardData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        sourceData = formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            // The message is assembled after the loop, so a partial array still produces a
            // non-null object with null members.
            var ____result = new global::Common.PlayerAwardMsg();
            ____result.DataList = dataList;
            ____result.SourceData = sourceData;

            readSize = offset - startOffset;
            return ____result;
        }
    }
    /// <summary>
    /// Three positions: Id, Amount, then a dictionary of ItemParam values keyed by string.
    /// </summary>
    public sealed class PlayerSingleAwardDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerSingleAwardData>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerSingleAwardData value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The header count of 3 must match the three writes that follow; a mismatch misaligns
            // every reader of this type.
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Id);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Amount);
            // String keys and ItemParam values are both written by resolver formatters, so
            // ItemParam must be resolvable wherever this type is serialized.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Common.ItemParam>>().Serialize(ref bytes, offset, value.ParamDict, formatterResolver);

            return offset - startOffset;
        }

        public global::Common.PlayerSingleAwardData Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Id and Amount default to 0 when the data stops early. For example, a one-element
            // array yields the decoded Id, Amount 0 and a null paramDict.
            int id = 0;
            int amount = 0;
            global::System.Collections.Generic.Dictionary<string, global::Common.ItemParam> paramDict = null;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        amount = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        paramDict = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Common.ItemParam>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            var ____result = new global::Common.PlayerSingleAwardData();
            ____result.Id = id;
            ____result.Amount = amount;
            ____result.ParamDict = paramDict;

            readSize = offset - startOffset;
            return ____result;
        }
    }

    /// <summary>
    /// This has the same two-position shape as PlayerAwardMsg. It differs only in the element type
    /// of the list at position 0, for which the resolver must supply a PlayerSingleAwardData
    /// formatter.
    /// </summary>
    public sealed class PlayerAwardRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardRequest>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardRequest value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            // Each list element is written by whatever formatter the resolver returns for
            // PlayerSingleAwardData. A change to that type's positions therefore also changes this
            // request's bytes.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>>().Serialize(ref bytes, offset, value.DataList, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Serialize(ref bytes, offset, value.SourceData, formatterResolver);

            return offset - startOffset;
        }

        /// <summary>
        /// Reading mirrors Serialize: the list at position 0, the source at position 1, and
        /// anything further is skipped.
        /// </summary>
        public global::Common.PlayerAwardRequest Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData> dataList = null;
            global::Common.AwardSourceData sourceData = null;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        dataList = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        sourceData = formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            var ____result = new global::Common.PlayerAwardRequest();
            ____result.DataList = dataList;
            ____result.SourceData = sourceData;

            readSize = offset - startOffset;
            return ____result;
        }
    }

    /// <summary>
    /// Only the int-to-int Items dictionary is written, still wrapped in a one-element array. A
    /// reader that finds more elements skips them in the default branch.
    /// </summary>
    public sealed class PlayerAwardResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardResponse>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardResponse value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The count is 1, which is inside the fixarray range, so the header is a single byte.
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 1);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.Items, formatterResolver);

            return offset - startOffset;
        }

        public global::Common.PlayerAwardResponse Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Items stays null if the array is empty or if the data holds nil at position 0.
            global::System.Collections.Generic.Dictionary<int, int> items = null;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        items = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            var ____result = new global::Common.PlayerAwardResponse();
            ____result.Items = items;

            readSize = offset - startOffset;
            return ____result;
        }
    }

    /// <summary>
    /// Two int positions, Index then Count, both written directly without the resolver.
    /// </summary>
    public sealed class PlayerBagUpdateMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerBagUpdateMsg>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerBagUpdateMsg value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // A two-element header followed by two integers. Nothing here goes through the
            // resolver, so this type does not depend on resolver setup.
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Index);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Count);

            return offset - startOffset;
        }

        public global::Common.PlayerBagUpdateMsg Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Both values default to 0 when absent. A zero-length array therefore reads as Index 0
            // and Count 0, which cannot be told apart from zeros that were actually written.
            int index = 0;
            int count = 0;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        index = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        count = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            var ____result = new global::Common.PlayerBagUpdateMsg();
            ____result.Index = index;
            ____result.Count = count;

            readSize = offset - startOffset;
            return ____result;
        }
    }

    /// <summary>
    /// MapType at position 0, ClassId at position 1.
    /// </summary>
    public sealed class PlayerChangeMapRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerChangeMapRequest>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerChangeMapRequest value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            // The enum goes through the resolver's MapType formatter rather than a direct integer
            // write, so its wire form is whatever that formatter uses, and reading at position 0
            // must use the same formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.MapType>().Serialize(ref bytes, offset, value.MapType, formatterResolver);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.ClassId);

            return offset - startOffset;
        }

        public global::Common.PlayerChangeMapRequest Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // A missing position 0 falls back to MapType.World, and a missing position 1 leaves
            // classId 0.
            global::Common.MapType mapType = global::Common.MapType.World;
            int classId = 0;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        mapType = formatterResolver.GetFormatterWithVerify<global::Common.MapType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        classId = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        // Extra trailing positions are measured and skipped, so later additions to
                        // this request do not break this reader.
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            var ____result = new global::Common.PlayerChangeMapRequest();
            ____result.MapType = mapType;
            ____result.ClassId = classId;

            // The bytes consumed include the header and any skipped trailing elements.
            readSize = offset - startOffset;
            return ____result;
        }
    }

}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
#pragma warning restore 531
#pragma warning restore 105
