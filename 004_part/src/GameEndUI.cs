/*
 * Shows the win or lose effect only after both the game-end event and the game result have
 * arrived, in either order. Start handles whichever already happened and subscribes for the rest.
 * Both paths lead to TryShowGameResult.
 */
using Common;
using Config;
using System.Collections;
using UnityEngine;

public class GameEndUI : MonoBehaviour
{
    public GameObject myWinEffect;
    public GameObject myLoseEffect;

    /// <summary>
    /// Read in Start, before the end-of-game rewards are shown; GameAwardPanel animates the bar
    /// from these values.
    /// </summary>
    public int myLevel;
    public int myExp;
    
    private void Start()
    {
        myLevel = MeManager.MainPlayer.Level;
        myExp = MeManager.MainPlayer.GetItemAmount(Const.PlayerExpItemId);
        
        if (GamePlayManager.Instance.IsGameEnd)
        {
            Instance_OnGameEnd();
        }
        else
        {
            GamePlayManager.Instance.OnGameEnd += Instance_OnGameEnd;
        }
        if (MeManager.Instance.GameResult != null)
        {
            HandleGameResultUpdate();
        }
        else
        {
            MeManager.Instance.OnGameResultUpdate.AddListener(HandleGameResultUpdate);
        }
    }

    private void Instance_OnGameEnd()
    {
        TryShowGameResult();
    }

    private void HandleGameResultUpdate()
    {
        TryShowGameResult();
    }

    public void TryShowGameResult()
    {
        // Both conditions are needed, so whichever event arrives second triggers the display.
        if (MeManager.Instance.GameResult == null || !GamePlayManager.Instance.IsGameEnd)
        {
            return;
        }
        StartCoroutine(DelayShowGameResult());
    }

    IEnumerator DelayShowGameResult()
    {
        // After 0.8 s, stages with ShowEndUI false leave the game instead of showing either
        // effect.
        yield return new WaitForSeconds(0.8f);

        int stageId = GameRoot.Instance.myGame.Component.StageId;
        StageInfo staInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(stageId);
        if (!staInfo.ShowEndUI)
        {
            GameRoot.Instance.LeaveGame();
            yield break;
        }

        bool win = MeManager.Instance.GameResult.Win;
        myWinEffect.SetActive(win);
        myLoseEffect.SetActive(!win);
    }

    /// <summary>
    /// Unsubscribes from both sources, checking each singleton for null first.
    /// </summary>
    private void OnDestroy()
    {
        if (GamePlayManager.Instance != null)
        {
            GamePlayManager.Instance.OnGameEnd -= Instance_OnGameEnd;
        }
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnGameResultUpdate.RemoveListener(HandleGameResultUpdate);
        }
    }
}
