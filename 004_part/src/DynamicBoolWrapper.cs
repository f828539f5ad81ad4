/*
 * Turns a bool into one of two UnityEvents, so a bool-typed event can call a separate
 * parameterless handler for each value.
 */
using UnityEngine;
using UnityEngine.Events;

public class DynamicBoolWrapper : MonoBehaviour {

    public UnityEvent TrueEvent;
    public UnityEvent FalseEvent;

    public void FireEvent(bool value)
    {
        if (value)
        {
            TrueEvent.Invoke();
        }
        else
        {
            FalseEvent.Invoke();
        }
    }
}
