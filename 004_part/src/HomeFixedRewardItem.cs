/*
 * A click sends a claim request for myId and pops up a localized error text on failure; on success
 * the callback does nothing.
 */
using UnityEngine;
using Common;

public class HomeFixedRewardItem : MonoBehaviour, ITouchable
{
    public int myId;
    protected CSLeaker __leaker;

    void OnClick()
    {
        OperPlayerGetFixedReward.DoOperation(myId, ec =>
        {
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }
        });
    }
}
