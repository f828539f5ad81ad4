/// <summary>
/// 窗口下面的遮罩类型，WindowManager.myMaskList里每种遮罩至多一个窗口使用
/// </summary>
public enum WinMaskType
{
    //没有遮罩
    None,
    //半透明遮罩，点击关闭窗口
    Normal,
    //半透明遮罩，点击不关闭
    Block,
}
