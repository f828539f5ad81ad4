/*
 * Shows the rewards of a finished game: an experience bar that fills and levels up, then diamond,
 * money and Ganwu amounts, then one icon per other item. OnEnable copies the level and experience
 * that GameEndUI captured, draws the bar from them and registers HandleAward with AwardManager.
 * HandleAward accepts only game-end awards for the current game and passes them to PlayReward.
 * PlayReward chains everything into one DOTween Sequence with the experience tween first.
 * OnDisable unregisters the handler and kills the sequence, so nothing keeps animating on a hidden
 * panel.
 */
using Common;
using Config;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static AwardManager;

public class GameAwardPanel : GameUIBase
{
    public GameEndUI myEndUI;
    public Transform myAwardSlot;
    public GameObject myMoneyObj;
    [Rename("等级")]
    public MultiLanguageText myLevelText;
    [Rename("经验条")]
    public Slider myExpSlider;
    [Rename("升级戳")]
    public GameObject myLevelUpGo;
    [Rename("经验条播放时间")]
    public float myExpSliderPlayTime = 1.0f;
    public Text myMoneyText;
    public GameObject myDiamonObj;
    public Text myDiamonText;
    public GameObject myGanwuObj;
    public Text myGanwuText;
    public Text myExpText;

    /// <summary>
    /// Level and experience shown on the bar; PlayExp raises myLevel as the bar wraps.
    /// </summary>
    private int myLevel;
    private int myExp;
    private Sequence Sequence;

    /// <summary>
    /// Counts from 0 to exp over myExpSliderPlayTime and redraws the bar on each update. For
    /// example, with myExp 150, a level start of 100, 200 to level up and current 50, the fill is
    /// (150 - 100 + 50) / 200 = 0.5. When the fill reaches 1 below the level cap, it shows the
    /// level-up stamp, empties the bar and raises the level. At the cap it ends the tween early.
    /// The level-up dialog is tried on completion.
    /// </summary>
    private Tween PlayExp(int exp)
    {
        ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.AddExp, exp);

        int current = 0;
        // Declared before assignment so the update callback can refer to the tween and complete
        // it.
        Tween tween = null;
        tween = DOTween.To(() => current, (x) => current = x, exp, myExpSliderPlayTime).SetEase(Ease.Linear).OnUpdate(() =>
          {
              var parser = ConfigManager.Instance.GetParser<LevelExpParser>();
              var levelUpExp = parser.GetLevelUpExp(1, myLevel);
              int startExp = parser.GetExp(1, myLevel);

              myExpSlider.value = Mathf.Clamp((myExp - startExp + current) * 1.0f / levelUpExp, 0, 1);
              if (myExpSlider.value == 1)
              {
                  int levelLimit = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie).LevelLimit;
                  if (myLevel < levelLimit)
                  {
                      myLevelUpGo.SetActive(true);
                      myExpSlider.value = 0;
                      myLevel++;
                      myLevelText.Format(myLevel, levelLimit);
                  }
                  else
                  {
                      tween.Complete();
                  }
              }
          }).OnComplete(() =>
          {
              LevelUpConfirmDialog.TryPopup();
          });
        return tween;
    }

    /// <summary>
    /// Appends each step to the stored Sequence so OnDisable can kill it. Find returns only the
    /// first entry for each special id.
    /// </summary>
    private void PlayReward(PlayerAwardMsg msg)
    {
        Sequence = DOTween.Sequence();

        var award = msg.DataList.Find(data => data.Id == Const.PlayerExpItemId);
        if (award != null)
        {
            int exp = award.Amount;
            myExpText.gameObject.SetActive(true);
            myExpText.text = string.Format("+{0}", exp);
            Sequence.Append(PlayExp(award.Amount));
        }

        award = msg.DataList.Find(data => data.Id == Const.DiamonId);
        if (award != null)
        {
            int count = award.Amount;
            Sequence.AppendCallback(() =>
            {
                myDiamonObj.SetActive(true);
                myDiamonText.text = string.Format("+{0}", count);
            }).AppendInterval(0.1f);
        }

        award = msg.DataList.Find(data => data.Id == Const.MoneyId);
        if (award != null)
        {
            int count = award.Amount;
            Sequence.AppendCallback(() =>
            {
                myMoneyObj.SetActive(true);
                myMoneyText.text = string.Format("+{0}", count);
            }).AppendInterval(0.1f);
        }

        award = msg.DataList.Find(data => data.Id == Const.GanwuId);
        if (award != null)
        {
            int count = award.Amount;
            Sequence.AppendCallback(() =>
            {
                myGanwuObj.SetActive(true);
                myGanwuText.text = string.Format("+{0}", count);
            }).AppendInterval(0.1f);
        }

        // Every remaining entry gets its own icon in myAwardSlot, 0.1 s apart, after the special
        // amounts.
        foreach (var awardData in msg.DataList)
        {
            if (awardData.Id == Const.PlayerExpItemId || awardData.Id == Const.GanwuId || awardData.Id == Const.MoneyId || awardData.Id == Const.DiamonId)
            {
                continue;
            }
            Sequence.AppendCallback(() =>
            {
                ItemIconManager.Instance.InstantiateAward(myAwardSlot, awardData);
            }).AppendInterval(0.1f);
        }

        Sequence.Play();
    }

    private void OnEnable()
    {
        // Taken from GameEndUI, which read them in its Start.
        myLevel = myEndUI.myLevel;
        myExp = myEndUI.myExp;

        var levelLimit = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie).LevelLimit;
        myLevelText.Format(myLevel, levelLimit);
        var levelExp = ConfigManager.Instance.GetParser<LevelExpParser>();
        myExpSlider.value = myExp * 1.0f / levelExp.GetLevelUpExp(1, myLevel);
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    private bool HandleAward(PlayerAwardMsg msg)
    {
        // Returns false for awards that do not come from this game's end.
        if (msg.SourceData.SourceOperate != SourceOperate.GameEnd)
        {
            return false;
        }

        AsGameEnd data = msg.SourceData as AsGameEnd;

        if (data == null || data.GameId != MeManager.MainGame.Container.Id)
        {
            return false;
        }
        PlayReward(msg);
        return true;
    }

    private void OnDisable()
    {
        if (AwardManager.Instance != null)
        {
            AwardManager.Instance.RemoveHandler(HandleAward);
        }
        if (Sequence != null)
        {
            // Kills the sequence so its callbacks cannot touch the panel after it is disabled.
            Sequence.Kill();
        }
    }
}
