/*
 * Base for game UI. Init runs once, and HandleGameUpdate runs on every OnGameInited raised while a
 * game exists, including once at Start if the game is already there. Subclasses that override
 * Start or OnDestroy must call the base, or they lose this wiring.
 */
using Common;
using System;
using UnityEngine;

public class GameUIBase : MonoBehaviour
{
    protected bool myInited = false;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (GameRoot.Instance.myGame != null)
        {
            Instance_OnGameInited();
        }
        GameRoot.Instance.OnGameInited += Instance_OnGameInited;
    }

    protected virtual void OnDestroy()
    {
        if(GameRoot.Instance != null)
        {
            GameRoot.Instance.OnGameInited -= Instance_OnGameInited;
        }
    }

    private void Instance_OnGameInited()
    {
        if (GameRoot.Instance.myGame == null)
        {
            return;
        }

        if (!myInited)
        {
            // If Init throws, myInited stays false, so Init is tried again on the next event.
            try
            {
                Init();
                myInited = true;
            }
            catch(Exception e)
            {
                LogUtils.Error("exception while GameUIBase Init: " + e);
            }
        }
        // Runs even when Init failed; exceptions are logged, not rethrown.
        try
        {
            HandleGameUpdate();
        }
        catch (Exception e)
        {
            LogUtils.Error("exception while GameUIBase HandleGameUpdate: " + e);
        }
    }

    protected virtual void HandleGameUpdate()
    {

    }

    protected virtual void Init()
    {

    }
}
