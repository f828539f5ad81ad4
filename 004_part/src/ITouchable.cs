/// <summary>
/// 场景里可以点的物体，MapTouchInput给它发OnDown、OnClick等消息
/// </summary>
public interface ITouchable
{
}
