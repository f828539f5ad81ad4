/*
 * Stores per-player preferences through storage callbacks handed in by Register, which must run
 * before any read or write. Every key is prefixed with the main player's id, so values of
 * different players stay apart; with no main player a call logs and stores nothing or returns
 * default. Float, int, string and bool values go to the matching callback by their runtime type,
 * while enums are stored as strings and parsed back on reading.
 */
using System;
using Common;

public class PlayerDataManager
{
    /// <summary>
    /// Single shared instance, created when the class is first used.
    /// </summary>
    public static PlayerDataManager Instance = new PlayerDataManager();
    /// <summary>
    /// Signatures of the storage callbacks; the four supported types all satisfy the IComparable
    /// constraint.
    /// </summary>
    public delegate void SetValueDel<T>(string key,T value) where T:IComparable;
    public delegate T GetValueDel<T>(string key) where T : IComparable;
    public delegate bool HasValueDel(string key);

    /// <summary>
    /// Null until Register assigns them, so Register must precede any read or write.
    /// </summary>
    SetValueDel<int> SetInt;
    SetValueDel<float> SetFloat;
    SetValueDel<string> SetString;
    SetValueDel<bool> SetBool;
    GetValueDel<int> GetInt;
    GetValueDel<float> GetFloat;
    GetValueDel<string> GetString;
    GetValueDel<bool> GetBool;
    HasValueDel HasValue;

    public void Register(
        SetValueDel<int> setInt,
        SetValueDel<float> setFloat,
        SetValueDel<string> setString,
        SetValueDel<bool> setBool,
        GetValueDel<int> getInt,
        GetValueDel<float> getFloat,
        GetValueDel<string> getString,
        GetValueDel<bool> getBool,
        HasValueDel hasValue
        )
    {
        SetInt = setInt;
        SetFloat = setFloat;
        SetString = setString;
        SetBool = setBool;
        GetInt = getInt;
        GetFloat = getFloat;
        GetString = getString;
        GetBool = getBool;
        HasValue = hasValue;
    }

    /// <summary>
    /// Builds the stored key as player id, underscore, key; e.g. player 42 and key "hint" give
    /// "42_hint". Returns null without a main player, which callers treat as failure.
    /// </summary>
    string WrapKey(string key)
    {
        if (MeManager.MainPlayer == null)
        {
            return null;
        }
        return string.Format("{0}_{1}", MeManager.MainPlayer.Id, key);
    }

    public void SetValue(string key, object value)
    {
        key = WrapKey(key);
        if (string.IsNullOrEmpty(key))
        {
            LogUtils.Error("保存失败:{0},{1}",key,value);
            return;
        }

        // Exactly one of these checks can match a boxed value; any other type is logged and
        // nothing is stored.
        if (value is float)
        {
            SetFloat(key, (float)value);
        }
        else if (value is int)
        {
            SetInt(key, (int)value);
        }
        else if (value is string)
        {
            SetString(key, (string)value);
        }
        else if (value is bool)
        {
            SetBool(key, (bool)value);
        }
        else
        {
            LogUtils.Error("type is not support:" + value.GetType());
        }
    }

    /// <summary>
    /// Reads a value for the current player; a key never stored yields default(T), such as 0 for
    /// int or null for string.
    /// </summary>
    public T GetValue<T>(string key) where T : IComparable
    {
        key = WrapKey(key);
        if (string.IsNullOrEmpty(key))
        {
            LogUtils.Error("读取失败:{0}", key);
            return default(T);
        }

        if (!HasValue(key))
        {
            return GetDefaultValue<T>(key);
        }

        object value = null;

        if (typeof(T) == typeof(float))
        {
            value = GetFloat(key);
        }
        else if (typeof(T) == typeof(int))
        {
            value = GetInt(key);
        }
        else if (typeof(T) == typeof(string))
        {
            value = GetString(key);
        }
        else if (typeof(T) == typeof(bool))
        {
            // A bool is read through the int callback and is true only for a stored 1; the bool
            // getter is not called here.
            value = GetInt(key) == 1;
        }
        else
        {
            LogUtils.Error("type is not support:" + typeof(T));
        }

        return (T)value;
    }

    /// <summary>
    /// Stores an enum as the string the caller passes, under the player-prefixed key, so
    /// GetValueEnum can parse it back.
    /// </summary>
    public void SetValueEnum(string key, string value)
    {
        key = WrapKey(key);
        if (string.IsNullOrEmpty(key))
        {
            LogUtils.Error("保存失败:{0},{1}", key, value);
            return;
        }

        SetString(key, value);
    }

    /// <summary>
    /// Reads an enum back from its stored string; T must be an enum, else an ArgumentException is
    /// thrown before anything is read.
    /// </summary>
    public T GetValueEnum<T>(string key) where T :IComparable
    {
        Type type = typeof(T);

        if (!type.IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        key = WrapKey(key);
        if (string.IsNullOrEmpty(key))
        {
            LogUtils.Error("读取失败:{0}", key);
            return default(T);
        }

        string str = GetString(key);

        // An empty or missing string yields default(T), the enum's zero value.
        if (string.IsNullOrEmpty(str))
        {
            return GetDefaultValue<T>(key);
        }

        T rtn = default(T);

        try
        {
            // Enum.Parse accepts a member name or a numeric string and is case-sensitive; any
            // parse failure falls back to default(T).
            rtn = (T)Enum.Parse(type, str);
        }
        catch
        {
            rtn = GetDefaultValue<T>(key);
        }

        return rtn;
    }

    /// <summary>
    /// Returns default(T) for every key.
    /// </summary>
    private T GetDefaultValue<T>(string key) where T : IComparable
    {
        return default(T);
    }
}
