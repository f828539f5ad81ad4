/*
 * Marks a config class to be skipped when parsers are created, with an Inherited flag that
 * defaults to false.
 */
using System;

namespace Config
{
	/// <summary>
	/// 指定配置类型不需要创建解析器，及跳过创建解析器
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class DontGenerateParserAttribute : Attribute
	{
		public bool Inherited { get; private set; }

		public DontGenerateParserAttribute(bool inherited = false)
		{
			Inherited = inherited;
		}
	}
}
