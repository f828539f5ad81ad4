/*
 * Initializes the assigned guide mask when this object awakes.
 */
using UnityEngine;

public class GuideMaskInitializer : MonoBehaviour
{
    public GuideMask myGuideMask;

    private void Awake()
    {
        myGuideMask.Init();
        __leaker = CSLeaker.Create(this);
    }
    protected CSLeaker __leaker;
}
