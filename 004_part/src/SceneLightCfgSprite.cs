/*
 * Stores one sprite color that can be copied from or onto a SpriteRenderer and blended with
 * another such snapshot.
 */
using UnityEngine;

[System.Serializable]
public class SceneLightCfgSprite : SceneLightCfg
{
    public Color myColor;

    public void ReadFrom(SpriteRenderer sprite)
    {
        myColor = sprite.color;
    }

    public void WriteTo(SpriteRenderer sprite)
    {
        sprite.color = myColor;
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        // to must also be a SceneLightCfgSprite; Color.Lerp clamps t to 0..1.
        var toSprite = to as SceneLightCfgSprite;
        var res = new SceneLightCfgSprite();
        res.myColor = Color.Lerp(myColor, toSprite.myColor, t);
        return res;
    }
}
