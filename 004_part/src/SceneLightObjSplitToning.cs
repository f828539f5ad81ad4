/*
 * Writes blended split-toning configs into the Volume's SplitToning override and captures values
 * from the shared profile; each call does nothing when its profile lacks that override.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SceneLightObjSplitToning : SceneLightObj<SceneLightCfgDaySplitToning>
{
    public Volume myVolume;

    protected override void Load(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        if (!myVolume.profile.TryGet<SplitToning>(out var comp))
        {
            return;
        }

        (cfg as SceneLightCfgSplitToning).WriteTo(comp);
    }

    protected override void Safe(SceneLightCfg cfg)
    {
        if (myVolume == null)
        {
            myVolume = GetComponent<Volume>();
        }

        // Capture reads sharedProfile, the asset itself, while Load writes to the instance copy
        // returned by profile.
        if (!myVolume.sharedProfile.TryGet<SplitToning>(out var comp))
        {
            return;
        }

        (cfg as SceneLightCfgSplitToning).ReadFrom(comp);
    }
}
