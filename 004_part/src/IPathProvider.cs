/// <summary>
/// 给ConfigSingleton提供配置资源的路径
/// </summary>
public interface IPathProvider
{
    string GetPath();
}
