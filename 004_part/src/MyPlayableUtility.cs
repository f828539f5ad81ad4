/*
 * Static shortcuts that forward to MyPlayableManager.Instance.Play. They take a prefab or a
 * numeric id, and a target object or a target position. By default the speed is 1, with no skill
 * and no parameters. The two string keys name the damage position and rotation entries that
 * MyPlayableFollowBone reads from a playable's parameters.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPlayableUtility
{
    public static string ParamDamagePos = "DamagePos";
    public static string ParamDamageRot = "DamageRot";
    public static MyPlayable PlayPlayable(GameObject prefab, GameObject source, GameObject target, float speed = 1, MySkill skill = null, Dictionary<string, object> argDict = null)
    {
        return MyPlayableManager.Instance.Play(prefab, source, target, speed, skill, argDict);
    }
    public static MyPlayable PlayPlayable(GameObject prefab, GameObject source, Vector3 targetPos, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null)
    {
        return MyPlayableManager.Instance.Play(prefab, source, targetPos, speed, parentSkill, param);
    }

    public static MyPlayable PlayPlayable(int id, GameObject source, GameObject target, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null)
    {
        return MyPlayableManager.Instance.Play(id, source, target, speed, parentSkill, param);
    }
    public static MyPlayable PlayPlayable(int id, GameObject source, Vector3 targetPos, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null)
    {
        return MyPlayableManager.Instance.Play(id, source, targetPos, speed, parentSkill, param);
    }
}
