/*
 * A serializable SceneLightCfgDay holding SceneLightCfgSprite entries, used by
 * SceneLightObjSprite.
 */
using UnityEngine;

[System.Serializable]
public class SceneLightCfgDaySprite : SceneLightCfgDay<SceneLightCfgSprite>
{
}
