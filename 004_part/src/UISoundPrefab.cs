/*
 * On wake, copies clip and volume from the prefab's UISound into a UISound added here; Play and
 * Stop forward to it.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public partial class UISoundPrefab : MonoBehaviour
{
    public GameObject myPrefab;
    public UISound mySound;
    protected CSLeaker __leaker;
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        var sound = myPrefab.GetComponent<UISound>();
        if (sound!=null)
        {
            // The freshly added component has no audio source, so it plays through the shared
            // sound manager.
            mySound = gameObject.AddComponent<UISound>();
            sound.Clone(mySound);
        }
    }

    public void Play()
    {
        mySound.Play();
    }

    public void Stop()
    {
        mySound.Stop();
    }
}
