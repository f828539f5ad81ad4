/*
 * Marks a config type with its load path, parser base type and load phases. A path with no file
 * extension is treated as a directory and gets a trailing slash, so "Tables" becomes "Tables/",
 * while "Tables/item.json" stays unchanged.
 */
using System;
using System.IO;

namespace Config
{
	/// <summary>
	/// 配置文件类型要声明这个属性
	/// </summary>
	public class ConfigAttribute : Attribute
	{
		public string Path { get; private set; }
		public Type ParserBaseType { get; private set; }
		public ParsePhase LoadPhases { get; private set; }

		public ConfigAttribute(string path, Type parserBaseType, ParsePhase loadPhases = ParsePhase.None)
		{
			if (!string.IsNullOrEmpty(path) && string.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
			{
				Path = path.EndsWith("/") ? path : path + '/';
			}
			else
			{
				Path = path;
			}
			
			ParserBaseType = parserBaseType;
			LoadPhases = loadPhases;
		}
	}
}
