/*
 * Flattens the two-key dialog table into one list per dialog id, so callers get a dialog's lines
 * in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 0219

namespace Common
{
    public class DialogInfoParser : global::Config.Parser.DoubleKeyCsvParser<DialogInfo, int, int, DialogInfoDeserializer>
    {
        private Dictionary<int, List<DialogInfo>> InfoDict = new Dictionary<int, List<DialogInfo>>();

        protected override void PostParse(Dictionary<int, Dictionary<int, DialogInfo>> configs)
        {
            base.PostParse(configs);
            // The outer key is the dialog id and the inner dictionary holds that dialog's lines
            // keyed by Order.
            foreach (var kv in configs)
            {
                foreach (var infoKv in kv.Value)
                {
                    List<DialogInfo> infoList;
                    if (!InfoDict.TryGetValue(kv.Key, out infoList))
                    {
                        infoList = new List<DialogInfo>();
                        InfoDict.Add(kv.Key, infoList);
                    }

                    infoList.Add(infoKv.Value);
                }
            }

            foreach (var kv in InfoDict)
            {
                // Sorts ascending by Order, so lines with orders 3, 1, 2 come out as 1, 2, 3.
                kv.Value.Sort((x, y) => x.Order - y.Order);
            }
        }

        public List<DialogInfo> Get(int id)
        {
            List<DialogInfo> list;
            // An unknown id returns null rather than an empty list.
            InfoDict.TryGetValue(id, out list);
            return list;
        }
    }
}
