/*
 * Drives MyPlayable instances every frame and is reached through the static Instance set in Awake.
 * Playables are grouped by the object they act on, with a shared sentinel object used as the key
 * when that object is null. Update first splits weight inside every group, then advances each
 * playable; LateUpdate runs their post-frame step. UpdateByApply does both steps at once for a
 * single component group, using a delta time the caller supplies.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class MyPlayableCenter : MonoBehaviour
{
    public static MyPlayableCenter Instance;

    /// <summary>
    /// Sentinel key for playables registered without a component, because Dictionary rejects null
    /// keys.
    /// </summary>
    public object myNullObj = new object();
    Dictionary<object, List<MyPlayable>> myPlayableDict = new Dictionary<object, List<MyPlayable>>();

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void RegisterPlayable(MyPlayable playable, object comp)
    {
        if (comp == null)
        {
            comp = myNullObj;
        }
        if(!myPlayableDict.TryGetValue(comp, out var value))
        {
            value = new List<MyPlayable>();
            myPlayableDict.Add(comp, value);
        }
        value.Add(playable);
    }

    public void RemovePlayable(MyPlayable playable, object comp)
    {
        if (comp == null)
        {
            comp = myNullObj;
        }
        if (!myPlayableDict.TryGetValue(comp, out var value))
        {
            return;
        }
        value.Remove(playable);
        if(value.Count == 0)
        {
            myPlayableDict.Remove(comp);
        }
    }

    private void Update()
    {
        UpdateAllWeight();
        // The loops walk copies so that registering or removing a playable during ProcessFrame
        // does not break the enumeration.
        foreach (var kvp in new Dictionary<object, List<MyPlayable>>(myPlayableDict))
        {
            foreach (var v in new List<MyPlayable>(kvp.Value))
            {
                v.ProcessFrame(Time.deltaTime);
            }
        }
    }

    void UpdateAllWeight()
    {
        foreach (var kvp in myPlayableDict)
        {
            var value = kvp.Value;
            float remainWeight = 1f;
            // Walks from the newest entry back, so later-registered playables take priority: each
            // gets the smaller of its preferred weight and what remains. For example, preferred
            // weights 0.5, 1 and 0.7, first to last, give 0.7 to the last, 0.3 to the middle and 0
            // to the first.
            for(int i = value.Count - 1; i >= 0; i--)
            {
                var playable = value[i];
                playable.myManagedWeight = Mathf.Min(remainWeight, playable.GetPreferWeight());
                remainWeight -= playable.myManagedWeight;
            }
        }
    }

    public void UpdateByApply(Component component, float deltaTime)
    {
        UpdateWeight(component);
        if (myPlayableDict.TryGetValue(component, out var list))
        {
            foreach (var playable in new List<MyPlayable>(list))
            {
                playable.ProcessFrame(deltaTime);
                playable.PostProcessFrame();
            }
        }
    }

    public void UpdateWeight(Component apply)
    {
        if(!myPlayableDict.TryGetValue(apply, out var value))
        {
            return;
        }
        // Same newest-first split as UpdateAllWeight, limited to one group.
        float remainWeight = 1f;
        for (int i = value.Count - 1; i >= 0; i--)
        {
            var playable = value[i];
            playable.myManagedWeight = Mathf.Min(remainWeight, playable.GetPreferWeight());
            remainWeight -= playable.myManagedWeight;
        }
    }

    private void LateUpdate()
    {
        foreach (var kvp in new Dictionary<object, List<MyPlayable>>(myPlayableDict))
        {
            foreach (var v in new List<MyPlayable>(kvp.Value))
            {
                v.PostProcessFrame();
            }
        }
    }
}
