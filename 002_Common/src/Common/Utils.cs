/*
 * Helper functions for dictionaries whose values are lists or inner dictionaries, and for copying
 * between a dictionary and a pair of parallel key and value lists. The fill methods create or
 * clear their targets first and skip null values. MergeDict folds one dictionary into another with
 * a combine function supplied by the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Common
{
    public class Utils
    {
        
        public static void AddToDictList<T1,T2>(Dictionary<T1,List<T2>> dict,T1 key,T2 value)
        {
            // Creates the inner list the first time a key is used, so callers never have to fill
            // the outer dictionary in advance.
            if (!dict.TryGetValue(key, out var list))
            {
                list = new List<T2>();
                dict.Add(key,list);
            }

            list.Add(value);
        }
        
        public static void AddToDictDict<T1,T2,T3>(Dictionary<T1,Dictionary<T2,T3>> dict,T1 key1,T2 key2,T3 value)
        {
            if (!dict.TryGetValue(key1, out var dict2))
            {
                dict2 = new Dictionary<T2, T3>();
                dict.Add(key1,dict2);
            }

            // Add throws ArgumentException if key2 already exists under key1.
            dict2.Add(key2,value);
        }
        
        public static T3 GetFromDictDict<T1,T2,T3>(Dictionary<T1,Dictionary<T2,T3>> dict,T1 key1,T2 key2)
        {
            // Returns default(T3) when either key is missing, and that result looks the same as a
            // stored default value.
            if (dict.TryGetValue(key1, out var dict2))
            {
                dict2.TryGetValue(key2, out var val);
                return val;
            }

            return default;
        }

        /// <summary>
        /// 通过 Key List 和 Value List 给 Map 赋值，跳过 value 为空的情况
        /// </summary>
        public static void FillMapByList<TK, TV>(List<TK> keyList, List<TV> valueList, ref Dictionary<TK, TV> map)
        {
            if (map == null)
            {
                map = new Dictionary<TK, TV>();
            }
            else
            {
                map.Clear();
            }

            // The lists are paired by index: a duplicate key keeps its last non-null value, and
            // valueList must be at least as long as keyList.
            for (var i = 0; i < keyList.Count; ++i)
            {
                if (valueList[i] == null)
                    continue;
                map[keyList[i]] = valueList[i];
            }
        }

        /// <summary>
        /// 通过 Map 给 Key List 和 Value List 赋值，跳过 value 为空的情况
        /// </summary>
        public static void FillListByMap<TK, TV>(Dictionary<TK, TV> map, ref List<TK> keyList, ref List<TV> valueList)
        {
            if (keyList == null)
            {
                keyList = new List<TK>();
            }
            else
            {
                keyList.Clear();
            }

            if (valueList == null)
            {
                valueList = new List<TV>();
            }
            else
            {
                valueList.Clear();
            }
            

            // The lists follow the dictionary's enumeration order, and key i always matches value
            // i.
            foreach (var key in map.Keys)
            {
                var val = map[key];
                if (val == null)
                    continue;
                keyList.Add(key);
                valueList.Add(val);
            }
        }
        
        public static void FillListByMapSort<K,V>(Dictionary<K,V> map,List<K> keyList,List<V>valueList )
        {
            K[] keys=new K[map.Keys.Count];
            map.Keys.CopyTo(keys,0);
            
            // Array.Sort uses the default comparer, so the keys must be comparable. The lists are
            // not ref parameters and must already exist.
            Array.Sort(keys);
            keyList.Clear();
            valueList.Clear();
            
            keyList.Capacity = keys.Length;
            valueList.Capacity = keys.Length;
            foreach (var key in keys)
            {
                if (map[key] == null)
                    continue;
                keyList.Add(key);
                valueList.Add(map[key]);
            }
        }



        /// <summary>
        /// 合并两个字典类型，dict1 = merge(dict1,dict2)
        /// 例如字典 1 中的道具数量和字典 2 中的道具为，就可以调合并函数 (x,y) => x + y
        /// 如果字段 1 中不存在就把字级 2 中的对象直接加进去
        /// </summary>
        public static void MergeDict<TK, TV>(Dictionary<TK, TV> dict1, Dictionary<TK, TV> dict2,
            Func<TV, TV, TV> mergeMethod)
        {
            if (dict1 == null)
            {
                dict1 = dict2;
                return;
            }

            if (dict2 == null || dict2.Count == 0)
            {
                return;
            }
            
            // With (x, y) => x + y, dict1 {7: 3} and dict2 {7: 2, 9: 1} leave dict1 as {7: 5, 9:
            // 1}; dict2 is not changed.
            foreach (var pair in dict2)
            {
                if (dict1.ContainsKey(pair.Key))
                {
                    dict1[pair.Key] = mergeMethod(dict1[pair.Key], pair.Value);
                }
                else
                {
                    dict1.Add(pair.Key, pair.Value);
                }
            }
        }
    }
}
