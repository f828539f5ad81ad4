/*
 * Keeps small UI progress values, such as the last level whose level-up dialog was handled, in a
 * dictionary keyed by an enum. The singleton seeds level and experience from the main player on
 * its first Init. If no player exists yet, it waits for MeManager's player-update event.
 */
using System.Collections.Generic;

// 用来缓存处理中的数据，例如已经处理过婚礼界面升级，类似的数据
// 考虑过这里要不要用泛用型，也考虑过这里要不要用字符串的key
// 这里数据比较专一，最后还是固定了代码，用枚举存
// 由于考虑容易忘了类型转换对错，就采取了使用GetXx使用明确的泛型转型
public class ConsoleDataManager
{
    public bool Inited;
    Dictionary<ConsoleDataKey, object> myData = new Dictionary<ConsoleDataKey, object>();
    public enum ConsoleDataKey
    {
        LevelUpDialogHandledLevel = 1, // 等级升级的界面，考虑上线弹出多次，用来记录已经处理过的等级
        HandledExp = 2, // 上线处理掉验证过的经验数  //已经换了解决方案
        UnlockPicture = 3, // 已经解锁解决方案的图鉴，考虑下次进入界面要不要播放解锁效果
        /// <summary>
        /// These aliases share numeric values with the keys above, so LastLevel and
        /// LevelUpDialogHandledLevel read and write the same entry.
        /// </summary>
        LastLevel = LevelUpDialogHandledLevel, // 界面读的名字
        PLAYER_EXP = HandledExp, // 经验条上次显示的经验数
        PictureStage = UnlockPicture, // 界面读的名字
        AddExp = 4, // 战斗奖励界面播放的经验增量
    }

    public static ConsoleDataManager Instance = new ConsoleDataManager();
    private ConsoleDataManager()
    {
        if (MeManager.MainPlayer != null)
        {
            Init();
        }
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnPlayerUpdate.AddListener(Init);
        }
    }

    void Init()
    {
        // Init seeds only once; later player updates do not overwrite the stored values.
        if (Inited)
            return;
        Inited = true;

        var player = MeManager.MainPlayer;

        // 等级和经验初始化为现状
        myData[ConsoleDataKey.LevelUpDialogHandledLevel] = player.Level;
        myData[ConsoleDataKey.HandledExp] = player.GetItemAmount(Common.Const.PlayerExpItemId);
    }


    public T Get<T>(ConsoleDataKey key)
    {
        object value;
        if (!myData.TryGetValue(key, out value))
        {
            return default(T);
        }
        // A missing key yields default(T). A stored value of another type throws
        // InvalidCastException, for example Get<long> on a boxed int.
        return (T)value;
    }

    public void Set(ConsoleDataKey key, object value)
    {
        myData[key] = value;
    }
}
