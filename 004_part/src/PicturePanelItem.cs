/*
 * One chapter key point. It shows the stage icon, and shows the name only when the stage count is
 * above zero, with the icon's ConditionColor given the same flag. A click opens PictureInfoPanel
 * for an unlocked stage and otherwise broadcasts a system message.
 */
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PicturePanelItem : PlayerUIBase
{
    public Text myText;
    public Transform myIconSlot;
    private Button myBtn;
    private StagePartInfoPicture myPartInfo;
    
    private void Awake()
    {
        myBtn = GetComponent<Button>();
        myBtn?.onClick.AddListener(onBtnClick);
    }
    
    private void onBtnClick()
    {
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) == 0)
        {
            BroadcastManager.Instance.SystemMsg("未解锁");
            return;
        }
        
        WindowManager.Instance.Popup(WindowName.PICTURE_INFO_PANEL).GetComponent<PictureInfoPanel>().Init(myPartInfo);
    }

    public void Init(StagePartInfoPicture info)
    {
        myPartInfo = info;
        UIUtils.DestroyChildren(myIconSlot);
        // A stage counts as unlocked once the player's stage count for Info.Id is above zero.
        bool unlock = MeManager.MainPlayer.GetStageCount(myPartInfo.Info.Id) > 0;
        myText.text = Formula.GetStageName(info.Id);
        myText.gameObject.SetActive(unlock);
        if (!string.IsNullOrEmpty(myPartInfo.Info.Icon))
        {
            var go = UIUtils.Instantiate(ResourceManager.Instance.LoadPrefab(myPartInfo.Info.Icon), myIconSlot, false);
            // The icon's first child Image becomes the button's target graphic, so the button's
            // transitions act on the icon.
            myBtn.targetGraphic = go.GetComponentInChildren<Image>();
            go.GetComponent<ConditionColor>().SetValue(unlock);
        }
    }
}
