/*
 * Hides WorldUIRoot's hideable UI while this window is open and restores it on close.
 */
using UnityEngine;

/// <summary>
/// 进行某个交互时，需要隐藏一些UI
/// </summary>
public class WorldHideUI : MonoBehaviour, IWindowHandler
{
    public void OnClose()
    {
        WorldUIRoot.Instance.ShowUI();
    }
    public void OnOpen(object data)
    {
        WorldUIRoot.Instance.HideUI();
    }
}
