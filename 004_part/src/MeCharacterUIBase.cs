/*
 * Base for UI that follows the player's character. Init runs once, on the first update that has a
 * character. HandleMeCharacterUpdate runs on each later update with a non-null character, so the
 * UI keeps its last character when the character becomes null. Exceptions from either are logged.
 * A failed Init is retried on the next update.
 */
using Common;
using System;
using UnityEngine;

public class MeCharacterUIBase : MonoBehaviour
{
    protected bool myInited = false;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (GameRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
        GameRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
    }

    protected virtual void OnDestroy()
    {
        if(GameRoot.Instance != null)
        {
            GameRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
    }

    private void Instance_OnMeCharacterUpdated()
    {
        if (GameRoot.Instance.myMeCharacter == null)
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
            catch(Exception e)
            {
                LogUtils.Error("exception while MeCharacterUIBase Init: " + e);
            }
        }
        try
        {
            HandleMeCharacterUpdate();
        }
        catch (Exception e)
        {
            LogUtils.Error("exception while MeCharacterUIBase HandleMeCharacterUpdate: " + e);
        }
    }

    protected virtual void HandleMeCharacterUpdate()
    {

    }

    protected virtual void Init()
    {

    }
}
