/*
 * Replays a list of tweeners from their start whenever the object becomes active. The first
 * activation only resets them, and the first play comes from Start after a short delay. Every
 * later re-enable resets and plays at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEnableEffect : MonoBehaviour
{
    public List<UGUITweener> myTweenerList = new List<UGUITweener>();

    private bool myAwaked;

    private void OnEnable()
    {
        ResetToStart();
        // The first OnEnable runs before Start, which schedules its own delayed play, so playing
        // here as well would start the tweens twice.
        if (myAwaked)
        {
            Play();
        }
        else
        {
            myAwaked = true;
        }
    }

    private void Start()
    {
        StartCoroutine(DelayPlay());
    }

    private IEnumerator DelayPlay()
    {
        // WaitForSeconds counts scaled time, so a zero time scale holds the first play.
        yield return new WaitForSeconds(0.1f);
        Play();
    }

    public void ResetToStart()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.ResetToStart();
        }
    }

    public void Play()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.PlayForward();
        }
    }

    public void Stop()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.enabled = false;
        }
    }

}
