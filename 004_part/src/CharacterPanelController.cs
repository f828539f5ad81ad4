/*
 * Switches the character screen between its main view and five sub-views (character upgrade, skill
 * change, skill upgrade, equipment change, equipment upgrade), and sets the title and back button
 * to match. Each sub-view method hides only the main panel, because MyBackBtn_OnBack has already
 * hidden every sub-panel. The back button, and the change-equipment panel after an operation, call
 * MyBackBtn_OnBack to restore the main view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelController : MonoBehaviour
{
    public Text myTitleText;
    public CommonBackBtn myBackBtn;
    [Header("角色")]
    public CharacterPanel myCharacterPanel;
    public CharacterUpgradePanel myCharacterUpgradePanel;

    [Header("技能")]
    public CharacterPanelChangeSkillPanel myChangeSkillPanel;
    public SkillPanel mySkillUpgradePanel;

    [Header("法宝")]
    public CharacterPanelChangeEquipPanel myChangeEquipPanel;
    public EquipPanel myEquipUpgradePanel;

    protected CSLeaker __leaker;

    private void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the button stops calling into this
        // controller once it is destroyed.
        myBackBtn.OnBack += MyBackBtn_OnBack;
        __leaker = CSLeaker.Create(this);
    }

    private void OnDestroy()
    {
        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }

    public void MyBackBtn_OnBack()
    {
        // Resets every panel in one place, so a single call closes whichever sub-view is open,
        // however it was entered.
        myTitleText.text = LanguageManager.Instance.GetText("CharacterPanel.Title");
        myBackBtn.HideBackObj();

        myCharacterPanel.gameObject.SetActive(true);
        myCharacterUpgradePanel.gameObject.SetActive(false);

        myChangeSkillPanel.gameObject.SetActive(false);
        mySkillUpgradePanel.gameObject.SetActive(false);

        myChangeEquipPanel.gameObject.SetActive(false);
        myEquipUpgradePanel.gameObject.SetActive(false);
    }


    public void CharacterUpgrade()
    {
        myTitleText.text = LanguageManager.Instance.GetText("CharacterUpgradePanel.Title");
        myBackBtn.ShowBackObj();

        myCharacterUpgradePanel.gameObject.SetActive(true);

        myCharacterPanel.gameObject.SetActive(false);
    }

    public void ChangeSkill(Common.ItemType skillKind, int index, int slot)
    {
        myTitleText.text = LanguageManager.Instance.GetText("CharacterPanel.ChangeSkill");
        myBackBtn.ShowBackObj();

        myChangeSkillPanel.gameObject.SetActive(true);

        myCharacterPanel.gameObject.SetActive(false);

        myChangeSkillPanel.Init(skillKind, index, slot);
    }

    public void UpgradeSkill(Common.ItemType skillKind, int index, int slot)
    {
        myTitleText.text = LanguageManager.Instance.GetText("SkillPanel.Title");
        myBackBtn.ShowBackObj();

        mySkillUpgradePanel.gameObject.SetActive(true);

        myCharacterPanel.gameObject.SetActive(false);

        mySkillUpgradePanel.Init(skillKind, index, slot);
    }

    public void ChangeEquip(Common.EquipPos pos, int index)
    {
        myTitleText.text = LanguageManager.Instance.GetText("CharacterPanel.ChangeEquip");
        myBackBtn.ShowBackObj();

        // The panel is activated before Init so that its Init, and the list and detail panels it
        // fills, run on an active object.
        myChangeEquipPanel.gameObject.SetActive(true);

        myCharacterPanel.gameObject.SetActive(false);

        myChangeEquipPanel.Init(pos, index);
    }

    public void UpgradeEquip(Common.EquipPos pos, int index)
    {
        myTitleText.text = LanguageManager.Instance.GetText("EquipPanel.Title");
        myBackBtn.ShowBackObj();

        // Activation must come before Init, because EquipPanel.Init starts a coroutine and Unity
        // does not start coroutines on an inactive GameObject.
        myEquipUpgradePanel.gameObject.SetActive(true);

        myCharacterPanel.gameObject.SetActive(false);

        myEquipUpgradePanel.Init(pos, index);
    }
}
