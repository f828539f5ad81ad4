/*
 * A MessagePack-serialized award record. Keys 0 to 5 fix each field's position in the packed data,
 * and GetOpCode returns a fixed message code for this type.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class AwardData : MySerializable
    {
        [Key(0)]
        public int Index;

        [Key(1)]
        public int Id;

        [Key(2)]
        public int Amount;

        [Key(3)]
        public Dictionary<string, ItemParam> ParamDict;

        [Key(4)]
        public int Agiotage;

        [Key(5)]
        public int AgiotageId;

        public override ushort GetOpCode()
        {
            return 26334;
        }
    }


}
