// Stand-in for UnityEngine.U2D's SpriteAtlas: the atlases' art isn't here, so an atlas hands out
// a blank placeholder sprite for each name asked for, the same one for the same name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object
	{
		private readonly List<Sprite> mySprites = new List<Sprite>();

		/// <summary>The sprites handed out so far.</summary>
		public int spriteCount => mySprites.Count;

		public Sprite GetSprite(string name)
		{
			var sprite = Resources.Placeholder<Sprite>(this.name + "/" + name);
			if (!mySprites.Contains(sprite))
			{
				mySprites.Add(sprite);
			}
			return sprite;
		}

		public int GetSprites(Sprite[] sprites)
		{
			var count = System.Math.Min(sprites.Length, mySprites.Count);
			mySprites.CopyTo(0, sprites, 0, count);
			return count;
		}
	}
}
