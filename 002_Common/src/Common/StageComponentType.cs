using Common;

namespace Common
{
    /// <summary>
    /// 关卡组件类型
    /// </summary>
    public enum StageComponentType
    {
        #region 行为
        /// <summary>
        /// Behaviour members run 0 to 5. Logic starts at 100 and results at 200.
        /// </summary>
        BehBattle = 0,              //战斗

        BehSubmit,                  //提交

        BehTouch,                   //行为-碰触

        BehStage,                   //行为-关卡

        BehStageMa,                 //行为-关卡-地图 

        BehStageMaFix,              //行为-关卡-地图 固定位置

        #endregion

        /// <summary>
        /// 逻辑前缀
        /// </summary>
        ConLevel = 100,             //关卡等级

        /// <summary>
        /// Result members count up from 200, so ResultChangeMap is 214. Adding more must stay below
        /// None.
        /// </summary>
        ResultAward = 200,          //关卡结果-奖励

        ResultDestroy,              //关卡结果-摧毁 

        ResultSpawnSingle,          //关卡结果-生成单体

        ResultStateUpdate,          //关卡结果-状态更新

        ResultEntryActive,          //关卡结果-入口激活

        ResultAwardDyn,             //关卡结果-奖励 动态

        ResultAwardSpawn,           //关卡结果-奖励触发生成

        ResultPosVisibility,        //关卡结果-位置可见性

        ResultActiveWorldMap,       //关卡结果-激活世界地图

        ResultSelfStateUpdate,      //关卡结果-自身状态更新 

        ResultNotCostActionPower,   //关卡结果-不需要体力

        ResultRandomState,          //关卡结果-随机状态

        ResultModifyHpPercent,      //关卡结果-修改hp百分比

        ResultAddActionPower,       //关卡结果-添加体力

        ResultChangeMap,            //关卡结果-修改地图

        /// <summary>
        /// None sits at 500, away from 0, so a default zero value reads as BehBattle.
        /// </summary>
        None = 500,
    }
}
