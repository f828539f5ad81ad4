/*
 * Leaves the current map when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaveMapBtn : MonoBehaviour
{
    public Button myButton;
    private void Awake()
    {
        myButton.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        MapRoot.Instance.LeaveMap();
    }
}
