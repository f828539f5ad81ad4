/*
 * Base for UI that depends on the loaded map. It mirrors the character-based base: it handles the
 * current map at Start, then handles each OnMapInited. Init runs until it succeeds once, and
 * HandleMapUpdate runs on every event.
 */
using Common;
using System;
using UnityEngine;

public class MapUIBase : MonoBehaviour
{
    protected bool myInited;
    protected CSLeaker __leaker;
    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (MapRoot.Instance.myMap != null)
        {
            Instance_OnMapInited();
        }
        MapRoot.Instance.OnMapInited += Instance_OnMapInited;
    }
    protected virtual void OnDestroy()
    {
        if (MapRoot.Instance != null)
        {
            MapRoot.Instance.OnMapInited -= Instance_OnMapInited;
        }
    }
    private void Instance_OnMapInited()
    {
        // Events that arrive while no map is loaded are ignored.
        if (MapRoot.Instance.myMap == null)
        {
            return;
        }
        if (!myInited)
        {
            try
            {
                Init();
                myInited = true;
            }
            catch (Exception e)
            {
                // The log includes the map container's ClassId and Id, which needs myMap to be
                // non-null; that holds after the check above.
                LogUtils.Exception(e, string.Format("exception while MapUIBase Init, name:{0} classId:{1} id:{2}", name, MapRoot.Instance.myMap.myContainer.ClassId, MapRoot.Instance.myMap.myContainer.Id));
            }
        }
        try
        {
            HandleMapUpdate();
        }
        catch (Exception e)
        {
            LogUtils.Exception(e, string.Format("exception while MapUIBase HandleMapUpdate, name:{0} classId:{1} id:{2}", name, MapRoot.Instance.myMap.myContainer.ClassId, MapRoot.Instance.myMap.myContainer.Id));
        }
    }
    protected virtual void HandleMapUpdate()
    {

    }
    protected virtual void Init()
    {

    }
}
