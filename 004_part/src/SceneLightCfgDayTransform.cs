/*
 * A serializable SceneLightCfgDay holding SceneLightCfgTransform entries, used by
 * SceneLightObjTransform.
 */
using UnityEngine;

[System.Serializable]
public class SceneLightCfgDayTransform : SceneLightCfgDay<SceneLightCfgTransform>
{
}
