/*
 * Shows a button while WorldControlManager holds a preset and runs that preset on click. Start
 * subscribes to preset changes and then applies the current state once, so the button is correct
 * even if a preset already exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldActionBtn : MonoBehaviour
{
    public GameObject myContent;
    public Button myBtn;
    public Text myText;

    private void Start()
    {
        WorldControlManager.Instance.OnPreset += Instance_OnPreset;
        WorldControlManager.Instance.OnPresetClear += Instance_OnPresetClear;
        if (WorldControlManager.Instance.myPreset)
        {
            Instance_OnPreset();
        }
        else
        {
            Instance_OnPresetClear();
        }
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void Instance_OnPresetClear()
    {
        myContent.SetActive(false);
    }

    private void Instance_OnPreset()
    {
        myContent.SetActive(true);
        // With no target stage the preset is a move, so the label switches between the move text
        // and the action text.
        if (WorldControlManager.Instance.myTargetStage == null)
        {
            myText.text = LanguageManager.Instance.GetText("WorldActionBtn.Move");
        }
        else
        {
            myText.text = LanguageManager.Instance.GetText("WorldActionBtn.Action");
        }
    }

    private void HandleOnClick()
    {
        WorldControlManager.Instance.RunPreset();
    }
}
