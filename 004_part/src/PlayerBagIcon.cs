/*
 * A button that opens the player bag panel. A static field points to the most recently awakened
 * instance and is set to null when any instance is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBagIcon : MonoBehaviour
{
    public static PlayerBagIcon Instance;
    public Button myBtn;

    private void Awake()
    {
        Instance = this;
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    void HandleOnClick()
    {
        WindowManager.Instance.Popup(WindowName.PLAYER_BAG_PANEL, null);
    }
}
