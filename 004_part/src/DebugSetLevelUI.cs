/*
 * Debug button that parses the input field as an integer and sends it through
 * OperPlayerDebugSetLevel; text that is not an integer does nothing.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class DebugSetLevelUI : MonoBehaviour
{
    public InputField myInput;
    public Button myBtn;

    void Reset()
    {
        myBtn = GetComponent<Button>();
    }

    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        int level;
        if (!int.TryParse(myInput.text, out level))
        {
            return;
        }
        OperPlayerDebugSetLevel.DoOperation(level);
    }
}
