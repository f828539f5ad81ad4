/*
 * Shows the player's experience as a slider spanning the current level's range and animates gains.
 * On player update it compares the last experience value stored in ConsoleDataManager with the
 * current amount. Equal values, or storage that is not yet initialised, just set the slider;
 * otherwise the difference is played. Later changes to the experience item also play, and each
 * play stores the new value so a rebuilt slider does not replay it.
 */
using Config;
using Common;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerExpSlider : PlayerUIBase
{
    public Slider mySlider;
    public UGUITweener myUpdateEffect;
    public GameObject myUpdateObj;
    public Text myExpChangeText;

    public float myExpSliderPlayTime = 1;

    private int myLevel;

    private void Awake()
    {
        // The gain text and effect stay hidden until PlayExp runs.
        myUpdateObj.SetActive(false);
        myUpdateEffect.enabled = false;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;

        int lastExp = ConsoleDataManager.Instance.Get<int>(ConsoleDataManager.ConsoleDataKey.PLAYER_EXP);
        int curExp = MeManager.MainPlayer.GetItemAmount(Const.PlayerExpItemId);
        if(ConsoleDataManager.Instance.Inited == false || lastExp == curExp)
        {
            SetExp(curExp);
        }
        else
        {
            PlayExp(lastExp, curExp);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, Common.AwardSourceData sourceData)
    {
        if(id != Const.PlayerExpItemId) return;

        PlayExp(preCount, count);
    }

    void PlayExp(int preExp, int postExp)
    {
        // Stored before animating, so the next HandlePlayerUpdate finds equal values and does not
        // replay the gain.
        ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.PLAYER_EXP, postExp);

        myUpdateObj.SetActive(true);
        myExpChangeText.text = string.Format("经验+{0}", postExp - preExp);
        int current = preExp;
        // Tweens an int from preExp to postExp linearly over myExpSliderPlayTime, calling SetExp
        // at each step, so the slider bounds move when a level boundary is crossed. Going from 80
        // to 130 with level 2 starting at 100, the slider fills the level 1 range and then
        // restarts inside the level 2 range.
        DOTween.To(() => current, x => current = x, postExp, myExpSliderPlayTime)
            .SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                SetExp(current);
            }).OnComplete(() => {
                myUpdateObj.SetActive(false);
                myUpdateEffect.PlayReverse();
            });
        myUpdateEffect.PlayForward();
    }

    /// <summary>
    /// Works out the level from exp, capped at the LevelLimit of the player's current Jingjie, and
    /// returns whether that cap is reached. The slider range is recomputed only when the level
    /// changes: min is the experience for that level and max is the experience for the next level.
    /// </summary>
    bool SetExp(int exp)
    {
        var parser = ConfigManager.Instance.GetParser<LevelExpParser>();
        int level = parser.CalcLevelByExp(LevelExpParser.PLAYER_LEVEL_UP_ID, exp);
        var jingjieInfo = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie);
        int maxLevel = jingjieInfo.LevelLimit;
        level = Mathf.Min(level, maxLevel);
        if (myLevel != level)
        {
            myLevel = level;
            mySlider.minValue = parser.GetExp(LevelExpParser.PLAYER_LEVEL_UP_ID, myLevel);
            mySlider.maxValue = parser.GetExp(LevelExpParser.PLAYER_LEVEL_UP_ID, myLevel + 1);
        }
        // At the cap the range stays at the cap level's, and Slider clamps any larger exp to a
        // full bar.
        mySlider.value = exp;

        return level == maxLevel;
    }
}
