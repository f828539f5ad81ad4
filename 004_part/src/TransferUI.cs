/*
 * Opens the world transfer dialog for a clicked entry. It listens only while this component is
 * enabled.
 */
using UnityEngine;

public class TransferUI : MonoBehaviour
{
    private void OnEnable()
    {
        WorldControlManager.Instance.OnEntryClicked += Instance_OnEntryClicked;
    }

    private void OnDisable()
    {
        if (WorldControlManager.Instance != null)
        {
            WorldControlManager.Instance.OnEntryClicked -= Instance_OnEntryClicked;
        }
            
    }

    private void Instance_OnEntryClicked(MyWorldEntry entry)
    {
        // The dialog gets the entry's MyWorldStage so StageDialog can fill it like any other
        // stage.
        WindowManager.Instance.Popup(WindowName.WORLD_TRANSFER_DIALOG).GetComponent<StageDialog>().Init(entry.GetComponent<MyWorldStage>());
    }
}
