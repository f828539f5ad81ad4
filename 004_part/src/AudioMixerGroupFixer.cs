using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Assigns a mixer group by name to an AudioSource with no group assigned.
/// </summary>
public class AudioMixerGroupFixer : MonoBehaviour
{
    public string myAudioMixerName;

    private void Awake()
    {
        // Keeps a group already set in the inspector.
        var source = GetComponent<AudioSource>();
        if (source != null && source.outputAudioMixerGroup == null)
        {
            // This runs in Awake, while the manager fills its dictionary in Start, so lookups here
            // may return null.
            source.outputAudioMixerGroup = AudioMixerManager.Instance.LoadMixerGroup(myAudioMixerName);
        }
    }
}
