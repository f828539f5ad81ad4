/*
 * Button that asks the debug center to close the current object binding when clicked.
 */
using UnityEngine;
using UnityEngine.UI;


// 取消对象绑定
public class DebugCancelBtn : MonoBehaviour
{
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        MyGameDebugCenter.Instance.CloseDownObj();
    }
}
