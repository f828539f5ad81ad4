/// <summary>
/// 行内子节点的竖直对齐，Free保持子节点自己的y
/// </summary>
public enum VerAlignment
{
    Center,
    Top,
    Buttom,
    Free,
}
