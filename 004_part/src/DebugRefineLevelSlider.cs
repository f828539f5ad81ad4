/*
 * Slider for one refine level. Init sets the range from 0 to the max and the current value, and
 * remembers which refine index it edits. Each change is rounded to an int and raised through
 * OnRefineLevelUpdated with that index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


// 设置装备 -- 精炼等级滑块
public class DebugRefineLevelSlider : MonoBehaviour
{
    public Slider mySlider;
    public event Action<int, int> OnRefineLevelUpdated;

    public int myRefineIndex { get; set; }
    public int myRefineLevel { get; set; }


    public void Init(int refineIndex, int refineLevel, int maxLevel)
    {
        // Earlier listeners are cleared before the value is set, so the programmatic assignment
        // does not call the handler.
        mySlider.onValueChanged.RemoveAllListeners();

        myRefineIndex = refineIndex;
        myRefineLevel = refineLevel;
        mySlider.minValue = 0;
        mySlider.maxValue = maxLevel;
        mySlider.value = refineLevel;
        mySlider.onValueChanged.AddListener(HandleOnValueChanged);
    }

    void HandleOnValueChanged(float value)
    {
        // Slider values are floats, so rounding gives a whole level; for example, 2.6 becomes 3.
        myRefineLevel = Mathf.RoundToInt(value);
        if (OnRefineLevelUpdated != null)
        {
            OnRefineLevelUpdated(myRefineIndex, myRefineLevel);
        }
    }

}
