/*
 * Converts game request, response and message objects to and from MessagePack bytes, with one
 * formatter class per object type. Each Serialize writes its object as a fixed-length MessagePack
 * array in which an element's position stands for a property. Nested lists, dictionaries, enums
 * and structs are handed to formatters taken from the resolver, and Serialize returns how many
 * bytes it wrote. Each Deserialize reads that array back by position into locals, skips any
 * element beyond the ones it knows, and only then builds the object through its setters. The two
 * methods of a class share no state, but the property order written in one must match the case
 * numbers read in the other.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace MessagePack.Formatters.Common
{
/// <summary>
/// Formatter for PlayerEquipSkillRequest, laid out as a three-element array: SkillKind (typed
/// ItemType), then Slot, then Index. The Preserve attribute keeps Unity's managed code stripping
/// from removing the class.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerEquipSkillRequestFormatter : IMessagePackFormatter<global::Common.PlayerEquipSkillRequest>
{

    /// <summary>
    /// Returns the number of bytes written starting at offset, not the new offset. The bytes
    /// argument is passed by ref because the writers may replace it with a larger array when it
    /// runs out of room, so callers must go on using the array they get back.
    /// </summary>
    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerEquipSkillRequest value, IFormatterResolver formatterResolver)
    {
        // A null request is written as a single nil byte instead of an array, and Deserialize maps
        // that byte back to null.
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // A fixarray header takes one byte and can only hold counts up to 15. The count of 3 must
        // equal the number of values written below, or a reader will misalign on whatever follows
        // this object.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
        // SkillKind goes through the resolver's ItemType formatter instead of a raw integer write,
        // so its bytes are whatever that formatter produces. GetFormatterWithVerify throws when
        // the resolver has no formatter for the type.
        offset += formatterResolver.GetFormatterWithVerify<global::Common.ItemType>().Serialize(ref bytes, offset, value.SkillKind, formatterResolver);
        // WriteInt32 chooses the shortest MessagePack integer form. Slot 5 takes one byte, while
        // Slot 300 takes three: a uint16 marker plus two bytes.
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Slot);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Index);
        // If SkillKind encodes as one byte and Slot is 5 and Index is 2, this returns 1 + 1 + 1 +
        // 1 = 4.
        return offset - startOffset;
    }

    /// <summary>
    /// Reads one request starting at offset and reports through readSize how many bytes it
    /// consumed, so a caller walking an enclosing array can step past it.
    /// </summary>
    public global::Common.PlayerEquipSkillRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        // Nil occupies exactly one byte, so readSize is 1 and no object is created.
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        // length comes from the stream, not from the three fields known here. readSize now holds
        // the header's own size, so the first element starts right after it.
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        // Values are gathered in locals and copied onto the object only after the loop. A field
        // missing from a shorter array keeps its default, so a one-element array yields Slot 0 and
        // Index 0.
        var __SkillKind__ = default(global::Common.ItemType);
        var __Slot__ = default(int);
        var __Index__ = default(int);
        
        // offset += readSize runs after each continue, so every case must set readSize to the size
        // of the element it read, or every later offset drifts.
        for (int i = 0; i < length; i++, offset += readSize)
        {
            // Elements are keyed purely by position. Position 0 is SkillKind, 1 is Slot and 2 is
            // Index, matching the write order in Serialize.
            var key = i;
            switch (key)
            {
                case 0:
                    __SkillKind__ = formatterResolver.GetFormatterWithVerify<global::Common.ItemType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                case 1:
                    __Slot__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 2:
                    __Index__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    // Positions past 2, such as those from a writer with more fields, are skipped
                    // whole. ReadNextBlock returns the full size of the value including nested
                    // content, so a four-element array still decodes its first three.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // readSize switches from the header's size to the whole span, header plus every element,
        // which is what the caller needs to move on.
        readSize = offset - startOffset;
        // The object is built with its parameterless constructor and filled through setters, so
        // the type must keep both.
        var ____result = new global::Common.PlayerEquipSkillRequest();
        ____result.SkillKind = __SkillKind__;
        ____result.Slot = __Slot__;
        ____result.Index = __Index__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerGameEndUserData as a two-element array of Int32 values: EntityId, then
/// StateIndex.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerGameEndUserDataFormatter : IMessagePackFormatter<global::Common.PlayerGameEndUserData>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerGameEndUserData value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // The header count 2 matches the two writes that follow. Adding a field means raising this
        // count and adding a matching case in Deserialize.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.EntityId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.StateIndex);
        // For example, EntityId 1 and StateIndex -1 are each one-byte fixints after the one-byte
        // header, so 3 is returned.
        return offset - startOffset;
    }

    public global::Common.PlayerGameEndUserData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        // The nil check comes before reading any header, because a nil byte is not an array
        // header.
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __EntityId__ = default(int);
        var __StateIndex__ = default(int);
        
        // The loop index doubles as the key: element 0 feeds EntityId and element 1 feeds
        // StateIndex.
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // ReadInt32 reads the compact integer forms that WriteInt32 produces and sets
                    // readSize to the bytes that form used, from one up to five.
                    __EntityId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __StateIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    // Extra trailing elements are skipped instead of rejected, so a sender that
                    // appends fields stays readable here.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // The value returned through readSize covers the array header and every element, including
        // skipped ones.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerGameEndUserData();
        ____result.EntityId = __EntityId__;
        ____result.StateIndex = __StateIndex__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerGameNextRoundRequest: a two-element array holding the 64-bit GameId and the
/// 32-bit CurRound.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerGameNextRoundRequestFormatter : IMessagePackFormatter<global::Common.PlayerGameNextRoundRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerGameNextRoundRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        // The Int64 writer also picks the shortest form, so a small GameId costs as little as one
        // byte while values beyond the int range still round-trip.
        offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.GameId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.CurRound);
        // With GameId 1 and CurRound 2, this returns 1 (header) + 1 + 1 = 3.
        return offset - startOffset;
    }

    public global::Common.PlayerGameNextRoundRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __GameId__ = default(long);
        var __CurRound__ = default(int);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // GameId must be read with ReadInt64 to match the writer; an Int32 read could
                    // not hold ids beyond the int range.
                    __GameId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                    continue;
                case 1:
                    __CurRound__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // Total span consumed, from the array header through the last element.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerGameNextRoundRequest();
        ____result.GameId = __GameId__;
        ____result.CurRound = __CurRound__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerGameRecordMsg, a one-element array wrapping RecordList, a list of
/// MessageData.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerGameRecordMsgFormatter : IMessagePackFormatter<global::Common.PlayerGameRecordMsg>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerGameRecordMsg value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 1);
        // The list and each MessageData in it are written by resolver formatters. The value added
        // to offset covers the list's whole nested encoding, not one item.
        offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.MessageData>>().Serialize(ref bytes, offset, value.RecordList, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerGameRecordMsg Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        // RecordList stays null when the incoming array is empty.
        var __RecordList__ = default(global::System.Collections.Generic.List<global::Common.MessageData>);
        
        // Unlike the loops above, this one advances offset in the body after the switch and uses
        // break instead of continue. The effect is the same, and readSize must still be set on
        // every path before the shared increment.
        for (int i = 0; i < length; i++)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // The list formatter sets readSize to the span of the entire list, so the
                    // increment below jumps past all its records at once.
                    __RecordList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.MessageData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    break;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    break;
            }
            // Runs for both the known element and skipped ones, keeping offset on the start of the
            // next element.
            offset += readSize;
        }

        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerGameRecordMsg();
        ____result.RecordList = __RecordList__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerGetWorldMapProgressRewardRequest as a two-element array: MapIndex, then
/// Progress, both Int32.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerGetWorldMapProgressRewardRequestFormatter : IMessagePackFormatter<global::Common.PlayerGetWorldMapProgressRewardRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerGetWorldMapProgressRewardRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // Count 2 must stay in step with the two writes below and the two cases in Deserialize.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.MapIndex);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Progress);
        // With MapIndex 3 and Progress 200, this returns 1 + 1 + 2 = 4, because 200 exceeds the
        // positive fixint range and takes a uint8 marker plus one byte.
        return offset - startOffset;
    }

    public global::Common.PlayerGetWorldMapProgressRewardRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __MapIndex__ = default(int);
        var __Progress__ = default(int);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // Position 0 is MapIndex. Swapping the order here without swapping it in
                    // Serialize would silently exchange the two values.
                    __MapIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __Progress__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    // Extra elements are skipped by their full encoded size.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // readSize becomes the full span so an enclosing reader can continue.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerGetWorldMapProgressRewardRequest();
        ____result.MapIndex = __MapIndex__;
        ____result.Progress = __Progress__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerHangUpDataUpdateMsg, a one-element array wrapping a nested PlayerHangUpData.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerHangUpDataUpdateMsgFormatter : IMessagePackFormatter<global::Common.PlayerHangUpDataUpdateMsg>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerHangUpDataUpdateMsg value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 1);
        // The nested value is encoded by the resolver's PlayerHangUpData formatter. The outer
        // array still counts it as one element, however many bytes it takes.
        offset += formatterResolver.GetFormatterWithVerify<global::Common.PlayerHangUpData>().Serialize(ref bytes, offset, value.HangUpData, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerHangUpDataUpdateMsg Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        // If the array is empty, HangUpData is left at its default.
        var __HangUpData__ = default(global::Common.PlayerHangUpData);
        
        for (int i = 0; i < length; i++)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // The nested formatter reports its whole size through readSize, which the
                    // increment after the switch consumes.
                    __HangUpData__ = formatterResolver.GetFormatterWithVerify<global::Common.PlayerHangUpData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    break;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    break;
            }
            // Advances past whichever element was just read or skipped.
            offset += readSize;
        }

        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerHangUpDataUpdateMsg();
        ____result.HangUpData = __HangUpData__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerHomeRandomRewardMsg: three Int32 elements, Slot, ItemId and Count, in that
/// order.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerHomeRandomRewardMsgFormatter : IMessagePackFormatter<global::Common.PlayerHomeRandomRewardMsg>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerHomeRandomRewardMsg value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // The header holds 3 because three values follow. Each is an independent integer, so their
        // order alone identifies them.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Slot);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ItemId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Count);
        // With Slot 1, ItemId 1001 and Count 3, this returns 1 + 1 + 3 + 1 = 6, because 1001 needs
        // the uint16 form.
        return offset - startOffset;
    }

    public global::Common.PlayerHomeRandomRewardMsg Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __Slot__ = default(int);
        var __ItemId__ = default(int);
        var __Count__ = default(int);
        
        // Each case sets readSize, which this increment uses to reach the next integer.
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    __Slot__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __ItemId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 2:
                    // Position 2 is Count, the last field this reader knows.
                    __Count__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // The total consumed, header included, is handed back to the caller.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerHomeRandomRewardMsg();
        ____result.Slot = __Slot__;
        ____result.ItemId = __ItemId__;
        ____result.Count = __Count__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerItemMergeRequest as a two-element array: ItemId, then Amount.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerItemMergeRequestFormatter : IMessagePackFormatter<global::Common.PlayerItemMergeRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerItemMergeRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // The count of 2 must match the writes below.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ItemId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Amount);
        // Returns only the bytes added by this call, starting from startOffset.
        return offset - startOffset;
    }

    public global::Common.PlayerItemMergeRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __ItemId__ = default(int);
        var __Amount__ = default(int);
        
        // A shorter array leaves the unread fields at 0. A longer one has its extra elements
        // skipped by the default case.
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // Position 0 is ItemId and position 1 is Amount, mirroring Serialize.
                    __ItemId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __Amount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // Total size of this object in the stream.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerItemMergeRequest();
        ____result.ItemId = __ItemId__;
        ____result.Amount = __Amount__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerItemSplitRequest, a one-element array wrapping ItemIndexDict, a
/// Dictionary&lt;int, int&gt;.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerItemSplitRequestFormatter : IMessagePackFormatter<global::Common.PlayerItemSplitRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerItemSplitRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 1);
        // The dictionary formatter writes the whole collection as one value, and the outer array
        // counts it as a single element.
        offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.ItemIndexDict, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerItemSplitRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        // Stays null if the sender sends an empty array.
        var __ItemIndexDict__ = default(global::System.Collections.Generic.Dictionary<int, int>);
        
        for (int i = 0; i < length; i++)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // The dictionary formatter reports the size of the whole map through readSize.
                    __ItemIndexDict__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    break;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    break;
            }
            // Advances past the map or past a skipped element.
            offset += readSize;
        }

        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerItemSplitRequest();
        ____result.ItemIndexDict = __ItemIndexDict__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerMapCreateCharacterRequest: a 64-bit MapId followed by a 32-bit EntryIndex.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerMapCreateCharacterRequestFormatter : IMessagePackFormatter<global::Common.PlayerMapCreateCharacterRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMapCreateCharacterRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        // MapId uses the Int64 writer, so values beyond the int range still round-trip.
        offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.MapId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.EntryIndex);
        // With MapId 1 and EntryIndex 0, this returns 3: one byte each for the header and the two
        // fixints.
        return offset - startOffset;
    }

    public global::Common.PlayerMapCreateCharacterRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __MapId__ = default(long);
        var __EntryIndex__ = default(int);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // Read as Int64 to match how MapId was written.
                    __MapId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                    continue;
                case 1:
                    __EntryIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // readSize covers header and elements together.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerMapCreateCharacterRequest();
        ____result.MapId = __MapId__;
        ____result.EntryIndex = __EntryIndex__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerMapMoveRequest: MapId, then Path, a list of Pos2d points.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerMapMoveRequestFormatter : IMessagePackFormatter<global::Common.PlayerMapMoveRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMapMoveRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.MapId);
        // Path is encoded by the resolver's list formatter, with each point handled by the Pos2d
        // formatter. Its whole span counts as one element.
        offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.Pos2d>>().Serialize(ref bytes, offset, value.Path, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerMapMoveRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __MapId__ = default(long);
        // If the sender omits the second element, Path stays null rather than becoming an empty
        // list.
        var __Path__ = default(global::System.Collections.Generic.List<global::Common.Pos2d>);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    __MapId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                    continue;
                case 1:
                    // readSize here is the length of the entire encoded path, so the loop
                    // increment lands past the last point.
                    __Path__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.Pos2d>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // Total consumed, including every point of the path.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerMapMoveRequest();
        ____result.MapId = __MapId__;
        ____result.Path = __Path__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerMapStopRequest: MapId, then StopPos, a Unity Vector3.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerMapStopRequestFormatter : IMessagePackFormatter<global::Common.PlayerMapStopRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMapStopRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.MapId);
        // StopPos needs a Vector3 formatter in the resolver; GetFormatterWithVerify throws if none
        // is there.
        offset += formatterResolver.GetFormatterWithVerify<global::UnityEngine.Vector3>().Serialize(ref bytes, offset, value.StopPos, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerMapStopRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __MapId__ = default(long);
        // Vector3 is a struct, so a missing StopPos decodes as the zero vector, not null.
        var __StopPos__ = default(global::UnityEngine.Vector3);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    __MapId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                    continue;
                case 1:
                    // The Vector3 formatter sets readSize to the bytes it consumed for the
                    // position.
                    __StopPos__ = formatterResolver.GetFormatterWithVerify<global::UnityEngine.Vector3>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // Span of the header plus both elements.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerMapStopRequest();
        ____result.MapId = __MapId__;
        ____result.StopPos = __StopPos__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerMopUpStageRequest as a two-element array: StageId, then Count.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerMopUpStageRequestFormatter : IMessagePackFormatter<global::Common.PlayerMopUpStageRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMopUpStageRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // Count 2 must match the writes below.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.StageId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Count);
        // With StageId 101 and Count 5, this returns 1 + 1 + 1 = 3, since 101 still fits a
        // positive fixint.
        return offset - startOffset;
    }

    public global::Common.PlayerMopUpStageRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __StageId__ = default(int);
        var __Count__ = default(int);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // Position 0 is StageId and position 1 is Count.
                    __StageId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __Count__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // readSize becomes the full span consumed.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerMopUpStageRequest();
        ____result.StageId = __StageId__;
        ____result.Count = __Count__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerMopUpStageResponse: three nested values, RemoveItemRep, AwardList and
/// StageCountDict, each written by a resolver formatter.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerMopUpStageResponseFormatter : IMessagePackFormatter<global::Common.PlayerMopUpStageResponse>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMopUpStageResponse value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // The header of 3 must track the three writes below; each nested value counts as one
        // element whatever its size.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
        offset += formatterResolver.GetFormatterWithVerify<global::Common.PlayerRemoveItemsResponse>().Serialize(ref bytes, offset, value.RemoveItemRep, formatterResolver);
        offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerAwardMsg>>().Serialize(ref bytes, offset, value.AwardList, formatterResolver);
        // StageCountDict is written by the same Dictionary<int, int> formatter that
        // PlayerItemSplitRequest uses.
        offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref bytes, offset, value.StageCountDict, formatterResolver);
        return offset - startOffset;
    }

    public global::Common.PlayerMopUpStageResponse Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        // Whichever of these three the incoming array lacks keeps its default. The two collections
        // stay null rather than empty.
        var __RemoveItemRep__ = default(global::Common.PlayerRemoveItemsResponse);
        var __AwardList__ = default(global::System.Collections.Generic.List<global::Common.PlayerAwardMsg>);
        var __StageCountDict__ = default(global::System.Collections.Generic.Dictionary<int, int>);
        
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    // Each nested formatter reports its full size in readSize, which the loop
                    // increment uses to land on the next field.
                    __RemoveItemRep__ = formatterResolver.GetFormatterWithVerify<global::Common.PlayerRemoveItemsResponse>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                case 1:
                    __AwardList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerAwardMsg>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                case 2:
                    __StageCountDict__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                    continue;
                default:
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // Covers the header and all three nested values.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerMopUpStageResponse();
        ____result.RemoveItemRep = __RemoveItemRep__;
        ____result.AwardList = __AwardList__;
        ____result.StageCountDict = __StageCountDict__;
        return ____result;
    }
}


/// <summary>
/// Formatter for PlayerOpenChestRequest as three Int32 elements: ChestId, OpenCount and CostItemId.
/// </summary>
[UnityEngine.Scripting.Preserve]
public sealed class PlayerOpenChestRequestFormatter : IMessagePackFormatter<global::Common.PlayerOpenChestRequest>
{

    public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerOpenChestRequest value, IFormatterResolver formatterResolver)
    {
        if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
        
        var startOffset = offset;
        // Count 3 matches the three integer writes below.
        offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ChestId);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.OpenCount);
        offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.CostItemId);
        // With ChestId 7, OpenCount 10 and CostItemId 0, this returns 4: a one-byte header and
        // three one-byte fixints.
        return offset - startOffset;
    }

    public global::Common.PlayerOpenChestRequest Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
    {
        if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

        var startOffset = offset;
        var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
        offset += readSize;
        
        var __ChestId__ = default(int);
        var __OpenCount__ = default(int);
        var __CostItemId__ = default(int);
        
        // Fields not present in a shorter array remain 0.
        for (int i = 0; i < length; i++, offset += readSize)
        {
            var key = i;
            switch (key)
            {
                case 0:
                    __ChestId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 1:
                    __OpenCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                case 2:
                    // Position 2 is CostItemId; anything after it falls to the default case.
                    __CostItemId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                    continue;
                default:
                    // Skips values this reader has no field for, using their full encoded size.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
            }
        }

        // readSize reports the total bytes this object took in the stream.
        readSize = offset - startOffset;
        var ____result = new global::Common.PlayerOpenChestRequest();
        ____result.ChestId = __ChestId__;
        ____result.OpenCount = __OpenCount__;
        ____result.CostItemId = __CostItemId__;
        return ____result;
    }
}


}
