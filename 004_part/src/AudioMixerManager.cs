/*
 * Keeps a static instance that maps names to mixer groups and clip names to group names. Both
 * tables are built in Start from two pairs of index-aligned Inspector lists. Both lookups return
 * null for a name they do not hold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixerManager : MonoBehaviour
{
    public static AudioMixerManager Instance;

    public List<string> myNameList;
    public List<AudioMixerGroup> myMixerList;

    public List<string> myClipNameList;
    public List<string> myClipGroupList;

    Dictionary<string, AudioMixerGroup> myMixerDict = new Dictionary<string, AudioMixerGroup>();
    Dictionary<string, string> myClipGroupDict = new Dictionary<string, string>();

    void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        // Each name pairs with the entry at the same index in the matching list, and a repeated
        // name makes Dictionary.Add throw.
        for (var i = 0; i < myNameList.Count; ++i)
        {
            myMixerDict.Add(myNameList[i], myMixerList[i]);
        }

        for (var i = 0; i < myClipNameList.Count;++i)
        {
            myClipGroupDict.Add(myClipNameList[i], myClipGroupList[i]);
        }
    }

    public AudioMixerGroup LoadMixerGroup(string name)
    {
        myMixerDict.TryGetValue(name, out var res);
        return res;
    }

    public string GetClipGroup(string name)
    {
        myClipGroupDict.TryGetValue(name, out var res);
        return res;
    }

}
