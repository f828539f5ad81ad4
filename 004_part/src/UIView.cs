/*
 * Shows or hides a view by switching its whole GameObject on or off.
 */
using UnityEngine;

/// <summary>
/// 可以显示和隐藏的界面
/// </summary>
public class UIView : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
