/*
 * Sends a world transfer for the entry when confirm is clicked. On an error it shows a system
 * message, and on success it clears the world control preset.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
public class StageEntryUI : StageUI
{
    public Button myConfirmBtn;
    private MyWorldEntry myEntry;
    public override void Init(MyWorldStage stage)
    {
        myEntry = stage.GetComponent<MyWorldEntry>();
    }
    private void Awake()
    {
        myConfirmBtn.onClick.AddListener(HandleTransferClick);
    }
    private void HandleTransferClick()
    {
        OperPlayerWorldTransfer.DoOperation(MapRoot.Instance.myContainer.Id, myEntry.myEntity.Id, (ec) =>
        {
            if (ec != 0)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
            }
            else
            {
                WorldControlManager.Instance.ClearPreset();
            }
        });
        // Closes right after sending, without waiting for the callback.
        WindowManager.Instance.Close(gameObject);
    }
}
