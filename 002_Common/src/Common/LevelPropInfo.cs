/*
 * Data holder with no config attribute, pairing a level with a map from PropType to an integer
 * value.
 */
using System.Collections.Generic;
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class LevelPropInfo
    {
        public int Level;
        public Dictionary<PropType, int> Props;
    }
}
