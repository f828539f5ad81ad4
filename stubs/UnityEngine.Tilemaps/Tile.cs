// Stand-in for UnityEngine.Tilemaps' tile asset types (TileBase, Tile, ITilemap, TileData): there
// is no tilemap to draw, so a tile only has the GetTileData hook that tile classes override.
namespace UnityEngine.Tilemaps
{
	public struct TileData
	{
	}

	public class ITilemap
	{
	}

	public abstract class TileBase : Object
	{
		public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
	}

	public class Tile : TileBase
	{
	}
}
