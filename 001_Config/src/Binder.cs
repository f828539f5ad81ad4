using strange;

namespace Config
{
	/// <summary>
	/// 提供绑定和注入
	/// </summary>
	public class Binder
	{
		/// <summary>
		/// Process-wide holder for one InjectionBinder; every static helper here goes through
		/// Get(), so Reset swaps the container for all callers at once.
		/// </summary>
		private static Binder myInstance = new Binder();
		private InjectionBinder myInjectBinder = new InjectionBinder();

		/// <summary>
		/// 获取对象
		/// </summary>
		/// <returns></returns>
		public static InjectionBinder Get()
		{
			return myInstance.myInjectBinder;
		}

		/// <summary>
		/// 重置
		/// </summary>
		public static void Reset()
		{
			// Drops every binding, including IFileLoader and ILog; a later Initialize rebinds the
			// default file loader.
			myInstance.myInjectBinder = new InjectionBinder();
		}

		/// <summary>
		/// 获取实例
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static T GetInstance<T>()
		{
			return Get().GetInstance<T>();
		}
		
		/// <summary>
		/// 绑定为单例
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <returns></returns>
		public static IInjectionBinding BindAsSingleton<T1, T2>()
			where T2 : T1
		{
			return Get()
				.Bind<T1>()
				.To<T2>()
				.ToSingleton();
		}
		
		/// <summary>
		/// 绑定为单例
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <returns></returns>
		public static bool TryBindAsSingleton<T1, T2>()
			where T2 : T1
		{
			// Binds only when T1 has no binding yet, so a binding made earlier by game code wins
			// over the default.
			if (Get().GetBinding<T1>() == null)
			{
				BindAsSingleton<T1, T2>();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 绑定为数值
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <param name="value"></param>
		/// <returns></returns>
		public static IInjectionBinding BindToValue<T1>(object value)
		{
			return Get()
				.Bind<T1>()
				.ToValue(value);
		}
		
		/// <summary>
		/// 绑定为数值
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool TryBindToValue<T1>(object value)
		{
			// Same first-binding-wins rule as TryBindAsSingleton, for a fixed value.
			if (Get().GetBinding<T1>() == null)
			{
				BindToValue<T1>(value);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 是否已绑定
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static bool HasBind<T>()
		{
			if (Get().GetBinding<T>() == null)
			{
				return false;
			}
			return true;
		}
	}
}
