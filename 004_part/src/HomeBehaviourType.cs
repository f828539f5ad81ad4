/// <summary>
/// 家园岛屿行为的显示形式，值作为功能限制HomeBehaviour的参数
/// </summary>
public enum HomeBehaviourType
{
}
