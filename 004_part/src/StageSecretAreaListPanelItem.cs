/*
 * One floor entry in the secret-area list. Init stores the floor and its list panel and shows the
 * floor level. Turning the entry's toggle on fills the list's detail panel with this floor, so
 * Init must run before the toggle can change.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 秘境挑战列表的一层，显示层数；选中时在列表的详情面板显示这一层
/// </summary>
[RequireComponent(typeof(Toggle))]
public class StageSecretAreaListPanelItem : MonoBehaviour
{
    public Text myText;

    private StagePartInfoSecretArea myInfo;
    private StageSecretAreaListPanel myPanel;

    private void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(bool isOn)
    {
        // Turning the toggle off does nothing; the next entry that turns on replaces the detail.
        if (isOn)
        {
            myPanel.myDetailPanel.Init(myInfo);
        }
    }

    public void Init(StagePartInfoSecretArea info, StageSecretAreaListPanel panel)
    {
        myInfo = info;
        myPanel = panel;
        myText.text = info.StageLevel.ToString();
    }
}
