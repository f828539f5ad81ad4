/*
 * Detail view of one secret-area floor. Init shows the floor's name, its recommended level and a
 * cleared mark, which is on when the player's count for that stage is above zero. It also keeps
 * the floor info that the start button sends to start the stage, so Init must run before the
 * button is clicked.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 秘境挑战列表的详情面板：选中一层的名称、推荐等级、通关状态，挑战按钮开始这一层的关卡
/// </summary>
public class StageSecretAreaListPanelDetailPanel : MonoBehaviour
{
    public Text myNameText;
    public Text myRecommendText;
    public GameObject myFinishObj;
    public Button myStartBtn;

    private StagePartInfoSecretArea myInfo;

    private void Awake()
    {
        myStartBtn.onClick.AddListener(onStartBtnClick);
    }

    private void onStartBtnClick()
    {
        // Only failures are handled here: any code other than success pops an error dialog, and
        // success leaves the panel as it is.
        OperPlayerStartStage.DoOperation(myInfo.Id, (int ec) =>
        {
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(ec);
            }
        });
    }

    public void Init(StagePartInfoSecretArea info)
    {
        myInfo = info;
        myNameText.text = Formula.GetStageName(info.Id);
        myRecommendText.text = info.RecommendLevel.ToString();
        myFinishObj.SetActive(MeManager.MainPlayer.GetStageCount(info.Id) > 0);
    }
}
