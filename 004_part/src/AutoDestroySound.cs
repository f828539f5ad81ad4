/*
 * Destroys its GameObject once a non-looping AudioSource stops playing; for a looping source it
 * only logs an error.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AutoDestroySound : MonoBehaviour
{
    AudioSource mySource;
    protected CSLeaker __leaker;
    
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        mySource = GetComponent<AudioSource>();
        if (mySource.loop)
        {
            Debug.LogError("循环的音效无法自动销毁");
            return;
        }

        StartCoroutine(OnAutoDestroy());
    }

    IEnumerator OnAutoDestroy()
    {
        // The one-second wait gives a source that is not yet playing time to start, and the
        // half-second polling means removal can trail the clip's end by up to 0.5 s.
        yield return new WaitForSeconds(1);
        while (mySource.isPlaying)
        {
            yield return new WaitForSeconds(0.5f);
        }

        Destroy(gameObject);
    }
}
