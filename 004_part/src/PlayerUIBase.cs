/*
 * Base for UI that depends on the main player. Start handles the current player if one exists,
 * then listens to MeManager's OnPlayerUpdate. Each update runs Init until it succeeds once and
 * calls HandlePlayerUpdate every time, logging exceptions from either. Subclasses put one-time
 * setup in Init and per-player work in HandlePlayerUpdate.
 */
using Common;
using System;
using UnityEngine;

public class PlayerUIBase : MonoBehaviour
{
    protected bool myInited;
    protected CSLeaker __leaker;
    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (MeManager.MainPlayer != null)
        {
            Instance_OnPlayerUpdate();
        }
        if (MeManager.Instance != null)
        {
            // The listener is added only when the MeManager instance exists, and OnDestroy removes
            // it under the same check.
            MeManager.Instance.OnPlayerUpdate.AddListener(Instance_OnPlayerUpdate);
        }
    }
    protected virtual void OnDestroy()
    {
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnPlayerUpdate.RemoveListener(Instance_OnPlayerUpdate);
        }
    }
    private void Instance_OnPlayerUpdate()
    {
        if (MeManager.MainPlayer == null)
        {
            return;
        }
        if (!myInited)
        {
            try
            {
                Init();
                // Because the flag is set after Init returns, a throwing Init runs again on the
                // next player update.
                myInited = true;
            }
            catch (Exception e)
            {
                LogUtils.Error("exception while PlayerUIBase Init: " + e);
            }
        }
        try
        {
            // This runs on every player update, including the first one, right after Init.
            HandlePlayerUpdate();
        }
        catch (Exception e)
        {
            LogUtils.Error("exception while PlayerUIBase HandlePlayerUpdate: " + e);
        }
    }
    protected virtual void HandlePlayerUpdate()
    {

    }
    protected virtual void Init()
    {

    }
}
