/*
 * Declares attributes for classes and structs, read through reflection elsewhere. GenerateClone
 * carries two switches, IgnoreTarget defaulting to false and Inherited to true, while
 * DontGenerateClone is a bare marker. ExplicitOpcode pins one ushort opcode to a type, and
 * NoOpcode marks a type as having none.
 */
using System;

namespace GFrameCore
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class GenerateCloneAttribute : Attribute
    {
        /// <summary>if true, not generate clone-check.</summary>
        public bool IgnoreTarget { get; set; }

        /// <summary>Set all derived types clone. default true.</summary>
        public bool Inherited { get; set; }

        public GenerateCloneAttribute()
        {
            IgnoreTarget = false;
            Inherited = true;
        }
    }

    /// <summary>
    /// not generate clone-check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class DontGenerateCloneAttribute : Attribute
    {
    }

    /// <summary>
    /// Inherited = false here, so a derived type does not pick up its base's opcode through
    /// reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public class ExplicitOpcodeAttribute : Attribute
    {
        public ushort Opcode { get; private set; }

        public ExplicitOpcodeAttribute(ushort opcode)
        {
            Opcode = opcode;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public class NoOpcodeAttribute : Attribute
    {
    }
}
