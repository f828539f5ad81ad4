using System.CodeDom.Compiler;

namespace GFrameCore
{
    [GeneratedCode("mpc", "1.0.7622.25613")]
    [OpCode]
    public enum InnerOpCode : ushort
    {
        None = 0,
        MPString = 10,
        MPInt = 11,
        MPLong = 12,
        MPBool = 13,
        MPFloat = 14,
        MPDouble = 15,
        MPIntArray = 16,
        MPStringArray = 17,
        ProfilerDataArray = 18,
        // Fix Request
        HotFixRequest = 19,
        MonitorConnData = 20,


        MPUniversal = 21,
    }
}
