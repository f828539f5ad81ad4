/*
 * Holds device-wide settings through storage callbacks handed in by Register, and raises
 * OnSettingChanged with the key after each write. Keys are used as given, with no player prefix as
 * in PlayerDataManager, so one value serves every player. Sound, Music and Language are typed
 * shortcuts over the generic get and set. Reading a key never stored falls back to a default,
 * which for the language key comes from a registered callback.
 */
using System;
using Common;

public class SettingManager
{
    public static SettingManager Instance = new SettingManager();

    /// <summary>
    /// Storage keys; the first three back the typed properties below.
    /// </summary>
    public const string SOUND = "sound";
    public const string MUSIC = "music";
    public const string LANGUAGE = "language";

    public const string UI_PADDING = "ui_padding";

    /// <summary>
    /// Raised with the key after every SetValue or SetValueEnum call, also when SetValue met an
    /// unsupported type and stored nothing.
    /// </summary>
    public event Action<string> OnSettingChanged;

    /// <summary>
    /// Sound and Music read 0 when never stored, since their default is default(float).
    /// </summary>
    public float Sound { get { return GetValue<float>(SOUND); } set { SetValue(SOUND, value); } }
    public float Music { get { return GetValue<float>(MUSIC); } set { SetValue(MUSIC, value); } }
    /// <summary>
    /// Reads the language from the registered callback until one has been stored.
    /// </summary>
    public string Language { get { return GetValue<string>(LANGUAGE); } set { SetValue(LANGUAGE, value); } }

    public delegate void SetValueDel<T>(string key, T value) where T : IComparable;
    public delegate T GetValueDel<T>(string key) where T : IComparable;
    public delegate bool HasValueDel(string key);
    public delegate string GetLaunguageDel();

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
    /// <summary>
    /// Supplies the fallback language when none is stored.
    /// </summary>
    GetLaunguageDel GetLaunguage;

    public void Register(
        SetValueDel<int> setInt,
        SetValueDel<float> setFloat,
        SetValueDel<string> setString,
        SetValueDel<bool> setBool,
        GetValueDel<int> getInt,
        GetValueDel<float> getFloat,
        GetValueDel<string> getString,
        GetValueDel<bool> getBool,
        HasValueDel hasValue,
        GetLaunguageDel getLaunguage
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
        GetLaunguage = getLaunguage;
    }

    /// <summary>
    /// Routes a value to the callback matching its runtime type, float, int, string or bool, using
    /// the raw key, then notifies listeners.
    /// </summary>
    public void SetValue(string key, object value)
    {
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
            // Other types are only logged; listeners are still notified below.
            LogUtils.Error("type is not support:" + value.GetType());
        }

        if (OnSettingChanged != null)
        {
            OnSettingChanged(key);
        }
    }

    /// <summary>
    /// Stores an enum as the string the caller passes, so GetValueEnum can parse it back, and
    /// notifies listeners.
    /// </summary>
    public void SetValueEnum(string key, string value)
    {
        SetString(key,value);

        if (OnSettingChanged != null)
        {
            OnSettingChanged(key);
        }
    }

    /// <summary>
    /// Returns GetDefaultValue for a key never stored, so Language falls back to GetLaunguage while
    /// numbers fall back to 0.
    /// </summary>
    public T GetValue<T>(string key) where T : IComparable
    {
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
    /// Reads an enum back from its stored string; it skips HasValue and treats an empty string as
    /// unset, giving the default.
    /// </summary>
    public T GetValueEnum<T>(string key) where T : IComparable
    {
        Type type = typeof(T);

        if (!type.IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        string str = GetString(key);

        if (string.IsNullOrEmpty(str))
        {
            return GetDefaultValue<T>(key);
        }

        T rtn = default(T);

        try
        {
            // Enum.Parse accepts a member name or a numeric string and is case-sensitive; any
            // failure falls back to the default.
            rtn = (T)Enum.Parse(type, str);
        }
        catch
        {
            rtn = GetDefaultValue<T>(key);
        }

        return rtn;
    }

    /// <summary>
    /// Gives default(T) for every key except LANGUAGE, which returns the registered language
    /// string; e.g. GetValue&lt;string&gt;(LANGUAGE) with nothing stored returns whatever
    /// GetLaunguage supplies.
    /// </summary>
    public T GetDefaultValue<T>(string key) where T : IComparable
    {
        object value = default(T);
        if (key == LANGUAGE)
        {
            value = GetLaunguage();
        }

        return (T)value;

    }

}
