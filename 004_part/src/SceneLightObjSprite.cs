/*
 * Applies a blended color config to a SpriteRenderer and captures the renderer's current color
 * into a config, using the renderer on the same GameObject when none is assigned.
 */
using UnityEngine;

public class SceneLightObjSprite : SceneLightObj<SceneLightCfgDaySprite>
{
    public SpriteRenderer mySprite;

    protected override void Load(SceneLightCfg cfg)
    {
        if (mySprite == null)
        {
            mySprite = GetComponent<SpriteRenderer>();
        }

        (cfg as SceneLightCfgSprite).WriteTo(mySprite);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (mySprite == null)
        {
            mySprite = GetComponent<SpriteRenderer>();
        }

        (cfg as SceneLightCfgSprite).ReadFrom(mySprite);
    }
}
