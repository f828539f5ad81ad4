/*
 * Registers the Config module's default file loader and logger as singletons through Binder's
 * try-bind calls.
 */
namespace Config
{
	/// <summary>
	/// 注入配置模块的实现；游戏没有自己的实现时绑定默认的文件加载器和日志
	/// </summary>
	public static class ConfigInject
	{
		public static void Inject()
		{
			Binder.TryBindAsSingleton<IFileLoader, DefaultFileLoader>();
			Binder.TryBindAsSingleton<ILog, DefaultLogger>();
		}
	}
}
