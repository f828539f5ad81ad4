using Common;

/// <summary>
/// 打开秘境窗口时的参数
/// </summary>
public class StageSecretAreaPanelSwitchData
{
    //打开的元素类型
    public ElementType ElementType;
    //显示返回按钮
    public bool ShowReturn;
}
