/*
 * Button that asks the debug center to move to the clicked position.
 */
using UnityEngine;
using UnityEngine.UI;


// 移动到点击位置
public class DebugMoveBtn : MonoBehaviour
{
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        MyGameDebugCenter.Instance.MoveToPos();
    }
}
