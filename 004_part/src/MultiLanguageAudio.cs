/*
 * Swaps the attached UISound's clip for the current language. It loads the Resources prefab named
 * myKey, an underscore and the language, then copies its MyAudioClipHolder clip. It refreshes
 * during Awake via Init and on each language change; a missing prefab or holder keeps the old
 * clip.
 */
using UnityEngine;

[RequireComponent(typeof(UISound))]
public class MultiLanguageAudio : MultiLanguageUI
{
    public string myKey;

    private UISound myCacheAudio;

    public UISound CacheAudio
    {
        get
        {
            if (myCacheAudio == null)
            {
                myCacheAudio = GetComponent<UISound>();
            }

            return myCacheAudio;
        }
    }

    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    public override void Refresh()
    {
        var audioGo = Resources.Load<GameObject>(string.Format("Bundles/Prefabs/Sound/{0}_{1}", myKey,
            SettingManager.Instance.Language));
        if (audioGo == null)
        {
            return;
        }

        var audioClipHolder = audioGo.GetComponent<MyAudioClipHolder>();
        if (audioClipHolder == null)
        {
            return;
        }

        CacheAudio.myClip = audioClipHolder.myClip;
    }
}
