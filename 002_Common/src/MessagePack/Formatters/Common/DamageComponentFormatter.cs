/*
 * Encodes a DamageComponent as a ten-element MessagePack array and decodes it by position. Element
 * 0 is a nested SourceInfo. Elements 1 to 4 are the skill, hit, target and damage integers, and
 * elements 5 and 6 are the crit and block flags. Elements 7 to 9 are a Pos2d and a Unity Vector3
 * and Quaternion. Value types such as the Pos2d, Vector3 and Quaternion are encoded entirely by
 * formatters from the resolver, which must have one registered for each of them. Deserialize
 * collects all elements into locals and builds the object once the array has been read. A null
 * component is a single nil byte.
 */
using System;
using MessagePack;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace MessagePack.Formatters.Common
{
    using Common;

    [SuppressMessage("Style", "IDE0063:Simplify Using", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE0083:Pattern matching 'not expression' can be used", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1206:Use conditional access", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1213:Remove unused member declaration.", Justification = "Generated Code")]
    public sealed class DamageComponentFormatter : IMessagePackFormatter<global::Common.DamageComponent>
    {

        /// <summary>
        /// The return value is the byte count written from offset. bytes is by ref so nested
        /// formatters can enlarge the buffer.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.DamageComponent value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Ten must equal the number of writes that follow. The one-byte fixed header form only
            // covers counts up to 15, which leaves room for five more members.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 10);
            // SourceInfo is written by the resolver's SourceInfo formatter, so a null SourceInfo
            // is left to that formatter to encode.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.SourceInfo>().Serialize(ref bytes, offset, value.SourceInfo, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.SkillId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.HitId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.TargetId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.DamageValue, formatterResolver);
            // Crit and Block take one byte each in MessagePack, as true or false markers.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Boolean>().Serialize(ref bytes, offset, value.Crit, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Boolean>().Serialize(ref bytes, offset, value.Block, formatterResolver);
            // Pos, DamageOffset and DamageRot depend on the resolver providing formatters for
            // Pos2d, Vector3 and Quaternion. GetFormatterWithVerify fails when one is missing.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Pos2d>().Serialize(ref bytes, offset, value.Pos, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::UnityEngine.Vector3>().Serialize(ref bytes, offset, value.DamageOffset, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::UnityEngine.Quaternion>().Serialize(ref bytes, offset, value.DamageRot, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize returns the total bytes taken by this component, including everything nested
        /// under SourceInfo.
        /// </summary>
        public global::Common.DamageComponent Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A single nil byte stands for a null component.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length comes from the payload. Fewer than 10 elements leaves the later fields at
            // their defaults, and more than 10 causes the extras to be skipped.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __SourceInfo__ = default(global::Common.SourceInfo);
            var __SkillId__ = default(global::System.Int32);
            var __HitId__ = default(global::System.Int32);
            var __TargetId__ = default(global::System.Int32);
            var __DamageValue__ = default(global::System.Int32);
            var __Crit__ = default(global::System.Boolean);
            var __Block__ = default(global::System.Boolean);
            var __Pos__ = default(global::Common.Pos2d);
            var __DamageOffset__ = default(global::UnityEngine.Vector3);
            var __DamageRot__ = default(global::UnityEngine.Quaternion);

            // The loop header adds each element's readSize to offset, so each case must set it.
            // With length 8, DamageOffset stays the zero vector and DamageRot stays
            // default(Quaternion), which is all zeros and not the identity rotation.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // The nested SourceInfo formatter reports its full size, including its own
                        // nested dictionary and skill data.
                        __SourceInfo__ = formatterResolver.GetFormatterWithVerify<global::Common.SourceInfo>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __SkillId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __HitId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __TargetId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __DamageValue__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        // Booleans are read directly, matching the Boolean formatter used by
                        // Serialize at indexes 5 and 6.
                        __Crit__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 6:
                        __Block__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 7:
                        __Pos__ = formatterResolver.GetFormatterWithVerify<global::Common.Pos2d>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        // Vector3 and Quaternion are read through the resolver, mirroring the
                        // writes at indexes 8 and 9.
                        __DamageOffset__ = formatterResolver.GetFormatterWithVerify<global::UnityEngine.Vector3>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        __DamageRot__ = formatterResolver.GetFormatterWithVerify<global::UnityEngine.Quaternion>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Elements past index 9 are skipped as whole values to keep offset
                        // aligned.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // After the loop, readSize is replaced with the span of the whole array.
            readSize = offset - startOffset;

            // Properties are assigned only after every element has parsed successfully.
            var ____result = new global::Common.DamageComponent();
            ____result.SourceInfo = __SourceInfo__;
            ____result.SkillId = __SkillId__;
            ____result.HitId = __HitId__;
            ____result.TargetId = __TargetId__;
            ____result.DamageValue = __DamageValue__;
            ____result.Crit = __Crit__;
            ____result.Block = __Block__;
            ____result.Pos = __Pos__;
            ____result.DamageOffset = __DamageOffset__;
            ____result.DamageRot = __DamageRot__;
            return ____result;
        }
    }
}
