/*
 * Maps bone names to transforms for lookup by name. GenerateBoneMap walks the active hierarchy and
 * writes the name-to-transform pairs into two serialized parallel lists. Init, run in Awake,
 * rebuilds the dictionary from those lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttachAgent : MonoBehaviour
{
    [HideInInspector]
    public List<string> myBoneNameList = new List<string>();
    [HideInInspector]
    public List<Transform> myBoneList = new List<Transform>();
    void Awake()
    {
        Init();
    }
    
    Dictionary<string, Transform> myBoneMap = new Dictionary<string, Transform>();

    public void Init()
    {
        //修复一下序列化给exe时，会出现数据丢失的情况
        Common.Utils.FillMapByList(myBoneNameList, myBoneList, ref myBoneMap);
    }

    public void GenerateBoneMap()
    {
        myBoneMap.Clear();

        // The empty name resolves to the root transform.
        myBoneMap.Add("", transform);
        fillBoneMapRecurive(gameObject.transform);
        Common.Utils.FillListByMapSort(myBoneMap, myBoneNameList, myBoneList);
    }

    void fillBoneMapRecurive(Transform parentBone)
    {
        // Names are trimmed, and a later duplicate name overwrites the earlier one.
        myBoneMap[parentBone.gameObject.name.Trim()] = parentBone;

        foreach (Transform child in parentBone)
        {
            // Inactive children and their whole subtrees are left out.
            if (child.gameObject.activeSelf)
            {
                fillBoneMapRecurive(child);
            }
        }
    }

    public Transform getBone(string boneName)
    {
        // Rebuilds lazily when a lookup comes before Awake.
        if (myBoneMap == null || myBoneMap.Count == 0) Init();

        myBoneMap.TryGetValue(boneName, out var target);
        return target;
    }
}
