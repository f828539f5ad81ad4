/*
 * Describes each PropType from Config/prop_cfg.csv and turns raw integer property values into
 * display text. Each row gives a display name, catalog, float and percent flags, and a default.
 * PostParse groups property types by catalog, so GetPropsByCatalog can answer without a scan.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/prop_cfg.csv
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/prop_cfg.csv", typeof(KeyCsvParser<,>))]
    public class PropCfgInfo : IConfig
    {
        [CsvKey]
        public PropType PropType;

        [CsvColumn]
        public string Name;

        [CsvColumn]
        public PropCatalog Catalog;

        [CsvColumn]
        public bool Float;
        [CsvColumn]
        public bool Percent;
        [CsvColumn]
        public int DefValue;

    }

    public class PropCfgInfoParser : KeyCsvParser<PropCfgInfo, PropType, PropCfgInfoDeserializer>
    {
        private Dictionary<PropCatalog, List<PropType>> Catalog2PropTypeDict = new Dictionary<PropCatalog, List<PropType>>();

        /// <summary>
        /// Each list keeps the enumeration order of configs. A PropType appears once in total,
        /// because it is the key.
        /// </summary>
        public override void PostParse()
        {
            base.PostParse();
            foreach(var kv in configs)
            {
                PropCfgInfo info = kv.Value;
                List<PropType> temp;
                if(!Catalog2PropTypeDict.TryGetValue(info.Catalog, out temp))
                {
                    temp = new List<PropType>();
                    Catalog2PropTypeDict.Add(info.Catalog, temp);
                }
                temp.Add(info.PropType);
            }
        }

        /// <summary>
        /// Percent takes precedence over Float, and a property with neither flag prints the raw
        /// int. Float values go through Formula.Int2Float and keep up to two decimals when the
        /// magnitude is at least 0.1, and up to three below that, dropping trailing zeros. So 1.234
        /// shows as 1.23, and 0.0456 shows as 0.046.
        /// </summary>
        public string GetText(PropType propType, int val)
        {
            PropCfgInfo propCfg = Get(propType);
            if (propCfg.Percent)
            {
                return GetPercentText(val);
            }
            if (!propCfg.Float)
            {
                return val.ToString();
            }
            float s = Formula.Int2Float(val);
            string text;
            if (Math.Abs(s) >= 0.1f)
            {
                text = s.ToString("#0.##");
            }
            else
            {
                text = s.ToString("#0.###");
            }
            return text;
        }

        /// <summary>
        /// Scales by 100 and rounds to an int, so 0.256 from Int2Float shows as 26%.
        /// </summary>
        public string GetPercentText(int val)
        {
            return ((int)Math.Round(Formula.Int2Float(val) * 100f)) + "%";
        }

        /// <summary>
        /// Returns the cached list itself, or null for a catalog with no properties.
        /// </summary>
        public List<PropType> GetPropsByCatalog(PropCatalog catalog)
        {
            List<PropType> types;
            if(!Catalog2PropTypeDict.TryGetValue(catalog, out types))
            {
                return null;
            }
            return types;
        }
    }
}
