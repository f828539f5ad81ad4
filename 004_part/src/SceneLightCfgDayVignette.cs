/*
 * A serializable SceneLightCfgDay holding SceneLightCfgVignette entries, used by
 * SceneLightObjVignette.
 */
using UnityEngine;

[System.Serializable]
public class SceneLightCfgDayVignette : SceneLightCfgDay<SceneLightCfgVignette>
{
}
