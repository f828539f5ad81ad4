/*
 * Fires one Cinemachine impulse at play, using a sibling CinemachineImpulseSource when none is
 * assigned.
 */
using Cinemachine;
using UnityEngine;


public class MyPlayableCameraShake : MyPlayable
{
    [Tooltip("振动器")]
    public CinemachineImpulseSource myImpulseSource;
    protected override void PlayImpl()
    {
        if(myImpulseSource==null)
        {
            myImpulseSource = GetComponent<CinemachineImpulseSource>();
        }
        if(myImpulseSource!=null)
        {
            myImpulseSource.GenerateImpulse();
        }
    }

    public override float GetDuration()
    {
        // A fixed zero length makes the playable request its fade-out on the first frame, once the
        // impulse has already fired.
        return 0;
    }
}
