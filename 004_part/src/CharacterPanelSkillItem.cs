/*
 * Shows one equipped-skill slot as a toggle. Init records the kind, item index and slot and draws
 * the icon. When the toggle turns on, it raises OnSelected with those three values for the owning
 * panel.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIToggle))]
public class CharacterPanelSkillItem : PlayerUIBase
{
    public ItemIconQuality myItemIcon;
    private UIToggle myToggle;

    public int Index
    {
        get;
        private set;
    }
    public ItemType SkillKind
    {
        get;
        private set;
    }
    public int Slot
    {
        get;
        private set;
    }

    private void Awake() {
        myToggle = GetComponent<UIToggle>();
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleValueChanged);
    }

    private void OnToggleValueChanged(bool value)
    {
        // Only switching on raises OnSelected; switching off is ignored.
        if(value == false) return;
        OnSelected?.Invoke(SkillKind, Index, Slot);
    }

    public void Init(ItemType skillKind, int index, int slot)
    {
        Index = index;
        SkillKind = skillKind;
        Slot = slot;
        ItemData item = MeManager.MainPlayer.GetItem(index);
        if(item == null)
        {
            // No item at this index means an empty slot, which is drawn as icon id 0.
            myItemIcon.Init(0);
        }
        else{
            ItemParamSkill skillParam = item.GetParam<ItemParamSkill>();
            // The icon gets a callback that maps the skill's rank to a quality, rather than a
            // fixed quality value.
            myItemIcon.Init(item.Id, () => Formula.Rank2Quality(skillParam.Rank));
        }
        myItemIcon.GetComponent<ItemTypeObj>().Init(skillKind);
    }

    public event System.Action<ItemType, int, int> OnSelected;
}
