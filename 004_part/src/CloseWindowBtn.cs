/*
 * Clicking the assigned button closes the topmost window in WindowManager; Reset fills the button
 * from the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseWindowBtn : MonoBehaviour {
    public Button myButton;

    void Reset()
    {
        myButton = GetComponent<Button>();
    }

    void Awake()
    {
        myButton.onClick.AddListener(HandleOnButtonClick);
    }

    void HandleOnButtonClick()
    {
		WindowManager.Instance.CloseLast();
    }

}
