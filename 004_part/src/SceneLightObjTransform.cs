/*
 * Applies a blended local position, rotation and scale to a Transform, by default its own, and
 * captures the current values into a config.
 */
using UnityEngine;

public class SceneLightObjTransform : SceneLightObj<SceneLightCfgDayTransform>
{
    public Transform myTs;

    protected override void Load(SceneLightCfg cfg)
    {
        if(myTs == null)
        {
            myTs = GetComponent<Transform>();
        }

        (cfg as SceneLightCfgTransform).WriteTo(myTs);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (myTs == null)
        {
            myTs = GetComponent<Transform>();
        }

        (cfg as SceneLightCfgTransform).ReadFrom(myTs);
    }
}
