/*
 * Base classes for parsers. The non-generic base keeps the manager and makes Validate and
 * PostParse no-ops. The generic base requires config type T to carry ConfigAttribute, which
 * Initialize reads and keeps for subclasses.
 */
using System;
using System.Reflection;

namespace Config
{
	/// <summary>
	/// 解析器，某个表的解析类必须继承此接口
	/// </summary>
	public abstract class ParserBase : IParser
	{
		private ConfigManager configManager;
		
		public ConfigManager ConfigManager => configManager;
		
		public virtual void Initialize(ConfigManager manager)
		{
			configManager = manager;
		}
		
		public virtual void Validate()
		{
		}

		public abstract ConfigRequest Parse(ParsePhase phase, bool loadAsync = true);
		
		public virtual void PostParse()
		{
		}
	}
	
	/// <summary>
	/// 解析器，某个表的解析类必须继承此接口
	/// </summary>
	public abstract class ParserBase<T> : ParserBase where T : IConfig
	{
		protected ConfigAttribute configAttr = null;
		
		public override void Initialize(ConfigManager manager)
		{
			base.Initialize(manager);
			
			var attr = typeof(T).GetCustomAttribute<ConfigAttribute>();
			if (attr != null)
			{
				configAttr = attr;
				return;
			}

			// Throwing here makes registration of this parser fail; RegisterTypes logs the error
			// and skips the type.
			throw new Exception("类型没有添加ConfigAttribute: " + typeof(T));
		}
	}
}
