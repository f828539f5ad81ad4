/*
 * Holds one inventory item of a player, both as a MessagePack message and as a PetaPoco row in the
 * ItemData table. Extra per-item state lives in ParamDict, one ItemParam per class name. Count
 * wraps the stored _Count: for items with ItemParamAutoIncrease it adds the amount accrued since
 * LastUpdateTime, and writing it settles the fractional remainder and restarts the clock.
 */
using Config;
using MessagePack;
using Newtonsoft.Json;
using PetaPoco;
using System;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject(false)]
    [TableName("ItemData")]
    public class ItemData : MySerializable, IPoco
    {
        [Key(0)]
        [Column("PlayerId")]
        public long PlayerId { get; set; }

        [Key(1)]
        [Column("ItemIndex")]
        public int ItemIndex { get; set; }

        [Key(2)]
        [Column("Id")]
        public int Id { get; set; }

        [Key(3)]
        [Column("Count")]
        public int _Count { get; set; }

        /// <summary>
        /// Count is computed, so it is excluded from MessagePack, the database and JSON; only
        /// _Count is persisted.
        /// </summary>
        [IgnoreMember]
        [Ignore]
        [JsonIgnore]
        public int Count
        {
            get
            {
                var autoIncrease = GetParam<ItemParamAutoIncrease>();
                if (autoIncrease != null)
                {
                    var speed = autoIncrease.IncreaseSpeed;
                    var maxCount = Info.AutoIncreaseMaxCount;
                    // A rising counter already at or above the cap returns the stored value
                    // unchanged, even when that value is above the cap.
                    if (speed > 0 && _Count >= maxCount)
                    {
                        return _Count;
                    }
                    
                    var now = TimeManager.Instance.GetTime();
                    var last = autoIncrease.LastUpdateTime;
                    var sec = Formula.SecondToHour(TimeManager.CalcTimeElapsed(last, now));
                    // Example: _Count 3, speed 2, elapsed time converting to 1.5 and Decimal 0.25
                    // give 3 + 3 + 0.25 = 6.25, which is truncated to 6 and then clamped to
                    // 0..AutoIncreaseMaxCount.
                    return MathUtils.Clamp((int)(_Count + sec * speed + autoIncrease.Decimal), 0, maxCount);
                }
                else
                {
                    return _Count;
                }
            }
            set
            {
                var autoIncrease = GetParam<ItemParamAutoIncrease>();
                if (autoIncrease != null)
                {
                    var speed = autoIncrease.IncreaseSpeed;
                    var interval = Formula.SecondToHour(TimeManager.Instance.CalcTimeElapsed(autoIncrease.LastUpdateTime));
                    // final is the unrounded accrued count. While it is still within range, its
                    // fraction carries into Decimal; once a rising count reaches the cap or a
                    // falling one drops below zero, the fraction is dropped.
                    var final = _Count + speed * interval + autoIncrease.Decimal;
                    if (speed > 0 && final < Info.AutoIncreaseMaxCount ||
                        speed < 0 && final >= 0 ||
                        speed == 0)
                    {
                        autoIncrease.Decimal = final - (int)final;
                    }
                    else
                    {
                        autoIncrease.Decimal = 0;
                    }

                    // Restarting the clock means later reads accrue from now on top of value, so
                    // whole units accrued so far are kept only if the caller writes them in.
                    autoIncrease.LastUpdateTime = TimeManager.Instance.GetTime();
                }

                _Count = value;
            }
        }

        [Key(4)]
        [Column("ParamDict")]
        public Dictionary<string, ItemParam> ParamDict { get; set; }
        
        private ItemInfo _Info;
        
        [IgnoreMember]
        [Ignore]
        [JsonIgnore]
        public ItemInfo Info
        {
            get
            {
                // The config is cached on first read and is not reloaded if Id later changes.
                if (_Info == null)
                {
                    _Info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(Id);
                }

                return _Info;
            }
        }

        [IgnoreMember]
        [Ignore]
        [JsonIgnore]
        public Player Player { get; set; }

        #region Param

        public T GetParam<T>() where T : ItemParam
        {
            if (ParamDict == null)
            {
                return null;
            }

            ItemParam value;
            // The key is the type's simple name, the same one AddParam uses; a stored param of
            // another class yields null through the as cast.
            if (!ParamDict.TryGetValue(typeof(T).Name, out value))
            {
                return null;
            }

            return value as T;
        }

        public bool ExistParam(Type t)
        {
            return ParamDict != null && ParamDict.ContainsKey(t.Name);
        }

        public void AddParam(ItemParam p)
        {
            if (ParamDict == null)
            {
                ParamDict = new Dictionary<string, ItemParam>();
            }

            ParamDict[p.GetType().Name] = p;
        }

        public void RemoveParam(Type t)
        {
            if (ParamDict == null)
            {
                return;
            }

            ParamDict.Remove(t.Name);
        }

        #endregion


        #region Helper

        public bool CanExpire()
        {
            var info = GetParam<ItemParamExpireTime>();
            return info != null && info.CanExpire();
        }

        public bool IsExpired()
        {
            var info = GetParam<ItemParamExpireTime>();
            if (info == null)
            {
                return false;
            }

            if (!info.CanExpire())
            {
                return false;
            }

            // Only a param whose ExpireTime is before the no-expiry sentinel can expire, and it is
            // compared against TimeManager's current DateTime.
            return TimeManager.Instance.GetDateTime() > info.ExpireTime;
        }

        public void UpdateAutoIncreaseSpeed(float speed)
        {
            var param = GetParam<ItemParamAutoIncrease>();
            if (param == null)
            {
                return;
            }

            // Writing the current computed Count back folds everything accrued at the old speed
            // into _Count and Decimal, so the new speed applies only from now on.
            Count = Count;
            param.IncreaseSpeed = speed;
        }

        #endregion
        
        public override ushort GetOpCode()
        {
            return 55300;
        }
    }
}
