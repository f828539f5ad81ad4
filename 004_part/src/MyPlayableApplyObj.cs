/*
 * Copies a playable's speed onto the listed particle systems' simulation speed, the animators'
 * speed and the time-scale objects. The static Init adds the component when it is missing. An
 * added component has no arrays set, so it only stores the playable.
 */
using UnityEngine;

public class MyPlayableApplyObj : MonoBehaviour
{
    public Animator[] myAnimators;
    public ParticleSystem[] myParticles;
    public ITimeScaleObject[] myTimeScaleObjs;
    public MyPlayable myPlayable { get; set; }
    public void Init(MyPlayable playable)
    {
        myPlayable = playable;
        if(myParticles!=null)
        {
            foreach (var p in myParticles)
            {
                // The main module reads and writes the particle system itself, so setting it
                // through this local copy takes effect.
                var main = p.main;
                main.simulationSpeed = myPlayable.mySpeed;
            }
        }
        if(myAnimators!=null )
        {
            foreach (var a in myAnimators)
            {
                a.speed = myPlayable.mySpeed;
            }
        }
        if(myTimeScaleObjs != null )
        {
            foreach(var obj in myTimeScaleObjs)
            {
                obj.SetTimeScale(myPlayable.mySpeed);
            }
        }

    }

    public static void Init(GameObject go, MyPlayable playable)
    {
        var comp = go.GetComponent<MyPlayableApplyObj>();
        if(comp == null)
        {
            comp = go.AddComponent<MyPlayableApplyObj>();
        }
        comp.Init(playable);
    }
}
