/*
 * Holds the references a tooltip fills in: icon, name, description, optional extra name labels and
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemoObjItem : MonoBehaviour
{
    public Image myIcon;

    public float myScale;

    public Text myName;

    public Text myDesc;

    public Text myAfterName;

    public Text myUnderName;
    
    public UIEnableEffectPrefab myEnableEffect;
    
    public UIEffectListPrefab myFadeoutEffect;
    
}
