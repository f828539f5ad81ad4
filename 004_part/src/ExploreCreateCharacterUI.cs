/*
 * Lets the player pick a world entry point on the map and ask for a new explore character there.
 * Init preselects the active entry with the highest Index and then follows WorldControlManager
 * entry clicks, each of which moves the attached selection marker onto the chosen entry. The
 * create button requires a selected entry and enough food before it sends the container ID and the
 * entry's index.
 */
using Config;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ExploreCreateCharacterUI : MapUIBase
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened instance.
    /// </summary>
    public static ExploreCreateCharacterUI Instance;

    public Button myCreateCharacterBtn;

    public AttachToObjUI myEntrySelectUI;

    MyWorldEntry myCurEntry;

    void Awake()
    {
        Instance = this;

        myCreateCharacterBtn.onClick.AddListener(HandleCreateCharacterClicked);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        Instance = null;
    }

    protected override void Init()
    {
        base.Init();

        // Starting at -1 lets any active entry with Index 0 or above win. Entities without a
        // MyWorldEntry, or with an inactive component, are skipped.
        int maxIndex = -1;
        MyWorldEntry maxEntry = null;
        foreach (var kv in MapRoot.Instance.myContainer.myEntityDict)
        {
            var entry = kv.Value.GetComponent<MyWorldEntry>();
            if (entry == null)
            {
                continue;
            }
            if (!entry.Component.Active)
            {
                continue;
            }
            if (entry.Component.Index > maxIndex)
            {
                maxIndex = entry.Component.Index;
                maxEntry = entry;
            }
        }

        if (maxEntry != null)
        {
            Instance_OnEntryClicked(maxEntry);
        }

        WorldControlManager.Instance.OnEntryClicked += Instance_OnEntryClicked;
    }

    void OnDisable()
    {
        if (WorldControlManager.Instance != null)
        {
            WorldControlManager.Instance.OnEntryClicked -= Instance_OnEntryClicked;
        }
    }

    void Instance_OnEntryClicked(MyWorldEntry entry)
    {
        myCurEntry = entry;
        myEntrySelectUI.myAttachObject = myCurEntry.gameObject;
    }

    void HandleCreateCharacterClicked()
    {
        if (myCurEntry == null)
        {
            BroadcastManager.Instance.SystemMsg("请选择降临地点");
            return;
        }

        if (MeManager.MainPlayer.GetItemAmount(Const.FoodId) < Const.ExploreFoodCost)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ErrCode.PLAYER_FOOD_NOT_ENOUGH));
            return;
        }

        OperPlayerExploreCreateCharacter.DoOperation(MapRoot.Instance.myContainer.Id, myCurEntry.Component.Index);
    }
}
