/// <summary>
/// 安卓刘海屏的安全区域
/// </summary>
public static class AndroidSafeArea
{
    /// <summary>
    /// 刘海高度（像素）。只有安卓真机的系统接口能给出，这里没有刘海，为0。
    /// </summary>
    public static float NotchHeight
    {
        get { return 0; }
    }
}
