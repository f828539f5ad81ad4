/*
 * Button that starts a debug game through the operation call when clicked.
 */
using UnityEngine;
using UnityEngine.UI;


// 开始debug游戏
public class DebugGameBtn : MonoBehaviour
{
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        OperPlayerStartDebugGame.DoOperation();
    }
}
