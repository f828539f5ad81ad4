/*
 * On first init, shows the picture-unlock notice for a stored stage, then clears it.
 */
using Common;
using UnityEngine;

public class UnlockPictureHandler : PlayerUIBase
{
    protected override void Init()
    {
        base.Init();
        int value = ConsoleDataManager.Instance.Get<int>(ConsoleDataManager.ConsoleDataKey.PictureStage);
        if (value != 0)
        {
            WindowManager.Instance.Popup(WindowName.UNLOCK_PICTURE_NOTIFY_UI, value);
            // Resetting the value to 0 keeps the same stage from being shown again on a later
            // init.
            ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.PictureStage, 0);
        }
    }
}
