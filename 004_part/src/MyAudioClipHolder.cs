/*
 * Holds one AudioClip reference on a GameObject and has no behavior.
 */
using UnityEngine;

public class MyAudioClipHolder : MonoBehaviour
{
    public AudioClip myClip;
}
