/*
 * Shows one property row: a localized name plus either a single value or a from-to preview when
 * the value will change. Init stores the values first, and ApplyText writes them to the texts
 * either at once or partway through PlayEffect. PlayEffect shows an effect object, swaps the text
 * after myChangeTextTime and hides the effect once myEffectDuration has passed in total.
 */
using Common;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPropItem : MonoBehaviour
{
    public Image myBg;
    public Text myPropTypeText;
    //不变量时显示，与有预览的对象互斥
    [Header("无预览时显示")]
    public Text myPropValueText;
    //差变量时显示，与无预览的对象互斥
    [Header("有预览时显示")]
    public GameObject myPropPreviewObj;
    public Text myPropValueFromText;
    public Text myPropValueToText;
    public float myChangeTextTime = 0.2f;
    public float myEffectDuration = 0.55f;
    public GameObject myEffectPrefab;

    private GameObject myEffect;
    private string myPropFromValue;
    private string myPropToValue;

    [NonSerialized]
    public string PropType;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    private void OnDisable()
    {
        // Coroutines stop when the object is disabled, so the effect is hidden here instead of
        // staying visible.
        StopEffect();
    }

    public void Init(PropType propType, int value, int nextValue = -1, bool instant = true)
    {
        // The language key is the enum type name and the member name joined by a dot, in the form
        // PropType.<member>.
        var propName = typeof(PropType).Name + "." + propType.ToString();
        var parser = Config.ConfigManager.Instance.GetParser<PropCfgInfoParser>();
        var valueText = parser.GetText(propType, value);
        var nextValueText = "";
        // A nextValue of -1, or one equal to value, leaves the next text empty so no preview
        // shows.
        if (nextValue != -1 && (nextValue != value))
        {
            nextValueText = parser.GetText(propType, nextValue);
        }

        Init(propName, valueText, nextValueText, instant);
    }

    public void Init(string propName, string value, string nextValue = "", bool instant = true)
    {
        if (myPropTypeText != null)
        {
            myPropTypeText.text = LanguageManager.Instance.GetText(propName);
        }

        myPropFromValue = value;
        myPropToValue = nextValue;
        // With instant false the texts are written later, by PlayEffect.
        if (instant)
        {
            ApplyText();
        }
    }

    private void ApplyText()
    {
        if (!string.IsNullOrEmpty(myPropToValue) && myPropFromValue != myPropToValue)
        {
            myPropPreviewObj.SetActive(true);
            myPropValueText.gameObject.SetActive(false);
            myPropValueFromText.text = myPropFromValue;
            myPropValueToText.text = myPropToValue;
        }
        else
        {
            myPropPreviewObj.SetActive(false);
            myPropValueText.gameObject.SetActive(true);
            myPropValueText.text = myPropFromValue;
        }
    }

    public IEnumerator PlayEffect()
    {
        if (myEffectPrefab != null && myEffect == null)
        {
            myEffect = UIUtils.Instantiate(myEffectPrefab, transform, false);
        }

        if (myEffect != null)
        {
            myEffect.SetActive(true);
            yield return new WaitForSeconds(myChangeTextTime);
            ApplyText();
            // Example: the defaults 0.2 and 0.55 swap the text at 0.2 s and hide the effect 0.35 s
            // later.
            yield return new WaitForSeconds(myEffectDuration - myChangeTextTime);
            myEffect.SetActive(false);
        }
    }

    public void StopEffect()
    {
        if (myEffect != null)
        {
            myEffect.SetActive(false);
        }
    }
}
