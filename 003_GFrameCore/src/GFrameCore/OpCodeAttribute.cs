using System;

namespace GFrameCore
{
    /// <summary>
    /// Marks an enum whose members are opcodes: each member's name is the simple name of the
    /// message type that GetOpCode returns that value for (AutoMPG.RootSerializer reads them).
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
    public class OpCodeAttribute : Attribute
    {
    }
}
