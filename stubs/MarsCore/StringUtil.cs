// Stand-in for Mars.Core's StringUtil: splitting a string on a separator and joining parts with
// one, as UGUITextWrapWithWhitespace uses them for lines (empty lines are kept).
using System;

namespace Mars.Core
{
	public static class StringUtil
	{
		public static string[] ExplodeString(string text, string separator) => text.Split(new[] { separator }, StringSplitOptions.None);

		public static string ImplodeString(string[] parts, string separator) => string.Join(separator, parts);
	}
}
