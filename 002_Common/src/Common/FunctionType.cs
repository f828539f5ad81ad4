namespace Common
{
    public enum FunctionType
    {
        ItemMerge = 0,//道具合成
        SecretArea = 1,//秘境
        DemonBattlefield = 2,//魔战沙场
        BattleAccelerate = 3,//战斗加速
        HomeBehaviour = 4, // 家园行为
        OpenChest = 5,//开宝箱
        FurnitureLevelUp = 6,//家具升级
        /// <summary>
        /// Bagualu takes the value after FurnitureLevelUp, which is 7.
        /// </summary>
        Bagualu, //八卦炉
    }
}
