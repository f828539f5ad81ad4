/*
 * Spawns playable effect prefabs by trigger id or by prefab. The id-based Play loads the prefab
 * from Resources. The prefab overload instantiates it, activates it, initializes its MyPlayable
 * with source, target or target position, speed, parent skill and parameters, and starts it. Each
 * pair of overloads differs only in aiming at a GameObject or at a fixed position.
 */
using System.Collections.Generic;
using Common;
using GodNetClient.NetCore;
using UnityEngine;

public class MyPlayableManager : MonoBehaviour
{
    public static MyPlayableManager Instance;

    Dictionary<int,GameObject> myPrefabDict = new Dictionary<int, GameObject>();
    private void Awake()
    {
        Instance = this;
    }
    private void OnDestroy()
    {
        Instance = null;
    }
    public MyPlayable Play(int triggerID, GameObject source, GameObject target, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null) {
        // Ids of zero or below, and ids with no prefab, yield null without instantiating anything.
        if (triggerID <= 0) {
            return null;
        }
        GameObject prefab = GetPrefabByID(triggerID);
        if (prefab == null) {
            return null;
        }
        return Play(prefab, source, target, speed, parentSkill, param);
    }
    public MyPlayable Play(int triggerID, GameObject source, Vector3 targetPos, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null) {
        if (triggerID <= 0) {
            return null;
        }
        GameObject prefab = GetPrefabByID(triggerID);
        if (prefab == null) {
            return null;
        }
        return Play(prefab, source, targetPos, speed, parentSkill, param);
    }

    public GameObject GetPrefabByID(int triggerID) {

        GameObject obj = null;
        // The prefab is loaded from a Resources path named by the id, so id 12 reads
        // Bundles/Prefabs/Playable/12; a failed load is logged and returns null.
        obj = Resources.Load<GameObject>($"Bundles/Prefabs/Playable/{triggerID}");
        if (obj == null) {
            LogUtils.Error("load playable failed!!!" + triggerID);
        }
        myPrefabDict[triggerID] = obj;
        return obj;
    }
    /// <summary>
    /// playable表中的Model要和Source直接对应其边界球
    /// </summary>
    /// <param name="source">请使用严格的Unit</param>
    public MyPlayable Play(GameObject prefab, GameObject source, GameObject target, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null) {
        var instance = GameObject.Instantiate(prefab);
        instance.SetActive(true);
        // The prefab must carry a MyPlayable component, since the result is used without a null
        // check.
        var playable = instance.GetComponent<MyPlayable>();
        playable.Init(source, target, speed,parentSkill, param);
        playable.Play();
        return playable;
    }
    public MyPlayable Play(GameObject prefab, GameObject source, Vector3 targetPos, float speed = 1, MySkill parentSkill = null, Dictionary<string, object> param = null) {
        var instance = GameObject.Instantiate(prefab);
        instance.SetActive(true);
        var playable = instance.GetComponent<MyPlayable>();
        playable.Init(source, targetPos, speed, parentSkill, param);
        playable.Play();
        return playable;
    }
}
