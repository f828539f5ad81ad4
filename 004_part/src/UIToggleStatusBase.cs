/*
 * Base for toggle visuals: in Awake it finds the nearest UIToggle on itself or a parent, and it
 * stays registered with that toggle only while enabled.
 */
using UnityEngine;

public abstract class UIToggleStatusBase : MonoBehaviour
{
    public abstract void SetValue(bool value);
    
    protected UIToggle myToggle;

    protected CSLeaker __leaker;
    
    void Awake()
    {
        myToggle = GetComponentInParent<UIToggle>();
        
        __leaker = CSLeaker.Create(this);
    }

    void OnEnable()
    {
        myToggle.RegistUIToggleStatus(this);
    }

    void OnDisable()
    {
        myToggle.UnRegistUIToggleStatus(this);
    }
}
