/*
 * Loads translation rows from CSV into Dict, mapping each row key to a language-to-text map, and
 * loads the language list. It also builds, by reflection, a map from each ErrCode value to its
 * field name. Lookups fall back to returning the key itself when a row or language is missing.
 * Error codes are translated by using the ErrCode field name as the text key. Init must run before
 * any lookup.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Reflection;

// 用来读取、处理语言表和提供翻译的
public class LanguageManager
{
    public static LanguageManager Instance = new LanguageManager();

    public Dictionary<string, Dictionary<string, object>>
        Dict = new Dictionary<string, Dictionary<string, object>>();
    public Dictionary<string, Dictionary<string, object>>
        LanguageDict = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<int, string> ErrorCodeDict = new Dictionary<int, string>();
    string[] myPathArray = new string[]
    {
        "text.csv",
    };
    public void Init()
    {
        // Dict is cleared here, LanguageDict is replaced and ErrorCodeDict is cleared and
        // refilled, so calling Init again reloads everything.
        Dict.Clear();
        foreach (var path in myPathArray)
        {
            var dict = Common.CsvUtils.OpenCSV<string>("Config/" + path, "key");
            AddToDict(dict);
        }

        LanguageDict = Common.CsvUtils.OpenCSV<string>("Config/language_list.csv", "language");
        GenerateErrCodeStringDict();
    }

    // 由于Csv文件中是有\n的，而要是需要字面上的\n，需要\\n
    // CsvUtils反序列化的过程中，会把\\n变成\n，会把本该是字面上的\n作为换行符处理。
    void AddToDict(Dictionary<string, Dictionary<string, object>> dict)
    {
        //遍历键值对
        foreach (KeyValuePair<string, Dictionary<string, object>> kv in dict)
        {
            // 把替换操作，交给这里
            var inner = kv.Value;
            // The keys are copied first so that assigning into inner does not modify the
            // collection being enumerated. Every cell is cast to string, so a non-string value
            // would throw.
            var keys = new List<string>(inner.Keys);
            foreach (var key in keys)
            {
                inner[key] = ((string)inner[key]).Replace("\\n", "\n");
            }
            // Trailing whitespace is dropped from keys. A later row with the same trimmed key
            // replaces the earlier one after a warning.
            var trimKey = kv.Key.TrimEnd();
            if (Dict.ContainsKey(trimKey))
            {
                Common.LogUtils.Warn($"Language config duplicate, key: {trimKey}");
            }
            Dict[trimKey] = kv.Value;
        }
    }

    void GenerateErrCodeStringDict()
    {
        ErrorCodeDict.Clear();
        Type type = typeof(ErrCode);

        FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);

        foreach (FieldInfo field in fields)
        {
            // If two fields share a value, the name read later replaces the earlier one.
            ErrorCodeDict[(int)field.GetValue(null)] = field.Name;
        }
    }

    public string GetText(string key, string language)
    {
        // An empty or null key gives "". A missing row or language gives the key back; for
        // example, GetText("x", "en") with no row "x" returns "x".
        if (string.IsNullOrEmpty(key))
            return "";
        Dictionary<string, object> kind;
        object value;
        if (Dict.TryGetValue(key, out kind) && kind.TryGetValue(language, out value))
        {
            return value.ToString();
        }
        return key;
    }

    public bool HasText(string key)
    {
        if (string.IsNullOrEmpty(key))
            return false;
        return Dict.ContainsKey(key);
    }

    public List<string> FindTextByKey(string key)
    {
        var l = new List<string>();
        foreach (KeyValuePair<string, Dictionary<string, object>> it in Dict)
        {
            // Substring match over every key, case-sensitive.
            if (it.Key.Contains(key))
            {
                l.Add(it.Key);
            }
        }
        return l;
    }

    public string GetTextOrNull(string key, string language)
    {
        // Unlike GetText, a missing row yields null, while a row lacking the language still
        // returns the key.
        Dictionary<string, object> kind = null;
        if (Dict.TryGetValue(key, out kind))
        {
            object value;
            if (kind.TryGetValue(language, out value))
            {
                return value.ToString();
            }
            return key;
        }
        return null;
    }

    //返回对应语言字符串
    public string GetText(string key)
    {
        return GetText(key, SettingManager.Instance.Language);
    }

    public string GetTextOrNull(string key)
    {
        return GetTextOrNull(key, SettingManager.Instance.Language);
    }

    public string GetErrText(int code)
    {
        string ret;
        if (ErrorCodeDict.TryGetValue(code, out ret))
        {
            return GetText(ret);
        }
        else
        {
            // Unknown codes fall back to the text for code 101; the indexer throws
            // KeyNotFoundException if no ErrCode field has the value 101.
            return GetText(ErrorCodeDict[101]);
        }
    }

    public string GetErrTextParam(int code, params string[] args)
    {
        string ret;
        if (ErrorCodeDict.TryGetValue(code, out ret))
        {
            return string.Format(GetText(ret), args);
        }
        else
        {
            // The fallback text is not formatted, so args are dropped.
            return GetText(ErrorCodeDict[101]);
        }
    }

    public string GetErrorCode(int code)
    {
        string ret = null;
        ErrorCodeDict.TryGetValue(code, out ret);
        if (ret != null)
        {
            return ret;
        }
        return "";
    }

    public List<string> GetLanguageList()
    {
        return new List<string>(LanguageDict.Keys);
    }

    public string GetEnumName(object obj)
    {
        // The key is the runtime type name, a dot and the value's ToString; for example, a value
        // Red of an enum Color looks up "Color.Red".
        return GetText(obj.GetType().Name + "." + obj.ToString());
    }
}
