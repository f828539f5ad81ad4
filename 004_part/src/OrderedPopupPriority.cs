/// <summary>
/// 排队弹出窗口的优先级，值小的先弹出，同优先级先进先出
/// </summary>
public enum OrderedPopupPriority
{
}
