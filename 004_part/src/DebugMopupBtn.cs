/*
 * Button that runs a debug mop-up with the count typed in the input field and shows the rewards.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;


// 扫荡
public class DebugMopupBtn : MonoBehaviour
{
    public InputField myCountInputField;
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        // int.Parse throws on empty or non-numeric text, so the operation is not sent in that
        // case.
        OperPlayerDebugStageMopup.DoOperation(int.Parse(myCountInputField.text), (ec, awardList) =>
        {
            // On failure only the error dialog is shown, and the result panel and level-up check
            // are skipped.
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(ec);
                return;
            }

            GameObject go = WindowManager.Instance.Popup(WindowName.MOP_UP_RESULT_PANEL);
            go.GetComponent<MopUpResultPanel>().Init(awardList, 0, 0);
            // 记录升级待确认
            LevelUpConfirmDialog.TryPopup();
        }
        );
    }
}
