/*
 * Button that starts the stage whose id is one above the current stage. It is disabled at Start
 * when StageInfoParser has no entry for that id.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进入下一个关卡的按钮
/// </summary>
[RequireComponent(typeof(Button))]
public class GameBattleNextStageBtn : MonoBehaviour
{
    protected CSLeaker __leaker;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(onBtnClick);
        __leaker = CSLeaker.Create(this);
    }
    
    void Start()
    {
        int nextStageId = MeManager.MainGame.StageId + 1;
        var nextStageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(nextStageId);
        if (nextStageInfo == null)
        {
            GetComponent<Button>().interactable = false;
        }
    }

    void onBtnClick()
    {
        int nextStageId = MeManager.MainGame.StageId + 1;
        // The next id is computed again at click time from the current StageId.
        OperPlayerStartStage.DoOperation(nextStageId, null);
    }
}
