/*
 * Base for UI that depends on the map's own character. Start runs the update at once if the
 * character already exists, then listens for later changes. Each update runs Init at most once
 * successfully and calls HandleMeCharacterUpdate every time. Exceptions from either are logged
 * instead of thrown.
 */
using Common;
using System;
using UnityEngine;

public class MapMeCharacterUIBase : MonoBehaviour
{
    protected bool myInited;
    protected CSLeaker __leaker;
    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        // Handling the current character before subscribing covers components that start after the
        // character was set.
        if (MapRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
        MapRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
    }
    protected virtual void OnDestroy()
    {
        if (MapRoot.Instance != null)
        {
            MapRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
    }
    private void Instance_OnMeCharacterUpdated()
    {
        if (MapRoot.Instance.myMeCharacter == null)
        {
            return;
        }
        if (!myInited)
        {
            try
            {
                Init();
                // myInited is set only after Init returns, so a throwing Init is tried again on
                // the next update.
                myInited = true;
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "exception while MapMeCharacterUIBase Init, name:{0}",  name);
            }
        }
        try
        {
            HandleMeCharacterUpdate();
        }
        catch (Exception e)
        {
            LogUtils.Exception(e, "exception while MapMeCharacterUIBase HandleMeCharacterUpdate, name:{0}",  name);
        }
    }
    protected virtual void HandleMeCharacterUpdate()
    {

    }
    protected virtual void Init()
    {

    }
}
