/// <summary>
/// 品质颜色的用途，GlobalColors每种用途一行颜色（按品质）
/// </summary>
public enum QualityColorType
{
}
