/*
 * Writes a blended bloom config into the Volume's Bloom override at runtime, and reads the shared
 * profile's Bloom values into a config when capturing.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Light = UnityEngine.Experimental.Rendering.Universal.Light2D;

public class SceneLightObjBloom : SceneLightObj<SceneLightCfgDayBloom>
{
    public Volume myVolume;

    protected override void Load(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        // Volume.profile hands back a per-instance copy of the shared profile, so runtime writes
        // leave the asset unchanged; with no Bloom override nothing is written.
        if (!myVolume.profile.TryGet<Bloom>(out var comp))
        {
            return;
        }

        (cfg as SceneLightCfgBloom).WriteTo(comp);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        // Capturing reads sharedProfile, the asset itself, and returns without change if it has no
        // Bloom override.
        if (!myVolume.sharedProfile.TryGet<Bloom>(out var comp))
        {
            return;
        }

        (cfg as SceneLightCfgBloom).ReadFrom(comp);
    }
}
