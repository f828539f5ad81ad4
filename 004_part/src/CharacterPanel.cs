/*
 * Switches the character panel between its property, main-skill, active-skill and equipment views.
 * Awake subscribes to the tab group's toggle event and OnDestroy removes the subscription, so the
 * handler lives only as long as this component. On each toggle change, the handler reads the
 * toggled object's tab type, activates the matching sub-panel and deactivates the others listed in
 * that case.
 */
using UnityEngine;

public class CharacterPanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;
    [Header("属性")]
    public CharacterPanelPropPanel myPropPanel;
    [Header("技能")]
    public CharacterPanelSkillPanel myMainSkillPanel;
    public CharacterPanelSkillPanel myActiveSkillPanel;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;
    [Header("法宝")]
    public CharacterPanelEquipPanel myEquipPanel;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;

    void Awake()
    {
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    /// <summary>
    /// Receives the toggled object from the tab group. The object must carry a
    /// CommonTabPanelToggle, because its type picks the case. A type with no case leaves every
    /// panel as it was.
    /// </summary>
    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        switch (obj.GetComponent<CommonTabPanelToggle>().myToggleType)
        {
            // The property tab hides both detail panels as well as the other lists.
            case CommonTabPanelToggle.CommonTabPanelToggleType.Prop:
                myPropPanel.gameObject.SetActive(true);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(false);
                mySkillDetailPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            // The two skill cases do not touch the skill detail panel, so its active state carries
            // over when switching between the two skill tabs.
            case CommonTabPanelToggle.CommonTabPanelToggleType.MainSkill:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(true);
                myActiveSkillPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.ActiveSkill:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(true);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.Equip:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(false);
                mySkillDetailPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(true);
                break;
        }
    }
}
