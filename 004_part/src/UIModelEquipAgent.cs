/*
 * Renders the map character's equipment on a UI model. It shares the character's equip component
 * and entity, redraws the parts on every equip update, and moves every child onto the UI layer.
 */
using UnityEngine;

internal class UIModelEquipAgent : MyEquipAgent
{
    protected override void Awake()
    {
        base.Awake();
        // Awake reads MapRoot's character, so that character must exist when this object awakes.
        this.Component = MapRoot.Instance.myMeCharacter.GetComponent<MyEquipAgent>().Component;
        this._myEntity = MapRoot.Instance.myMeCharacter.myEntity;
    }

    private void Start()
    {
        Component_OnEquipUpdated();
        // The current gear is drawn before subscribing, so later updates only repeat the redraw.
        Component.OnEquipUpdated += Component_OnEquipUpdated;
    }

    protected override void OnDestroy()
    {
        Component.OnEquipUpdated -= Component_OnEquipUpdated;
        base.OnDestroy();
    }

    private void Component_OnEquipUpdated()
    {
        UpdateViewParts();
        // The layer is set after UpdateViewParts, so newly created parts also end up on the UI
        // layer.
        foreach (var item in GetComponentsInChildren<Transform>())
        {
            item.gameObject.layer = LayerMask.NameToLayer(Common.Const.UI_MASK);
        }
    }
}
