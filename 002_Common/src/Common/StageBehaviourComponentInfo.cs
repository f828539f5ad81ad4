using System;

namespace Common
{
    /// <summary>
    /// 关卡行为的单项配置，由子状态的CompIndex选中
    /// </summary>
    [Serializable]
    public class StageBehInfo
    {
        /// <summary>
        /// 执行该行为消耗的体力
        /// </summary>
        public int ActionPower;
    }

    /// <summary>
    /// 关卡行为组件配置的基类
    /// </summary>
    [Serializable]
    public class StageBehaviourComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// index越界时返回null
        /// </summary>
        public virtual StageBehInfo GetStageBehInfo(int index)
        {
            return null;
        }
    }

    /// <summary>
    /// 由PLAYER_STAGE_STAGE执行的行为：以关卡方式进入战斗（关卡、关卡-地图、关卡-地图固定位置）和提交道具
    /// </summary>
    public interface IStageBehStage
    {
    }
}
