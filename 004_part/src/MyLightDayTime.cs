/// <summary>
/// 一天中的光照时段，值是时段开始的小时，从0开始递增
/// </summary>
public enum MyLightDayTime
{
    MidNight = 0,
    Morning = 6,
    MidDay = 12,
    Dusk = 18,
}
