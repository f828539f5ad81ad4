/*
 * Debug button that parses the input field as an integer and sends it through
 * OperPlayerDebugSetSkillRank; text that is not an integer is silently ignored.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
public class DebugSetSkillRankUI : MonoBehaviour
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
        int skillRank;
        if (!int.TryParse(myInput.text, out skillRank))
        {
            return;
        }
        OperPlayerDebugSetSkillRank.DoOperation(skillRank);
    }

}
