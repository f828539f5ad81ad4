/*
 * Confirmation dialog for transferring to a world entity. Init sets the icon and the localized
 * text from the entry's entity class, and the confirm button sends the transfer operation. Init
 * must run before the click, since the handler reads myEntry.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class WorldTransferDialog : MonoBehaviour
{
    public Button myConfirmBtn;

    public Image myIconImage;

    public Text myText;

    private MyWorldEntry myEntry;

    public void Init(MyWorldEntry entry)
    {
        myEntry = entry;

        // 传送是瞬间的，就先做个图标，不加动效了
        if (myIconImage != null)
        {
            // The icon and the text are both optional and are skipped when unassigned.
            myIconImage.sprite = ResourceManager.Instance.LoadSprite(Common.Formula.GetEcEntityIcon(entry.myEntity.ClassId));
        }

        if (myText != null)
        {
            myText.text = string.Format(
                LanguageManager.Instance.GetText("WorldTransferDialog.TransferConfirm"),
                Common.Formula.GetEcEntityName(entry.myEntity.ClassId));
        }
    }

    private void Awake()
    {
        myConfirmBtn.onClick.AddListener(HandleTransferClick);
    }

    private void HandleTransferClick()
    {
        OperPlayerWorldTransfer.DoOperation(MapRoot.Instance.myContainer.Id, myEntry.myEntity.Id, (ec) =>
        {
            if (ec != ErrCode.EC_Success)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                return;
            }
            // 清掉预移动目标
            WorldControlManager.Instance.ClearPreset();
        });

        // Closes the dialog right after sending, before any reply arrives; the callback still
        // reports errors and, on success, clears the preset move target.
        WindowManager.Instance.Close(gameObject);
    }
}
