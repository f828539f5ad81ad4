/*
 * Debug button that parses the input field as an integer and sends it through
 * OperPlayerDebugSetEquipLevel; text that is not an integer is ignored without any message.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
public class DebugSetEquipLevelUI : MonoBehaviour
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
        int equipLevel;
        if (!int.TryParse(myInput.text, out equipLevel))
        {
            return;
        }
        OperPlayerDebugSetEquipLevel.DoOperation(equipLevel);
    }

}
