// Stand-in for Unity's text layout (Font, CharacterInfo, TextGenerator, TextGenerationSettings,
// UILineInfo, UICharInfo and the text enums): no glyphs are drawn, but text is measured with a
// plain fixed metric so that code reading sizes gets consistent numbers: a glyph is half the font
// size wide (a wide glyph, code point 0x2E80 and above, the full size), a line is the font size
// times the line spacing high; rich-text tags take no room; lines wrap at spaces or anywhere.
// As in Unity, the generator works in pixels: units times the settings' scaleFactor.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}

	public struct CharacterInfo
	{
		public int advance { get; set; }
	}

	public class Font : Object
	{
		public Font() { }

		public Font(string name) => this.name = name;

		public void RequestCharactersInTexture(string characters, int size = 0) { }

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0)
		{
			var width = Mathf.RoundToInt(TextGenerator.GlyphWidth(ch, size));
			info = new CharacterInfo { advance = width };
			return true;
		}
	}

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public bool richText;
		public float scaleFactor;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
	}

	public struct UICharInfo
	{
		public Vector2 cursorPos;
		public float charWidth;
	}

	public sealed class TextGenerator
	{
		private static readonly Regex ourTags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

		public IList<UILineInfo> lines { get; } = new List<UILineInfo>();
		public IList<UICharInfo> characters { get; } = new List<UICharInfo>();

		internal static float GlyphWidth(char ch, int fontSize) => ch < ' ' ? 0f : ch >= '\u2E80' ? fontSize : fontSize / 2f;

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			var unwrapped = settings;
			unwrapped.horizontalOverflow = HorizontalWrapMode.Overflow;
			Populate(str, unwrapped);
			var width = 0f;
			foreach (var c in characters)
			{
				width = Mathf.Max(width, c.cursorPos.x + c.charWidth);
			}
			return width;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			Populate(str, settings);
			var height = 0f;
			foreach (var line in lines)
			{
				height += line.height;
			}
			return height;
		}

		/// <summary>Lays the text out: one UICharInfo per character of the string (tags take no room) and the lines.</summary>
		public bool Populate(string str, TextGenerationSettings settings)
		{
			lines.Clear();
			characters.Clear();
			str ??= string.Empty;
			var scale = settings.scaleFactor == 0f ? 1f : settings.scaleFactor;
			var lineHeight = Mathf.RoundToInt(settings.fontSize * scale * (settings.lineSpacing == 0f ? 1f : settings.lineSpacing));
			var maxWidth = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f ? settings.generationExtents.x * scale : float.MaxValue;
			var hidden = new bool[str.Length];
			if (settings.richText)
			{
				foreach (Match m in ourTags.Matches(str))
				{
					for (var i = m.Index; i < m.Index + m.Length; i++)
					{
						hidden[i] = true;
					}
				}
			}
			var x = 0f;
			var lastSpace = -1;
			lines.Add(new UILineInfo { startCharIdx = 0, height = lineHeight });
			for (var i = 0; i < str.Length; i++)
			{
				var ch = str[i];
				var width = hidden[i] ? 0f : GlyphWidth(ch, settings.fontSize) * scale;
				if (ch == '\n')
				{
					characters.Add(new UICharInfo { cursorPos = new Vector2(x, 0f), charWidth = 0f });
					NewLine(i + 1, lineHeight);
					x = 0f;
					lastSpace = -1;
					continue;
				}
				if (x + width > maxWidth && x > 0f && ch != ' ')
				{
					// Break at the last space of the line when there is one, else before this character.
					var start = lastSpace >= 0 ? lastSpace + 1 : i;
					NewLine(start, lineHeight);
					x = 0f;
					for (var j = start; j < i; j++)
					{
						characters[j] = new UICharInfo { cursorPos = new Vector2(x, 0f), charWidth = characters[j].charWidth };
						x += characters[j].charWidth;
					}
					lastSpace = -1;
				}
				if (ch == ' ')
				{
					lastSpace = i;
				}
				characters.Add(new UICharInfo { cursorPos = new Vector2(x, 0f), charWidth = width });
				x += width;
			}
			return true;
		}

		private void NewLine(int start, int lineHeight)
		{
			lines.Add(new UILineInfo { startCharIdx = start, height = lineHeight });
		}
	}
}
