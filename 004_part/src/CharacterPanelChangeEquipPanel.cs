/*
 * Lets the player pick an item for one equipment slot. Init fills the item list, detail panel and
 * centre icon for a slot and its worn item index, and later list selections refresh the centre
 * icon and detail panel. Index is the worn item index, 0 when the slot is empty, and it is
 * compared with the selected item to choose between the take-off and confirm buttons. Either
 * button runs a wear or take-off operation for EquipPos and, in that operation's completion
 * callback, returns the controller to the main character view.
 */
using System;
using Config;
using Common;
using UnityEngine;
using UnityEngine.UI;
public class CharacterPanelChangeEquipPanel : PlayerUIBase
{
    public CharacterPanelController myController;
    public ItemIconQuality myCenterItem;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;
    public CharacterPanelEquipListPanel myEquipListPanel;

    public int Index
    {
        get;
        private set;
    }

    public EquipPos EquipPos
    {
        get;
        private set;
    }

    private void Awake()
    {
        myEquipListPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;

        myEquipDetailPanel.myConfirmBtn.onClick.AddListener(onConfirmBtnClick);
        myEquipDetailPanel.myTakeOffBtn.onClick.AddListener(onTakeOffBtnClick);
    }



    protected override void OnDestroy()
    {
        base.OnDestroy();
        myEquipListPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        var itemData = obj.GetComponent<CharacterPanelEquipListPanelItem>().ItemData;
        myCenterItem.Init(itemData.Id);
        myEquipDetailPanel.Init(itemData.ItemIndex);
        // Take-off is offered only when the selected item is the one already worn in this slot,
        // and confirm is offered for any other item.
        myEquipDetailPanel.myTakeOffBtn.gameObject.SetActive(itemData.ItemIndex == Index);
        myEquipDetailPanel.myConfirmBtn.gameObject.SetActive(itemData.ItemIndex != Index);
        // The condition object receives whether the slot is currently empty.
        myEquipDetailPanel.myConfirmBtn.GetComponent<ConditionObj>().SetValue(Index == 0);
    }


    public void Init(EquipPos pos, int index)
    {
        Index = index;
        EquipPos = pos;

        myEquipListPanel.Init(pos, index);

        // With index 0 the detail panel hides itself until a list item is selected.
        myEquipDetailPanel.Init(index);

        var itemData = MeManager.MainPlayer.GetItem(index);
        var id = itemData == null ? 0 : itemData.Id;
        myCenterItem.Init(id);

        var types = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().GetCanEquipEquipTypes(pos);
        foreach (var type in types)
        {
            var mask = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().CanEquip(MeManager.MainPlayer.Profession, type, pos);
            // A mask of 0 means the profession may equip this type, the same test the list panel
            // uses to filter items. If several types pass, the icon keeps the last one.
            if (mask == 0)
            {
                myCenterItem.GetComponent<ItemTypeObj>().Init(type);
            }
        }
    }



    private void onConfirmBtnClick()
    {
        var currItem = myEquipListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipListPanelItem>();
        OperPlayerWearEquip.DoOperation(EquipPos, currItem.ItemData.ItemIndex, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void onTakeOffBtnClick()
    {
        var currItem = myEquipListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipListPanelItem>();
        OperPlayerTakeOffEquip.DoOperation(EquipPos, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }


}
