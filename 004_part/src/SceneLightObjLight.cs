/*
 * Applies a blended config to a 2D Light and captures the light's current settings into a config,
 * using the Light on the same GameObject when none is assigned.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Light = UnityEngine.Experimental.Rendering.Universal.Light2D;

public class SceneLightObjLight : SceneLightObj<SceneLightCfgDayLight>
{
    public Light myLight;

    protected override void Load(SceneLightCfg cfg)
    {
        if (myLight == null)
        {
            myLight = GetComponent<Light>();
        }

        (cfg as SceneLightCfgLight).WriteTo(myLight);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (myLight == null)
        {
            myLight = GetComponent<Light>();
        }

        (cfg as SceneLightCfgLight).ReadFrom(myLight);
    }
}
