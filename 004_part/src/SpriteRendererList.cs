/*
 * Drives one shared alpha across a list of sprites and fades it between 0 and 1 over configurable
 * times. Starting either fade cancels any running one.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SpriteRendererList : MonoBehaviour
{
    public List<SpriteRenderer> mySpriteList;

    public float myFadeinTime = 1f;
    public float myFadeoutTime = .5f;

    float myAlpha = 1;
    public float Alpha
    {
        get { return myAlpha; }
        set
        {
            myAlpha = value;
            foreach (var r in mySpriteList)
            {
                // Writes the same alpha to every sprite, replacing each one's own alpha instead of
                // scaling it.
                r.color = new Color(r.color.r, r.color.g, r.color.b, myAlpha);
            }
        }
    }

    public void FadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(DoFadein(0, 1, myFadeinTime));
    }

    IEnumerator<int> DoFadein(float start, float end, float fadeTime)
    {
        float time = 0;
        do
        {
            time += Time.deltaTime;
            // The fraction can pass 1 on the last frame, and a zero fadeTime makes it infinite.
            // Mathf.Lerp clamps both cases, so the alpha ends exactly at end.
            float alpha = time / fadeTime;
            Alpha = Mathf.Lerp(start, end, alpha);
            yield return 0;
        }
        while (time < fadeTime);
    }

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(DoFadein(1, 0, myFadeoutTime));
    }
}
