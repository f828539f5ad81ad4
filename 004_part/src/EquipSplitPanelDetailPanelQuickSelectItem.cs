/*
 * A three-state rank button. Clicking moves None or Part to All and All to None, then redraws and
 * raises OnSelectedTypeChanged. Init sets the state from outside without raising the event, so the
 * detail panel can sync the buttons to the selection without triggering another selection change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelDetailPanelQuickSelectItem : MonoBehaviour
{
    public enum SelectedType
    {
        None,
        Part,
        All
    }

    [NonSerialized]
    public SelectedType myCurrentType = SelectedType.None;

    /// <summary>
    /// Parallel to myStatusObjs. The object at each position is active only when the type at that
    /// position matches the current state.
    /// </summary>
    public List<SelectedType> mySelectedTypes;

    public List<GameObject> myStatusObjs;

    public Button myBtn;

    public List<ConditionColor> myConditionColors;

    protected CSLeaker __leaker;

    public event Action<SelectedType> OnSelectedTypeChanged;

    void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    void onBtnClick()
    {
        switch (myCurrentType)
        {
            case SelectedType.None:
            case SelectedType.Part:
                myCurrentType = SelectedType.All;
                break;
            case SelectedType.All:
                myCurrentType = SelectedType.None;
                break;
        }
        Refresh();

        OnSelectedTypeChanged?.Invoke(myCurrentType);
    }

    public void Init(SelectedType type)
    {
        myCurrentType = type;
        Refresh();
    }

    void Refresh()
    {
        for (int i = 0; i < mySelectedTypes.Count; ++i)
        {
            myStatusObjs[i].SetActive(mySelectedTypes[i] == myCurrentType);
        }
        foreach (var item in myConditionColors)
        {
            // The colors take the "on" value for both Part and All.
            item.SetValue(myCurrentType != SelectedType.None);
        }
    }
}
