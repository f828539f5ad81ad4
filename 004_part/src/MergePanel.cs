/*
 * Coordinates the merge screen: a detail panel for one item and a list panel that replaces the tab
 * bar and the center item while it is shown. ItemId stays -1 until ShowDetailPanel picks an item.
 * The list and back-button handlers are attached in OnEnable and removed in OnDisable, so repeated
 * enabling never stacks them.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MergePanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public Button myHideBtn;
    public ItemIconQuality myCenterItem;
    public MergePanelMergeListPanel myListPanel;
    public MergePanelDetailPanel myDetailPanel;

    public int ItemId { get; private set; }

    void Awake()
    {
        ItemId = -1;
        // onValueChanged fires on both toggle on and off, and either way it opens the list.
        myCenterItem.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            ShowListPanel();
        });
        myHideBtn.onClick.AddListener(HideListPanel);
    }
    private void OnEnable()
    {
        myTabPanel.myListBtn.onClick.AddListener(ShowListPanel);

        myBackBtn.OnBack += MyBackBtn_OnBack;
    }

    private void OnDisable()
    {
        myTabPanel.myListBtn.onClick.RemoveListener(ShowListPanel);

        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }

    private void MyBackBtn_OnBack()
    {
        // Back closes the most recent window rather than only this panel.
        WindowManager.Instance.CloseLast();
    }

    public void ShowDetailPanel(int itemId, int requireCount = 0)
    {
        ItemId = itemId;
        myCenterItem.Init(itemId);
        myDetailPanel.gameObject.SetActive(true);
        // The detail panel is activated before Init so its content is built while visible.
        myDetailPanel.Init(itemId, requireCount);
    }
    /// <summary>
    /// ShowListPanel and HideListPanel set the same three objects to opposite states.
    /// </summary>
    public void ShowListPanel()
    {
        myTabPanel.gameObject.SetActive(false);
        myCenterItem.gameObject.SetActive(false);
        myListPanel.gameObject.SetActive(true);
    }
    public void HideListPanel()
    {
        myTabPanel.gameObject.SetActive(true);
        myCenterItem.gameObject.SetActive(true);
        myListPanel.gameObject.SetActive(false);
    }
}
