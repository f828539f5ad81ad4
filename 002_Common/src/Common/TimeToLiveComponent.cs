/*
 * Serialized lifetime record of a start time and a duration. Every assignment marks the component
 * dirty, even when the value is unchanged, so listeners see each write.
 */
using System;
using MessagePack;

namespace Common
{
    [System.Serializable]
    [MessagePackObject]
    public class TimeToLiveComponent : EcComponent
    {

        private long _StartTime;
        private float _Duration;
        [Key(0)]
        public long StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                _StartTime = value;
                Dirty();
            }
        }
        [Key(1)]
        public float Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                _Duration = value;
                Dirty();
            }
        }


        public override ushort GetOpCode()
        {
            return 54196;
        }
    }
}
