/*
 * Defines the per-item extension records stored in ItemData.ParamDict, each a MySerializable with
 * its own op code: an expiry time, a selectable id-to-count table, and auto-increase bookkeeping
 * used by ItemData.Count.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject(false)]
    public class ItemParam : MySerializable
    {
        public override ushort GetOpCode()
        {
            return 57638;
        }
    }

    [MessagePackObject(false)]
    public class ItemParamExpireTime : ItemParam
    {
        /// <summary>
        /// Sentinel for no expiry. CanExpire is true only when ExpireTime is strictly before it, so
        /// a new ItemParamExpireTime never expires until ExpireTime is set.
        /// </summary>
        public static DateTime NO_EXPIRE_TIME = new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [Key(0)]
        public DateTime ExpireTime = NO_EXPIRE_TIME;

        public bool CanExpire()
        {
            return ExpireTime < NO_EXPIRE_TIME;
        }

        public override ushort GetOpCode()
        {
            return 3427;
        }
    }

    [MessagePackObject(false)]
    public class ItemParamSelectable : ItemParam
    {
        [Key(0)] public Dictionary<int, int> IdCountDict = new Dictionary<int, int>();

        public override ushort GetOpCode()
        {
            return 43922;
        }
    }

    public class ItemParamAutoIncrease : ItemParam
    {
        [Key(0)] public float Decimal;
        [Key(1)] public long LastUpdateTime;
        [Key(2)] public float IncreaseSpeed;

        public override ushort GetOpCode()
        {
            return 19947;
        }
    }
}
