namespace Common
{
    /// <summary>
    /// 进入关卡的关卡行为组件（StageBehStage及其变体），客户端用OperPlayerStageStage执行
    /// </summary>
    public interface IStageBehStage
    {
    }
}
