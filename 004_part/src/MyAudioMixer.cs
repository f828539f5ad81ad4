/*
 * Pushes the music and sound levels from SettingManager into two exposed mixer parameters at Start
 * and whenever either setting changes.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MyAudioMixer : MonoBehaviour
{
    public static MyAudioMixer Instance;
    public AudioMixer myMixer;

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
        UpdateVolume();
        SettingManager.Instance.OnSettingChanged += HandleOnSettingChanged;
    }

    private void HandleOnSettingChanged(string key)
    {
        if(key != "sound" && key != "music")
        {
            return;
        }
        UpdateVolume();
    }

    void UpdateVolume()
    {
        float music;
        // A level above 0.001 maps to 20 times its natural log, so 0.5 gives about -13.9 and 1
        // gives 0; anything lower becomes -80.
        if(SettingManager.Instance.Music > 0.001f)
        {
            music = Mathf.Log(SettingManager.Instance.Music) * 20;
        }
        else
        {
            music = -80f;
        }

        float sound;
        if(SettingManager.Instance.Sound > 0.001f)
        {
            sound = Mathf.Log(SettingManager.Instance.Sound) * 20;
        }
        else
        {
            sound = -80f;
        }

        myMixer.SetFloat("MusicVol", music);
        myMixer.SetFloat("SoundVol", sound);
    }
}
