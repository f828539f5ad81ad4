/*
 * Ends exploration through MapRoot.EndExplore. If the local character still has at least
 * Const.MoveActionPower action power, it first shows a confirmation dialog and ends only when the
 * player confirms.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ExploreEndBtn : MonoBehaviour
{
    public Button myButton;
    
    void Awake()
    {
        myButton.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        // With no local character, exploration ends at once without asking.
        if (MapRoot.Instance.myMeCharacter != null)
        {
            int playerActionPower = MapRoot.Instance.myMeCharacter.Component.ActionPower;
            //如果玩家还有行动力没使用，需要确认
            if (playerActionPower >= Const.MoveActionPower)
            {
                ConfirmDialog.Popup($"行动力剩余{playerActionPower}未使用，是否确认结束探索？", ()=>{
                    MapRoot.Instance.EndExplore();
                },
                null, true);
                return;
            }
        }
        
        MapRoot.Instance.EndExplore();
    }
}
