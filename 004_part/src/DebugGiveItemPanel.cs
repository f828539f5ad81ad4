/*
 * Debug panel that reads a player ID, an item ID and a count from three input fields, then sends
 * them through OperPlayerDebugGiveItem when the button is clicked.
 */
using Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DebugGiveItemPanel : MonoBehaviour
{
    public InputField myPlayerIdInput;
    public InputField myItemIdInput;
    public InputField myCountIdInput;

    public Button myBtn;

    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        int playerId;
        int itemId;
        int count;
        if (!int.TryParse(myPlayerIdInput.text, out playerId) || !int.TryParse(myItemIdInput.text, out itemId) ||
            !int.TryParse(myCountIdInput.text, out count))
        {
            LogUtils.Error("input wrong");
            return;
        }

        // All three values must be positive and count may be at most 10000; anything else logs an
        // error and sends nothing.
        if (playerId <= 0 || itemId <= 0 || count <= 0 || count > 10000)
        {
            LogUtils.Error("input wrong");
            return;
        }

        OperPlayerDebugGiveItem.DoOperation(playerId, itemId, count);

        // The button stays non-interactable for 0.5 seconds after each send, so clicks in that
        // window are ignored.
        this.myBtn.interactable = false;
        StartCoroutine(this.DelayActive());
    }

    private IEnumerator DelayActive()
    {
        yield return new WaitForSeconds(0.5f);
        this.myBtn.interactable = true;
    }
}
