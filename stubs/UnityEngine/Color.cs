// Stand-in for UnityEngine.Color, Color32 and Rect: plain values with Unity's conversions.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color blue => new Color(0f, 0f, 1f, 1f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color a, float f) => new Color(a.r * f, a.g * f, a.b * f, a.a * f);
		/// <summary>
		/// Components are compared exactly here. Unity's Color equality is approximate, going
		/// through Vector4, so colours that differ by tiny float errors compare equal there and
		/// unequal here.
		/// </summary>
		public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		public static bool operator !=(Color a, Color b) => !(a == b);

		public bool Equals(Color other) => this == other;
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	[Serializable]
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

		public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

		private static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		private float myX;
		private float myY;
		private float myWidth;
		private float myHeight;

		public Rect(float x, float y, float width, float height)
		{
			myX = x;
			myY = y;
			myWidth = width;
			myHeight = height;
		}

		public float x { get => myX; set => myX = value; }
		public float y { get => myY; set => myY = value; }
		public float width { get => myWidth; set => myWidth = value; }
		public float height { get => myHeight; set => myHeight = value; }
		public Vector2 position => new Vector2(myX, myY);
		public Vector2 size => new Vector2(myWidth, myHeight);
		public Vector2 center => new Vector2(myX + myWidth / 2f, myY + myHeight / 2f);
		public float xMin => myX;
		public float yMin => myY;
		public float xMax => myX + myWidth;
		public float yMax => myY + myHeight;

		public static bool operator ==(Rect a, Rect b) => a.myX == b.myX && a.myY == b.myY && a.myWidth == b.myWidth && a.myHeight == b.myHeight;
		public static bool operator !=(Rect a, Rect b) => !(a == b);

		public bool Equals(Rect other) => this == other;
		public override bool Equals(object other) => other is Rect r && this == r;
		public override int GetHashCode() => myX.GetHashCode() ^ (myWidth.GetHashCode() << 2) ^ (myY.GetHashCode() >> 2) ^ (myHeight.GetHashCode() >> 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", myX, myY, myWidth, myHeight);
	}
}
