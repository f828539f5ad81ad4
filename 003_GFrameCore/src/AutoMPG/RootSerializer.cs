/*
 * The constructor builds, once, an opcode-to-type table and a type-to-formatter table by
 * reflection. Serialize and Deserialize then work from those tables, creating and caching one
 * BodyFormatter per message type on first use. Body is the only path to a message's own fields,
 * while MessageResolver hands out the wrapping formatter for message-typed fields. Only assemblies
 * already loaded when the constructor runs are scanned.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

using GFrameCore;

namespace AutoMPG
{
    /// <summary>
    /// The root of the message format: a message goes out as the array [opcode, body], the opcode
    /// from GetOpCode and the body from the formatter of the message's own type; reading takes the
    /// type back from the opcode. Nested messages come through here too (BaseSerializable), so a
    /// field may hold any subtype. A null message is nil.
    /// The opcode table is read from the enums marked [OpCode] (member name = simple name of the
    /// type); the formatters are the hand-written IMessagePackFormatter classes; every other type
    /// goes to the package's standard resolver (it builds the [MessagePackObject] formatters).
    /// Both are looked up in the game's assembly and the assemblies built over it.
    /// </summary>
    public class RootSerializer : IRootSerializer
    {
        /// <summary>
        /// Opcode to message type; filled only in the constructor and only read after that.
        /// </summary>
        private readonly Dictionary<ushort, Type> myTypes = new Dictionary<ushort, Type>();
        // type -> its hand-written IMessagePackFormatter<type>
        private readonly Dictionary<Type, IMessagePackFormatter> myFormatters = new Dictionary<Type, IMessagePackFormatter>();
        /// <summary>
        /// Filled lazily by Body from whatever thread serializes; GetOrAdd keeps one stored value
        /// per type.
        /// </summary>
        private readonly ConcurrentDictionary<Type, BodyFormatter> myBodies = new ConcurrentDictionary<Type, BodyFormatter>();

        public RootSerializer()
        {
            Assembly own = typeof(RootSerializer).Assembly;
            string ownName = own.GetName().Name;
            var messageTypes = new Dictionary<string, List<Type>>();
            var opCodeEnums = new List<Type>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Keeps this assembly and every non-dynamic assembly that directly references it;
                // an assembly that reaches it only through another assembly is skipped.
                if (asm != own && (asm.IsDynamic || !asm.GetReferencedAssemblies().Any(n => n.Name == ownName)))
                {
                    continue;
                }
                foreach (Type t in asm.GetTypes())
                {
                    // Open generic definitions cannot be instantiated, so they are never
                    // registered.
                    if (t.IsGenericTypeDefinition)
                    {
                        continue;
                    }
                    if (t.IsEnum && t.IsDefined(typeof(OpCodeAttribute), false))
                    {
                        opCodeEnums.Add(t);
                    }
                    else if (typeof(GSerializable).IsAssignableFrom(t))
                    {
                        // Grouped by simple name, since enum members name types without a
                        // namespace.
                        List<Type> list;
                        if (!messageTypes.TryGetValue(t.Name, out list))
                        {
                            messageTypes[t.Name] = list = new List<Type>();
                        }
                        list.Add(t);
                    }
                    else if (t.IsClass && !t.IsAbstract && typeof(IMessagePackFormatter).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        // Because of the else-if chain, a message type that also implements a
                        // formatter interface is never registered as a formatter. A class with
                        // several IMessagePackFormatter<X> interfaces gets one new instance per X,
                        // and a later class for the same X replaces an earlier one.
                        foreach (Type i in t.GetInterfaces())
                        {
                            if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMessagePackFormatter<>))
                            {
                                myFormatters[i.GetGenericArguments()[0]] = (IMessagePackFormatter)Activator.CreateInstance(t);
                            }
                        }
                    }
                }
            }

            foreach (Type e in opCodeEnums)
            {
                foreach (FieldInfo field in e.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    List<Type> list;
                    if (messageTypes.TryGetValue(field.Name, out list))
                    {
                        // two types of one name: the one in the enum's namespace
                        Type type = list.Find(x => x.Namespace == e.Namespace) ?? list[0];
                        // Convert.ToUInt16 throws OverflowException for a member value outside
                        // 0..65535. Members with no matching type are ignored, and a value shared
                        // by two members keeps the type seen last. Example: a member Team = 102 in
                        // an enum of namespace Common maps 102 to Common.Team even if another Team
                        // exists.
                        myTypes[Convert.ToUInt16(field.GetRawConstantValue())] = type;
                    }
                }
            }
        }

        /// <summary>
        /// The hand-written formatters of plain types; those of messages serve as bodies only.
        /// </summary>
        public IMessagePackFormatter[] GetFormatters()
        {
            // Filtering by key leaves a formatter written for a message type reachable only
            // through Body.
            return myFormatters.Where(kv => !typeof(GSerializable).IsAssignableFrom(kv.Key)).Select(kv => kv.Value).ToArray();
        }

        public IFormatterResolver[] GetResolvers()
        {
            // MessageResolver comes first, so message types get the root wrapper. For any other
            // type it returns null, leaving that type to StandardResolver.
            return new IFormatterResolver[] { MessageResolver.Instance, StandardResolver.Instance };
        }

        public int Serialize(ref byte[] bytes, int offset, GSerializable obj, IFormatterResolver solver)
        {
            if (obj == null)
            {
                // A null message is the single nil byte, and that count is returned.
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }
            int startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            // The opcode is written as given. Reading it back needs the same value in the opcode
            // table, or Deserialize throws.
            offset += MessagePackBinary.WriteUInt16(ref bytes, offset, obj.GetOpCode());
            // The formatter is chosen by runtime type, so a subtype held in a base-typed field
            // writes its own fields.
            offset += Body(obj.GetType()).Serialize(ref bytes, offset, obj, solver);
            return offset - startOffset;
        }

        public GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil takes one byte, so readSize is 1.
                readSize = 1;
                return null;
            }
            int startOffset = offset;
            // The element count is read only to step past the header; it is not compared with 2.
            MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            ushort opCode = MessagePackBinary.ReadUInt16(bytes, offset, out readSize);
            offset += readSize;
            Type type;
            if (!myTypes.TryGetValue(opCode, out type))
            {
                throw new InvalidOperationException("no message type has the opcode " + opCode);
            }
            GSerializable obj = Body(type).Deserialize(bytes, offset, solver, out readSize);
            offset += readSize;
            // readSize becomes the whole span from the header through the body.
            readSize = offset - startOffset;
            return obj;
        }

        private BodyFormatter Body(Type type)
        {
            return myBodies.GetOrAdd(type, t =>
            {
                IMessagePackFormatter formatter;
                if (!myFormatters.TryGetValue(t, out formatter))
                {
                    // StandardResolver is asked directly, not the resolver passed in. The result
                    // is the type's own field formatter, not the wrapper that MessageResolver
                    // returns for message types.
                    MethodInfo get = typeof(IFormatterResolver).GetMethod("GetFormatter").MakeGenericMethod(t);
                    formatter = (IMessagePackFormatter)get.Invoke(StandardResolver.Instance, null);
                }
                if (formatter == null)
                {
                    // A throw here leaves nothing cached, so the next call for the same type tries
                    // again.
                    throw new InvalidOperationException("no formatter for " + t);
                }
                // The non-generic base lets one dictionary hold formatters for types known only at
                // run time.
                return (BodyFormatter)Activator.CreateInstance(typeof(BodyFormatter<>).MakeGenericType(t), formatter);
            });
        }

        private abstract class BodyFormatter
        {
            public abstract int Serialize(ref byte[] bytes, int offset, GSerializable obj, IFormatterResolver solver);

            public abstract GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize);
        }

        private sealed class BodyFormatter<T> : BodyFormatter where T : GSerializable
        {
            private readonly IMessagePackFormatter<T> myFormatter;

            public BodyFormatter(IMessagePackFormatter formatter)
            {
                myFormatter = (IMessagePackFormatter<T>)formatter;
            }

            public override int Serialize(ref byte[] bytes, int offset, GSerializable obj, IFormatterResolver solver)
            {
                // obj's runtime type is the key that chose this formatter, so the cast to T holds.
                return myFormatter.Serialize(ref bytes, offset, (T)obj, solver);
            }

            public override GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize)
            {
                return myFormatter.Deserialize(bytes, offset, solver, out readSize);
            }
        }

        /// <summary>
        /// Gives every message type the formatter that goes through the root.
        /// </summary>
        private sealed class MessageResolver : IFormatterResolver
        {
            public static readonly MessageResolver Instance = new MessageResolver();

            public IMessagePackFormatter<T> GetFormatter<T>()
            {
                return Cache<T>.Formatter;
            }

            private static class Cache<T>
            {
                /// <summary>
                /// Computed once per T by the static initializer; types that are not GSerializable
                /// get null.
                /// </summary>
                public static readonly IMessagePackFormatter<T> Formatter = typeof(GSerializable).IsAssignableFrom(typeof(T))
                    ? (IMessagePackFormatter<T>)Activator.CreateInstance(typeof(BaseSerializable<>).MakeGenericType(typeof(T)))
                    : null;
            }
        }
    }
}
