/*
 * Base for localized components: it subscribes to SettingManager in Awake and calls Init, calls
 * Refresh whenever the changed setting is "language", and unsubscribes on destroy.
 */
using UnityEngine;

public class MultiLanguageUI : MonoBehaviour
{
    private void Awake()
    {
        SettingManager.Instance.OnSettingChanged += SettingChangedHandler;
        Init();
    }

    protected virtual void Init()
    {
    }

    private void SettingChangedHandler(string obj)
    {
        if (obj == "language")
        {
            Refresh();
        }
    }

    private void OnDestroy()
    {
        SettingManager.Instance.OnSettingChanged -= SettingChangedHandler;
    }

    public virtual void Refresh()
    {
    }
}
