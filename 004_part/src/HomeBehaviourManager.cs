/*
 * Singleton that picks one island behaviour variant by weighted random draw at init and on each
 * player status change, skipping entries blocked by function-limit config. It then broadcasts the
 * chosen type. Listeners also read myCurrentHomeBehaviourIndex, which GetCurrentBehaviourType sets
 * before the event fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Config;
/// <summary>
/// 该管理器管理：按权重随机为岛屿行为选择不同的显示形式，行为是否可用通过功能限制控制
/// 参数：玩家状态限制
/// </summary>
public class HomeBehaviourManager : PlayerUIBase
{
    public static HomeBehaviourManager Instance;

    /// <summary>
    /// Null means no behaviour is active, either in Home status or when every entry is limited.
    /// </summary>
    public HomeBehaviourType? myCurrentHomeBehaviourType;
    /// <summary>
    /// Index of the chosen config entry; it keeps its previous value when the type comes back null.
    /// </summary>
    public int myCurrentHomeBehaviourIndex;

    [Serializable]
    public class HomeBehaviourCfg
    {
        public HomeBehaviourType Type;
        public int Index;
        public int Weight;
    }

    /// <summary>
    /// Inspector-filled candidates; each Weight is handed to WeightRandomSelector.
    /// </summary>
    public List<HomeBehaviourCfg> myBehaviourCfg;

    void Awake()
    {
        Instance = this;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();

        // Runs once immediately, so a choice exists before any status change arrives.
        Refresh();

        MeManager.MainPlayer.OnPlayerStatusUpdate += MainPlayer_OnPlayerStatusUpdate;
    }

    void MainPlayer_OnPlayerStatusUpdate(PlayerStatus arg1, PlayerStatus arg2)
    {
        Refresh();
    }

    void Refresh()
    {
        myCurrentHomeBehaviourType = GetCurrentBehaviourType();
        OnHomeBehaviourTypeUpdate?.Invoke(myCurrentHomeBehaviourType);
    }

    public event Action<HomeBehaviourType?> OnHomeBehaviourTypeUpdate;

    /// <summary>
    /// Returns null in the Home status or when every entry is limited. Otherwise it picks by
    /// weight and also sets the chosen index.
    /// </summary>
    HomeBehaviourType? GetCurrentBehaviourType()
    {
        if (MeManager.MainPlayer.PlayerStatus == PlayerStatus.Home)
        {
            return null;
        }

        // Parallel lists keep each unblocked entry aligned with its weight, so the selected index
        // maps back to its config entry.
        List<HomeBehaviourCfg> curTypeCfg = new List<HomeBehaviourCfg>();
        List<int> curTypeWeight = new List<int>();

        FunctionLimitInfoParser limitParser = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>();
        // The limit check uses the behaviour type as target id with level 0, so entries sharing a
        // type are allowed or blocked together.
        foreach (var info in myBehaviourCfg)
        {
            // 检测是否可用
            if (limitParser.IsLimit(MeManager.MainPlayer, FunctionType.HomeBehaviour, (int)info.Type, 0))
            {
                continue;
            }

            curTypeCfg.Add(info);
            curTypeWeight.Add(info.Weight);
        }

        if (curTypeCfg.Count == 0)
        {
            return null;
        }

        WeightRandomSelector randomSelector = new WeightRandomSelector(curTypeWeight);
        int index = randomSelector.SelectIndexByWeight();
        myCurrentHomeBehaviourIndex = curTypeCfg[index].Index;
        return curTypeCfg[index].Type;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Clears the static reference so listeners stop finding this destroyed manager.
        Instance = null;

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnPlayerStatusUpdate -= MainPlayer_OnPlayerStatusUpdate;
        }
    }
}
