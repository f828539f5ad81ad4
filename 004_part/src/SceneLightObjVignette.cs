/*
 * Writes blended vignette configs into the Volume's Vignette override and captures them from the
 * shared profile; a missing Vignette override makes either call return without change.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SceneLightObjVignette : SceneLightObj<SceneLightCfgDayVignette>
{
    public Volume myVolume;

    protected override void Load(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        // profile gives an instance copy, so runtime vignette changes leave the shared asset
        // unchanged.
        if (!myVolume.profile.TryGet<Vignette>(out var vig))
        {
            return;
        }

        (cfg as SceneLightCfgVignette).WriteTo(vig);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        if (!myVolume.sharedProfile.TryGet<Vignette>(out var vig))
        {
            return;
        }

        (cfg as SceneLightCfgVignette).ReadFrom(vig);
    }
}
