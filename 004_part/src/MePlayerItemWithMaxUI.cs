/*
 * Extends the item counter to show the amount against a maximum, both as "count/max" text and as a
 * slider, with a second slider for previewing a proposed amount.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MePlayerItemWithMaxUI : MePlayerItemUI
{
    public PropType myMaxValueType;
    public Slider mySlider;
    public Slider myPreviewSlider;
    int myMaxValue;

    /// <summary>
    /// The maximum is computed before base.OnEnable, because that call shows the first count
    /// through UpdateCount, which reads it. For auto-increasing items it is the item's configured
    /// cap; otherwise it is the player's prop of myMaxValueType, truncated to int. It stays fixed
    /// until the next enable.
    /// </summary>
    protected override void OnEnable()
    {
        if(myInfo.AutoIncrease)
        {
            myMaxValue = myInfo.AutoIncreaseMaxCount;
        }
        else
        {
            var props = MeManager.MainPlayer.CalcProps();
            myMaxValue = (int)BattleFormula.GetProp(props, myMaxValueType);
        }
        if(mySlider != null)
        {
            mySlider.minValue = 0;
            mySlider.maxValue = myMaxValue;
        }
        if (myPreviewSlider != null)
        {
            myPreviewSlider.minValue = 0;
            myPreviewSlider.maxValue = myMaxValue;
        }
        base.OnEnable();
    }


    protected override void UpdateCount(int count)
    {
        if (myCountText != null)
        {
            // With count 30 and a maximum of 100 the text reads "30/100".
            myCountText.text = string.Format("{0}/{1}", count, myMaxValue);
        }
        if (mySlider != null)
        {
            mySlider.value = count;
        }
    }

    /// <summary>
    /// Touches only the text and the preview slider. The main slider keeps the real amount, and the
    /// next UpdateCount overwrites the text.
    /// </summary>
    public void SetPreview(int count)
    {
        if (myCountText != null)
            myCountText.text = string.Format("{0}/{1}", count, myMaxValue);
        if (myPreviewSlider != null)
            myPreviewSlider.value = count;
    }
}
