/*
 * A selectable slot button on the equipment overview. Init shows the item worn at a slot index (0
 * for empty) and an equipable type for the slot, and turning the toggle on raises OnSelected with
 * this button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIToggle))]
public class CharacterPanelEquipItem : PlayerUIBase
{

    public ItemIconQuality myItemIcon;
    UIToggle myToggle;

    public event Action<CharacterPanelEquipItem> OnSelected;

    public Common.EquipPos EquipPos
    {
        get;
        private set;
    }

    public int Index
    {
        get;
        private set;
    }

    private void Awake()
    {
        myToggle = GetComponent<UIToggle>();
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleValueChanged);
    }

    private void OnToggleValueChanged(bool value)
    {
        // onValueChanged also fires when the toggle turns off, but only the switch to on counts as
        // a selection.
        if (value == false)
        {
            return;
        }
        OnSelected?.Invoke(this);
    }


    public void Init(Common.EquipPos equipPos, int index)
    {
        EquipPos = equipPos;
        Index = index;

        var itemData = MeManager.MainPlayer.GetItem(index);
        // Id 0 is passed when no item is found at the index.
        myItemIcon.Init(itemData == null ? 0 : itemData.Id);

        var types = Config.ConfigManager.Instance.GetParser<Common.EquipTypeInfoParser>().GetCanEquipEquipTypes(equipPos);
        foreach (var type in types)
        {
            var mask = Config.ConfigManager.Instance.GetParser<Common.EquipTypeInfoParser>().CanEquip(MeManager.MainPlayer.Profession, type, equipPos);
            // The type marker is one the player's profession may equip. When several types pass,
            // the last passing type is kept.
            if (mask == 0)
            {
                myItemIcon.GetComponent<ItemTypeObj>().Init(type);
            }
        }
    }
}
