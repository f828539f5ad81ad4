/*
 * Button that leaves the current game through GameRoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaveGameBtn : MonoBehaviour
{
    public Button myBtn;

    private void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        GameRoot.Instance.LeaveGame();
    }
}
