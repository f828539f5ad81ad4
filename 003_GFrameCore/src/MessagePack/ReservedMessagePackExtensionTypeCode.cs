/*
 * Names extension type code -1 for DateTime; MessagePack reserves negative codes.
 */
using System;

namespace MessagePack
{
    public static class ReservedMessagePackExtensionTypeCode
    {
        public const sbyte DateTime = -1;
    }
}
