/// <summary>
/// 场景光照的天气
/// </summary>
public enum MyLightWether
{
}
