/// <summary>
/// 播放速度跟随playable的物体
/// </summary>
public interface ITimeScaleObject
{
    void SetTimeScale(float timeScale);
}
