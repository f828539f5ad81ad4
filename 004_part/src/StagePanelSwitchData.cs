/// <summary>
/// 打开关卡窗口时跳到的关卡
/// </summary>
public class StagePanelSwitchData
{
    public int StageId;
}
