/*
 * Sets the attached Text to the localized string for myKey, formatted with arguments when Format
 * has supplied any, and raises OnTextRefresh after each update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MultiLanguageText : MultiLanguageUI
{
    public string myKey;

    public event Action OnTextRefresh;

    /// <summary>
    /// Kept after Format so a later language change re-applies the same arguments to the new text.
    /// </summary>
    private object[] Args;

    private Text myCacheText;

    public Text CacheText
    {
        get
        {
            if (myCacheText == null)
            {
                myCacheText = GetComponent<Text>();
            }

            return myCacheText;
        }
    }

    private void Start()
    {
        Refresh();
    }

    public override void Refresh()
    {
        if (Args == null)
        {
            CacheText.text = LanguageManager.Instance.GetText(myKey);
        }
        else
        {
            CacheText.text = string.Format(LanguageManager.Instance.GetText(myKey), Args);
        }

        if (OnTextRefresh != null)
        {
            OnTextRefresh();
        }
    }

    public void Format(params object[] args)
    {
        Args = args;
        Refresh();
    }
}
