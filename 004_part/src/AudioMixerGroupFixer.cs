/*
 * Gives an AudioSource that has no output group a mixer group looked up by name from
 * AudioMixerManager, waiting one frame so the manager's table exists first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixerGroupFixer : MonoBehaviour
{
    public string myAudioMixerName;

    private void Awake()
    {
        var source = GetComponent<AudioSource>();
        if (source != null && source.outputAudioMixerGroup == null)
        {
            // The manager fills its dictionary in Start, so the lookup waits one frame.
            StartCoroutine(AssignGroupWhenReady(source));
        }
    }

    private IEnumerator AssignGroupWhenReady(AudioSource source)
    {
        yield return null;
        // Checked again after the frame because the source may have been destroyed or given a
        // group meanwhile; an unknown name returns null and leaves the group unset.
        if (source != null && source.outputAudioMixerGroup == null)
        {
            source.outputAudioMixerGroup = AudioMixerManager.Instance.LoadMixerGroup(myAudioMixerName);
        }
    }
}
