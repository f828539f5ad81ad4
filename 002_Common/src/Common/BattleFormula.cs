/*
 * Pure static battle maths over property dictionaries keyed by PropType, with values stored as
 * ints. GetProp fills in the configured default for a missing key and converts values flagged as
 * float in config. Damage and EffectRate read attacker and target stats to roll block and crit and
 * to compute results. The Calc* builders read per-level rows from LevelPropParser, scale them by
 * factor tables and rank multipliers, and combine them with MergeProps and AddProps.
 * CalcCharacterAllBattleProps layers equipment and passive skill props onto profession base stats
 * and turns percent stats into flat bonuses. Every helper returns a new dictionary rather than
 * changing its inputs.
 */
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;

namespace Common
{
    public class BattleFormula
    {
        public static int Damage(Dictionary<PropType, int> sourceProps, ElementType sourceEleType, Dictionary<PropType, int> targetProps, ElementType targetEleType, PropType skillDamagePercentProp, out bool isCrit, out bool isBlock)
        {
            //闪避判定，格挡
            var block = GetProp(targetProps, PropType.Block);
            // Precise is the divisor of the block term, so higher attacker precision shrinks the
            // target's chance to block. For example, Block 50 against Precise 100 gives 50 * 0.5 /
            // 100 = 0.25 before the flat percent adjustments.
            var precise = GetProp(sourceProps, PropType.Precise) + GetProp(sourceProps, PropType.BasePrecise);
            var blockRate = block * 0.5f / precise + GetProp(targetProps, PropType.BlockPercent) - GetProp(sourceProps, PropType.BlockAvoidPercent);
            // Block is rolled first, and a blocked hit skips the crit roll entirely, so the two
            // outcomes never apply to the same hit.
            isBlock = RandomJudge(blockRate);
            if (isBlock)
                isCrit = false;
            else
            {
                //闪避判定，暴击
                var critRate = GetProp(sourceProps, PropType.CritRate);
                var critAvoid = GetProp(targetProps, PropType.CritAvoid) + GetProp(targetProps, PropType.BaseCritAvoid);
                // The base crit chance is 0.05 plus a ratio term. With CritRate 100 and CritAvoid
                // 100 it is 100 * 0.475 / 100 + 0.05 = 0.525, and the attacker's and target's
                // percent props then shift it.
                var critRateCoff = critRate * 0.475f / critAvoid + 0.05f + GetProp(sourceProps, PropType.CritRatePercent) - GetProp(targetProps, PropType.CritAvoidPercent);
                isCrit = RandomJudge(critRateCoff);
            }

            //伤害=攻撃力²/（攻撃力+防御力），其中攻撃为攻击者属性的攻击力，防御则为被攻击目标的防御力。
            var attack = GetProp(sourceProps, PropType.Attack);
            var defence = GetProp(targetProps, PropType.Defence);
            var percentFactor = GetProp(sourceProps, skillDamagePercentProp);
            // The skill's percent prop multiplies base attack before the flat value from the
            // paired prop is added. The flat prop comes from SkillPercentPropToValueProp, which
            // adds 10 to the enum value.
            attack *= percentFactor;
            var valueProp = SkillPercentPropToValueProp(skillDamagePercentProp);
            var valueFactor = GetProp(sourceProps, valueProp);
            attack += valueFactor;
            // Squaring over attack plus defence means equal attack and defence halve the damage.
            // Attack 100 against Defence 100 gives 10000 / 200 = 50, and attack 150 against the
            // same defence gives 22500 / 250 = 90.
            var damage = attack * attack / (attack + defence);

            //伤害增加减免
            damage = damage * (1 + GetProp(sourceProps, PropType.DmgAddPercent)) * (1 - GetProp(targetProps, PropType.DmgReducePercent)) + GetProp(sourceProps, PropType.DmgAdd) - GetProp(targetProps, PropType.DmgReduce);

            //暴击伤害加成计算
            if (isCrit)
                damage = damage * (1 + GetProp(sourceProps, PropType.CritPowerPercent) - GetProp(targetProps, PropType.CritDefPercent));
            //格挡伤害减免计算
            if (isBlock)
                damage = damage * (1 - GetProp(targetProps, PropType.BlockValuePercent) + GetProp(sourceProps, PropType.BlockPenetratePercent));
            //最终伤害结果
            var finalDamage = (int)Math.Max(0, damage);

            return finalDamage;
        }

        /// <summary>
        /// Skill percent props occupy the ten enum values 200 through 209.
        /// </summary>
        public static bool IsSkillPercentProp(PropType propType)
        {
            var val = (int)propType;
            var s = 200;
            if (val >= s && val < s + 10)
                return true;
            return false;
        }

        /// <summary>
        /// Skill value props occupy the ten enum values 210 through 219, offset by 10 from the
        /// percent range.
        /// </summary>
        public static bool IsSkillValueProp(PropType propType)
        {
            var val = (int)propType;
            var s = 210;
            if (val >= s && val < s + 10)
                return true;
            return false;
        }

        /// <summary>
        /// This relies on each percent prop sitting exactly 10 above its value prop in the enum.
        /// For example, value 203 maps to 213.
        /// </summary>
        public static PropType SkillPercentPropToValueProp(PropType propType)
        {
            return propType + 10;
        }

        public static float ElementTypeAttackFactor(ElementType sourceType, ElementType targetType)
        {
            //五行克制，混沌克制一切，木克土，土克水，水克火，火克金，金克木
            //阴克阳，阳克阴
            switch (sourceType)
            {
                case ElementType.Hundun:
                    // Hundun gets the bonus against every other type, including None or unlisted
                    // values, and 1 only against itself.
                    return targetType == ElementType.Hundun ? 1 : Const.ElementTypeFactor;
                case ElementType.Jin:
                    return targetType == ElementType.Mu ? Const.ElementTypeFactor : 1;
                case ElementType.Mu:
                    return targetType == ElementType.Tu ? Const.ElementTypeFactor : 1;
                case ElementType.Shui:
                    return targetType == ElementType.Huo ? Const.ElementTypeFactor : 1;
                case ElementType.Huo:
                    return targetType == ElementType.Jin ? Const.ElementTypeFactor : 1;
                case ElementType.Tu:
                    return targetType == ElementType.Shui ? Const.ElementTypeFactor : 1;
                case ElementType.Yin:
                    return targetType == ElementType.Yang ? Const.ElementTypeFactor : 1;
                case ElementType.Yang:
                    return targetType == ElementType.Yin ? Const.ElementTypeFactor : 1;
                // Unlisted source types, and any pairing without an advantage, return a neutral
                // factor of 1.
                default:
                    return 1;
            }
        }

        public static float EffectRate(Dictionary<PropType, int> sourceProps, Dictionary<PropType, int> targetProps, float baseRate)
        {
            var sourceEffectRate = GetProp(sourceProps, PropType.BaseEffectRate) + GetProp(sourceProps, PropType.EffectRate);
            var targetEffectDodge = GetProp(targetProps, PropType.BaseEffectDodge) + GetProp(targetProps, PropType.EffectDodge);
            // The result is baseRate shifted by a term between -1 and +1. Equal effect rate and
            // dodge leave baseRate unchanged, zero dodge adds 1, and zero effect rate subtracts 1.
            // The result is not clamped.
            var effectRate = baseRate + 2 * sourceEffectRate / (sourceEffectRate + targetEffectDodge) - 1;
            return effectRate;
        }

        public static float CalcRoundInterval(Dictionary<PropType, int> props)
        {
            //东方为3秒，中等速度为6秒，最慢为10秒
            return InverseCurve(GetProp(props, PropType.Speed), 3, 10, 100);
        }

        public static int SkillCD(Dictionary<PropType, int> props)
        {
            // GetProp may return a float-converted value when the CD prop is flagged float, and
            // the cast truncates it.
            return (int)GetProp(props, PropType.CD);
        }

        public static float GetEquipRankFactor(int rank)
        {
            switch(rank)
            {
                case (int)Rank.Fan: return 0.25f;
                case (int)Rank.Yellow: return 0.3f;
                case (int)Rank.Green: return 0.35f;
                case (int)Rank.Blue: return 0.5f;
                case (int)Rank.Purple: return 0.6f;
                case (int)Rank.Gold: return 0.7f;
                case (int)Rank.Diao: return 1f;
                case (int)Rank.Red: return 1.25f;
                case (int)Rank.HeiJin: return 1.5f;
                case (int)Rank.Fang: return 2f;
                case (int)Rank.Te1: return 2.5f;
                case (int)Rank.Te2: return 3f;
                case (int)Rank.Te3: return 4f;
                case (int)Rank.Te4: return 5f;
                case (int)Rank.Te5: return 6f;
                default:
                    // Unknown ranks are logged and fall back to the Green factor, 0.35.
                    LogUtils.Error($"GetEquipRankFactor Unsupported rank:{rank}");
                    return 0.35f;
            }
        }

        public static float GetSkillPassiveRankFactor(int rank)
        {
            switch (rank)
            {
                case (int)Rank.Fan: return 0.4f;
                case (int)Rank.Blue: return 0.65f;
                case (int)Rank.Diao: return 1f;
                case (int)Rank.Red: return 1.25f;
                case (int)Rank.HeiJin: return 1.5f;
                case (int)Rank.Fang: return 2f;
                case (int)Rank.Te1: return 2.5f;
                case (int)Rank.Te2: return 3f;
                case (int)Rank.Te3: return 4f;
                case (int)Rank.Te4: return 5f;
                case (int)Rank.Te5: return 6f;
                default:
                    // Unknown ranks are logged and fall back to the Fan factor, 0.4.
                    LogUtils.Error($"GetSkillRankFactor Unsupported rank:{rank}");
                    return 0.4f;
            }
        }

        public static float GetSkillActiveRankFactor(int rank)
        {
            switch (rank)
            {
                case (int)Rank.Fan: return 0.85f;
                case (int)Rank.Blue: return 0.92f;
                case (int)Rank.Diao: return 1f;
                case (int)Rank.Red: return 1.08f;
                case (int)Rank.HeiJin: return 1.17f;
                case (int)Rank.Fang: return 1.28f;
                case (int)Rank.Te1: return 1.41f;
                case (int)Rank.Te2: return 1.47f;
                case (int)Rank.Te3: return 1.67f;
                case (int)Rank.Te4: return 1.88f;
                case (int)Rank.Te5: return 2.11f;
                default:
                    LogUtils.Error($"GetSkillRankFactor Unsupported rank:{rank}");
                    // Unknown ranks are logged and return 0.4.
                    return 0.4f;
            }
        }

        public static Dictionary<PropType, int> CalcSkillProps(SkillPropCfg propCfg, float level, int rank)
        {
            return CalcSkillProps(propCfg.PropId, propCfg.PropFactors, propCfg.RankPropId, propCfg.RankScalePropId, level, rank);
        }

        public static Dictionary<PropType, int> CalcSkillProps(int propId , Dictionary<PropType, int> propFactors, int rankPropId, int rankScalePropId, float level, int rank)
        {
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            var props = levelParser.GetProps(propId, level);
            // Passing true drops every level prop that has no entry in propFactors, so the factor
            // table also decides which props the skill has.
            props = ScaleProps(props, propFactors, true);
            var rankFactorProps = levelParser.GetProps(rankScalePropId, rank);
            // Passing false keeps props with no rank scale entry unchanged. Only the listed props
            // are multiplied by the rank-indexed factors.
            props = ScaleProps(props, rankFactorProps, false);
            // The optional flat rank props are summed in after scaling, so they are not affected
            // by either scale step.
            if (rankPropId > 0)
            {
                var rankProps = levelParser.GetProps(rankPropId, rank);
                props = MergeProps(props, rankProps);
            }

            return props;
        }

        public static Dictionary<PropType, int> CalcSkillPassiveProps(SkillInfo skillInfo, int level, int rank)
        {
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            if (skillInfo.PassivePropId <= 0)
            {
                return new Dictionary<PropType, int>();
            }
            // The inner scale keeps only props listed in PassivePropFactors. The outer scale
            // multiplies all of them by the rank factor and truncates each. For example, 200 with
            // a factor reading 1.5 becomes 300, and Blue's 0.65 then gives 195.
            return ScaleProps(ScaleProps(levelParser.GetProps(skillInfo.PassivePropId, level), skillInfo.PassivePropFactors, true), GetSkillPassiveRankFactor(rank));
        }

        public static Dictionary<PropType, int> CalcEquipMainProps(EquipInfo equipInfo, int level, int upgradeLevel)
        {
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            var baseMainProp = levelParser.GetProp(equipInfo.MainPropId, level, equipInfo.MainPropType);
            var upMainProp = levelParser.GetProp(equipInfo.MainUpgradePropId, upgradeLevel, equipInfo.MainPropType);
            // The base and upgrade values are summed before the rank factor is applied, and the
            // product is truncated. For example, 100 + 20 = 120 at Blue rank gives 60.
            var mainProp = (int)((baseMainProp + upMainProp) * GetEquipRankFactor(equipInfo.ItemInfo.Rank));
            var mainProps = new Dictionary<PropType, int>(1) { { equipInfo.MainPropType, mainProp } };
            return mainProps;
        }
        public static Dictionary<PropType, int> CalcEquipSecProps(EquipInfo equipInfo, int level, int upgradeLevel)
        {
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            var baseSecProp = levelParser.GetProp(equipInfo.SecPropId, level, equipInfo.SecPropType);
            var upSecProp = levelParser.GetProp(equipInfo.SecUpgradePropId, upgradeLevel, equipInfo.SecPropType);
            // This uses the same rank factor as the main prop, so the two scale together.
            var secProp = (int)((baseSecProp + upSecProp) * GetEquipRankFactor(equipInfo.ItemInfo.Rank));
            var secProps = new Dictionary<PropType, int>(1) { { equipInfo.SecPropType, secProp } };
            return secProps;
        }

        public static Dictionary<PropType, int> CalcEquipRefineProps(EquipInfo equipInfo, List<int> refineLevels)
        {
            var ret = new Dictionary<PropType, int>();
            // The loop runs over the configured refine slots, so refineLevels must have at least
            // that many entries. Extra entries are ignored.
            for(int i = 0; i < equipInfo.RefinePropTypes.Count; ++i)
            {
                var refineLevel = refineLevels[i];
                var refineProp = CalcEquipRefineProp(equipInfo, i, refineLevel);
                // Two slots with the same prop type are summed into one entry.
                if (ret.ContainsKey(refineProp.Item1))
                    ret[refineProp.Item1] += refineProp.Item2;
                else
                    ret.Add(refineProp.Item1, refineProp.Item2);
            }
            return ret;
        }

        public static (PropType, int) CalcEquipRefineProp(EquipInfo equipInfo, int refineIndex, int refineLevel)
        {
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            var propType = equipInfo.RefinePropTypes[refineIndex];
            var propValue = levelParser.GetProp(equipInfo.RefinePropId, refineLevel, propType);
            return (propType, propValue);
        }

        public static Dictionary<PropType, int> CalcEquipProps(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevels)
        {
            var mainProps = CalcEquipMainProps(equipInfo, level, upgradeLevel);
            var secProps = CalcEquipSecProps(equipInfo, level, upgradeLevel);
            var refineProps = CalcEquipRefineProps(equipInfo, refineLevels);
            // MergeProps sums matching keys, so a main and a secondary prop of the same type add
            // together.
            return MergeProps(MergeProps(mainProps, secProps), refineProps);
        }

        public static Dictionary<PropType, int> CalcCharacterBattleProps(Profession profession, int level, Jingjie jingJie)
        {
            var professionInfo = ConfigManager.Instance.GetParser<ProfessionInfoParser>().Get(profession);
            var levelParser = ConfigManager.Instance.GetParser<LevelPropParser>();
            var levelProps = levelParser.GetProps(professionInfo.LevelBattlePropId, level);
            var jingjieProps = levelParser.GetProps(professionInfo.JingjieBattlePropId, (int)jingJie);
            // AddProps starts each added key from its configured default when levelProps lacks it.
            return AddProps(levelProps, jingjieProps);
        }

        public static Dictionary<PropType, int> CalcCharacterAllBattleProps(Profession profession, int level, Jingjie jingJie, List<ItemData> equips, List<ItemData> skills)
        {
            var charProps = CalcCharacterBattleProps(profession, level, jingJie);
            var allEquipmentAndSkillProps = new Dictionary<PropType, int>();
            foreach (var equip in equips)
            {
                var equipParam = equip.GetParam<ItemParamEquip>();
                var equipInfo = equip.Info.PartInfo as EquipInfo;
                var singleEquipProps = CalcEquipProps(equipInfo, equipParam.Level, equipParam.UpgradeLevel, equipParam.RefineLevel);
                allEquipmentAndSkillProps = MergeProps(allEquipmentAndSkillProps, singleEquipProps);
            }
            foreach(var skill in skills)
            {
                //被动效果
                var skillParam = skill.GetParam<ItemParamSkill>();
                var skillInfo = ConfigManager.Instance.GetParser<SkillInfoParser>().Get(skill.Id);
                // A skill with level 0 or below takes the character's level for its passive stats.
                var skillPassiveProps = CalcSkillPassiveProps(skillInfo, skillParam.Level <= 0 ? level : skillParam.Level, skillParam.Rank);
                allEquipmentAndSkillProps = MergeProps(allEquipmentAndSkillProps, skillPassiveProps);
            }

            // Percent bonuses apply only to the character's base stats from charProps, not to
            // equipment or skill flat values. For example, base MaxHp 1000 with MaxHpPercent
            // reading 0.1 and equipment MaxHp 50 gives 50 + 100 = 150.
            var maxHpPercent = GetProp(allEquipmentAndSkillProps, PropType.MaxHpPercent);
            if (maxHpPercent != 0)
            {
                var baseMaxHp = GetRawProp(charProps, PropType.MaxHp);
                allEquipmentAndSkillProps.TryGetValue(PropType.MaxHp, out var maxHp);
                allEquipmentAndSkillProps[PropType.MaxHp] = maxHp + (int)(baseMaxHp * maxHpPercent);
                // The percent key is removed so the final AddProps does not also add it as a stat.
                allEquipmentAndSkillProps.Remove(PropType.MaxHpPercent);
            }
            var attackPercent = GetProp(allEquipmentAndSkillProps, PropType.AttackPercent);
            if (attackPercent != 0)
            {
                var baseAttack = GetRawProp(charProps, PropType.Attack);
                allEquipmentAndSkillProps.TryGetValue(PropType.Attack, out var attack);
                allEquipmentAndSkillProps[PropType.Attack] = attack + (int)(baseAttack * attackPercent);
                allEquipmentAndSkillProps.Remove(PropType.AttackPercent);
            }
            var defencePercent = GetProp(allEquipmentAndSkillProps, PropType.DefencePercent);
            if (defencePercent != 0)
            {
                var baseDefence = GetRawProp(charProps, PropType.Defence);
                allEquipmentAndSkillProps.TryGetValue(PropType.Defence, out var defence);
                allEquipmentAndSkillProps[PropType.Defence] = defence + (int)(baseDefence * defencePercent);
                allEquipmentAndSkillProps.Remove(PropType.DefencePercent);
            }
            var speedPercent = GetProp(allEquipmentAndSkillProps, PropType.SpeedPercent);
            if (speedPercent != 0)
            {
                var baseSpeed = GetRawProp(charProps, PropType.Speed);
                allEquipmentAndSkillProps.TryGetValue(PropType.Speed, out var speed);
                allEquipmentAndSkillProps[PropType.Speed] = speed + (int)(baseSpeed * speedPercent);
                allEquipmentAndSkillProps.Remove(PropType.SpeedPercent);
            }
            // Combined bonuses are added onto the base stats. Keys missing from charProps start
            // from their configured default.
            return AddProps(charProps, allEquipmentAndSkillProps);
        }


        public static float InverseCurve(float input, float min, float max, float baseValue)
        {
            // The output falls from max at input 0 toward min as input grows. It reaches the
            // midpoint when input equals baseValue.
            return (baseValue / (input + baseValue) * (max - min)) + min;
        }

        public static bool RandomJudge(float rate)
        {
            // The check uses <=, so a rate of 0.3 passes whenever the draw from
            // RandomUtils.Range(0, 1f) is at or below 0.3.
            return RandomUtils.Range(0, 1f) <= rate;
        }


        public static float GetProp(Dictionary<PropType, int> props, PropType type)
        {
            // The prop config is looked up on every call. It supplies both the default for missing
            // keys and the flag for int-to-float conversion.
            var propCfg = ConfigManager.Instance.GetParser<PropCfgInfoParser>().Get(type);
            bool success = props.TryGetValue(type, out var iVal);
            if (!success)
                iVal = propCfg.DefValue;
            if (propCfg.Float)
                return Int2Float(iVal);
            return iVal;
        }

        public static int GetRawProp(Dictionary<PropType, int> props, PropType type)
        {
            bool success = props.TryGetValue(type, out var val);
            if(!success)
                val =  ConfigManager.Instance.GetParser<PropCfgInfoParser>().Get(type).DefValue;
            return val;
        }

        public static float Int2Float(int val)
        {
            return Formula.Int2Float(val);
        }

        public static Dictionary<PropType, int> MergeProps(Dictionary<PropType, int> props1, Dictionary<PropType, int> props2)
        {
            // props1 is copied so neither input is changed. Keys only in props2 are added as they
            // are, with no configured default.
            var props = new Dictionary<PropType, int>(props1);
            foreach (var prop in props2)
            {
                bool success = props.TryGetValue(prop.Key, out int val);
                if (!success)
                    props.Add(prop.Key, prop.Value);
                else
                    props[prop.Key] = val + prop.Value;
            }
            return props;
        }

        public static Dictionary<PropType, int> AddProps(Dictionary<PropType, int> props, Dictionary<PropType, int> addProps)
        {
            var props2 = new Dictionary<PropType, int>(props);
            // A null addProps yields a plain copy of props.
            if (addProps == null)
                return props2;
            foreach (var prop in addProps)
            {
                // GetRawProp makes a missing key start from its configured default rather than 0,
                // which is where this differs from MergeProps.
                props2[prop.Key] = GetRawProp(props2, prop.Key) + prop.Value;
            }
            return props2;
        }

        public static Dictionary<PropType, int> ScaleProps(Dictionary<PropType, int> props, Dictionary<PropType, int> scaleProps, bool removeUnscaled)
        {
            if(props == null)
            {
                LogUtils.Error("ScaleProps props == null");
                // A null props is logged and returns null, so callers chaining ScaleProps must
                // tolerate null.
                return null;
            }
            if(scaleProps == null)
            {
                // With no scale table, the flag decides between keeping every prop and dropping
                // them all.
                if (!removeUnscaled) return new Dictionary<PropType, int>(props);
                return new Dictionary<PropType, int>();
            }
            var ret = new Dictionary<PropType, int>(props.Count);
            foreach (var kv in props)
            {
                var scaleSuccess = scaleProps.TryGetValue(kv.Key, out var scaleProp);
                if (!scaleSuccess)
                {
                    if (!removeUnscaled)
                        ret.Add(kv.Key, kv.Value);
                }
                else
                {
                    float scaleVal = Int2Float(scaleProp);
                    // Each stored scale value goes through Int2Float before multiplying, and the
                    // product is truncated toward zero by the cast.
                    ret.Add(kv.Key, (int)(kv.Value * scaleVal));
                }
                    
            }
            return ret;
        }

        public static Dictionary<PropType, int> ScaleProps(Dictionary<PropType, int> props, float factor)
        {
            var ret = new Dictionary<PropType, int>(props.Count);
            foreach (var prop in props)
            {
                // Each value is multiplied by the same factor and truncated toward zero.
                ret.Add(prop.Key, (int)(prop.Value * factor));
            }
            return ret;
        }

        public static Dictionary<PropType, int> LerpProps(Dictionary<PropType, int> lProps, Dictionary<PropType, int> rProps, float t)
        {
            var ret = new Dictionary<PropType, int>();
            foreach (var kv in lProps)
            {
                var success = rProps.TryGetValue(kv.Key, out int val);
                // Keys missing from rProps lerp toward 0. For example, left 100 with t 0.25 gives
                // 75. Mathf.Lerp clamps t to the range 0 to 1.
                ret.Add(kv.Key, (int)Mathf.Lerp(kv.Value, val, t));
            }
            foreach (var kv in rProps)
            {
                if (!ret.ContainsKey(kv.Key))
                    ret.Add(kv.Key, (int)Mathf.Lerp(0, kv.Value, t));
            }

            return ret;
        }
    }
}
