/*
 * Runs first-time player setup: choosing an icon, then entering a name, each confirmed by a server
 * operation. myIcon tracks the selected icon and enables the icon confirm button. Animator states
 * move between the steps, and after a successful rename the window closes once myCloseDelay has
 * passed, which MainUIRoot waits for before starting the guide.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInitialPanel : MonoBehaviour
{
    public Animator myAnimator;
    public Button myIconConfirmBtn;
    public InputField myNameInputField;
    public Button myNameConfirmBtn;
    public Button myPreviousBtn;
    public float myCloseDelay;

    /// <summary>
    /// An empty value means no icon is selected.
    /// </summary>
    string myIcon = "";

    private void Awake()
    {
        myIconConfirmBtn.onClick.AddListener(HandleOnIconConfirmClick);
        myNameConfirmBtn.onClick.AddListener(HandleOnNameConfirmClick);
        myPreviousBtn.onClick.AddListener(HandleOnPreviousClick);
    }

    public void SelectIcon(string icon, bool select)
    {
        if (select)
        {
            myIcon = icon;
        }
        else if (icon == myIcon)
        {
            myIcon = "";
        }
        UpdateBtnStatus();
    }

    private void UpdateBtnStatus()
    {
        if (string.IsNullOrEmpty(myIcon))
        {
            myIconConfirmBtn.interactable = false;
        }
        else
        {
            myIconConfirmBtn.interactable = true;
        }
    }

    private void HandleOnIconConfirmClick()
    {
        if (string.IsNullOrEmpty(myIcon)) return;

        OperPlayerChangeIcon.DoOperation(myIcon, (ec) => {
            myAnimator.Play("icon_end");
        });
    }

    private void HandleOnNameConfirmClick()
    {
        var newName = myNameInputField.text;

        // 检查名称合法性
        int errCode = Formula.CheckNameLegal(newName);
        if (errCode != 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(errCode));
            return;
        }

        OperPlayerChangeName.DoOperation(newName, (ec)=> {
            if(ec != 0)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                return;
            }

            myAnimator.Play("end");
            // Closing waits myCloseDelay seconds after the end animation starts.
            StartCoroutine(DelayEnd());

        });
    }

    System.Collections.IEnumerator DelayEnd()
    {
        yield return new WaitForSeconds(myCloseDelay);

        WindowManager.Instance.Close(this.gameObject);
    }

    private void HandleOnPreviousClick()
    {
        myAnimator.Play("previous");
    }
}
