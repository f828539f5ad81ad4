using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

public class SpriteFadeout : MonoBehaviour
{
    public AnimationCurve myCurve = new AnimationCurve(new Keyframe(0, 1f), new Keyframe(1f, 0));
    public List<SpriteRenderer> mySpriteList;
    public bool myAutoDestroy = true;

    public void FadeOut()
    {
        StartCoroutine(DoFaceOut());
    }

    /// <summary>
    /// Alpha is each sprite's starting alpha times the curve value. The loop runs until time passes
    /// the curve's last key time, in seconds.
    /// </summary>
    IEnumerator<int> DoFaceOut()
    {
        List<float> alphas = new List<float>(mySpriteList.Count);
        foreach (var r in mySpriteList)
        {
            alphas.Add(r.color.a);
        }

        float t = 0;
        do
        {
            t += Time.deltaTime;
            float alpha = myCurve.Evaluate(t);

            for (int i = 0; i < mySpriteList.Count; i++)
            {
                var r = mySpriteList[i];
                r.color = new Color(r.color.r, r.color.g, r.color.b, alphas[i] * alpha);
            }

            // The last frame is applied before the break, so the final curve value is always
            // written.
            if (myCurve.length == 0 || t >= myCurve[myCurve.length - 1].time)
            { break; }

            yield return 0;
        }
        while (true);

        // 最后的最后
        if (myAutoDestroy)
        {
            Destroy(gameObject);
        }
    }
}
