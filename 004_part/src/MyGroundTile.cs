/*
 * Tile subclass holding parallel weight and sprite lists; its tile-data override leaves the
 * supplied tile data untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine.Tilemaps;

public partial class MyGroundTile : Tile
{
    public List<float> myWeights;
    public List<Sprite> mySprites;

    public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
    {
    }
}
