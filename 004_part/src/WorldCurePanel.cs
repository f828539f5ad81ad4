/*
 * HP and cure panel for the player's character on the world map. On enable it reads the HP
 * fraction and the max HP from computed battle props. It shows HP as a slider and "current/max"
 * text, activates the portrait for the player's icon, and colors the cost by whether action power
 * covers the cure. A successful cure click refreshes the cost color and animates the slider from
 * its value to full over myCureDuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class WorldCurePanel : MonoBehaviour
{
    public Slider myHpSlider;

    public Text myHpText;

    public Button myCureBtn;

    public Text myCostText;

    public Color myCostLackColor;

    public List<string> myIcons;

    public List<GameObject> myCharacterImages;


    private Color myCostNormalColor;

    private int myMaxHp;

    public float myCureDuration = 0.5f;

    private void Awake()
    {
        myHpSlider.minValue = 0;
        // The slider holds a fraction from 0 to 1, which UpdateHp scales by myMaxHp for the text.
        myHpSlider.maxValue = 1;

        myCostText.text = Const.CureActionPower.ToString();

        myCureBtn.onClick.AddListener(HandleCureClick);

        // Captured once so UpdateCost can restore the normal color after showing the lack color.
        myCostNormalColor = myCostText.color;
    }

    private void OnEnable()
    {
        var hpPercent = MapRoot.Instance.myMeCharacter.Component.HpPercent;

        var props = MeManager.MainPlayer.CalcBattleProps();
        myMaxHp = (int)BattleFormula.GetProp(props, PropType.MaxHp);

        UpdateHp(hpPercent);

        // 更新头像
        var ic = myIcons.IndexOf(MeManager.MainPlayer.Icon);
        // An icon not found in myIcons falls back to the first portrait.
        if (ic < 0) { ic = 0; }
        for (int i = 0; i < myCharacterImages.Count; i++)
        {
            myCharacterImages[i].SetActive(i == ic);
        }

        //更新消耗
        UpdateCost();
    }

    private void UpdateCost()
    {
        if (MapRoot.Instance.myMeCharacter.Component.ActionPower < Common.Const.CureActionPower)
        {
            myCostText.color = myCostLackColor;
        }
        else
        {
            myCostText.color = myCostNormalColor;
        }
    }

    private void UpdateHp(float hpPercent)
    {
        myHpSlider.value = hpPercent;
        // Truncates, so 0.505 of 200 shows 101.
        var curHp = (int)(myHpSlider.value * myMaxHp);
        myHpText.text = string.Format("{0}/{1}", curHp, myMaxHp);
    }

    private void HandleCureClick()
    {
        OperPlayerWorldCure.DoOperation(MapRoot.Instance.myContainer.Id, (ec) =>
        {
            // A nonzero code shows the error message and leaves the panel unchanged.
            if (ec != 0)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                return;
            }

            UpdateCost();
            StartCoroutine(DoPlay());

        });
    }

    private IEnumerator DoPlay()
    {
        var start = myHpSlider.value;
        var time = 0f;

        // Runs at least one frame. Lerp clamps its factor to 1, so the last step lands on full
        // even when time passes the duration; with start 0.4 and duration 0.5, time 0.25 shows
        // 0.7.
        do
        {
            time += Time.deltaTime;
            UpdateHp(Mathf.Lerp(start, 1f, time / myCureDuration));
            yield return null;
        } while (time < myCureDuration);
    }

}
