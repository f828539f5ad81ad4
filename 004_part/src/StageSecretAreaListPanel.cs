/*
 * Lists the secret-area stages of one element type in a scroll view. Init turns on the objects and
 * the toggle of that type, shows the money UI and calls Refresh. Changes in the toggle group parse
 * the toggle's StringParam into an ElementType and call Refresh as well. Refresh rebuilds every
 * list item, turns on the toggle of the default layer, centres the view on it and resyncs the
 * objects of each type. GetDefaultLayer supplies the StageLevel that is selected first.
 */
using System.Collections.Generic;
using System.Timers;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class StageSecretAreaListPanel : PlayerUIBase
{
    [System.Serializable]
    public class StageSecretAreaListPanelItemUICfg
    {
        public ElementType ElementType;
        public UIToggle myToggle;
        public List<GameObject> myGos;
    }

    public StageSecretAreaListPanelDetailPanel myDetailPanel;
    public GameObject myMoneyUI;
    public Text myTitleText;
    
    public UIToggleGroup myGroup;
    public ScrollRect myScrollRect;
    public GameObject myItemPrefab;
    
    public List<StageSecretAreaListPanelItemUICfg> myCfg;
    
    private Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();

    private void Awake()
    {
        myGroup.onToggleChanged += MyGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myGroup.onToggleChanged -= MyGroup_onToggleChanged;
    }

    private void MyGroup_onToggleChanged(GameObject obj)
    {
        // Enum.Parse throws if the string does not name an ElementType.
        ElementType type = (ElementType)System.Enum.Parse(typeof(ElementType), obj.GetComponent<StringParam>().Param);
        Refresh(type);
    }

    private void Refresh(ElementType elementType)
    {
        int defaultLayer = GetDefaultLayer(elementType);
        myTitleText.text = LanguageManager.Instance.GetText($"StageSecretAreaListPanel.title_{elementType}");
        List<Common.StagePartInfoSecretArea> infos = ConfigManager.Instance.GetParser<StagePartInfoSecretAreaParser>().GetInfosByElementType(elementType);

        UIUtils.DestroyActivedChildren(myScrollRect.content);
        int i = 0;
        // Cleared together with the content, so item keys start again at 1 on each rebuild.
        myItemDict.Clear();
        foreach (var info in infos)
        {
            GameObject item = UIUtils.Instantiate(myItemPrefab, myScrollRect.content);
            item.SetActive(true);
            item.GetComponent<StageSecretAreaListPanelItem>().Init(info, this);
            // Only the item whose StageLevel equals the default layer starts selected.
            item.GetComponent<Toggle>().isOn = info.StageLevel == defaultLayer;
            // Keys are list positions 1, 2, 3 and so on, not StageLevel. The centring below finds
            // the item whose position equals defaultLayer, and it throws KeyNotFoundException when
            // no such position exists, including for an empty list.
            myItemDict.Add(++i, item);
        }
        
        myScrollRect.GetComponent<ScrollRectEnsureVisible>().CenterOnItem(myItemDict[defaultLayer].GetComponent<RectTransform>());
        
        // Repeats Init's visibility pass without touching toggles, so switching through the group
        // also swaps the per-type objects.
        foreach (StageSecretAreaListPanelItemUICfg cfg in myCfg)
        {
            if (cfg.ElementType == elementType)
            {
                foreach (GameObject go in cfg.myGos)
                {
                    go.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject go in cfg.myGos)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    public void Init(ElementType elementType)
    {
        foreach (StageSecretAreaListPanelItemUICfg cfg in myCfg)
        {
            if (cfg.ElementType == elementType)
            {
                foreach (GameObject go in cfg.myGos)
                {
                    go.SetActive(true);
                }
                cfg.myToggle.isOn = true;
            }
            else
            {
                foreach (GameObject go in cfg.myGos)
                {
                    go.SetActive(false);
                }
            }
        }
        // The money UI is shown only through Init; Refresh alone does not touch it.
        myMoneyUI.SetActive(true);
        Refresh(elementType);            
    }
    
    private int GetDefaultLayer(ElementType elementType)
    {
        // Falls back to 1 when no stage of this type is unlocked.
        int defaultLayer = 1;
        List<Common.StagePartInfoSecretArea> infos = ConfigManager.Instance.GetParser<StagePartInfoSecretAreaParser>().GetInfosByElementType(elementType);
        foreach (var info in infos)
        {
            int unlock = MeManager.MainPlayer.GetStageCount(info.Id);
            if (unlock > 0)
            {
                // The last unlocked stage in list order wins. Example: levels 1, 2 and 3 with
                // counts 5, 2 and 0 return 2.
                defaultLayer = info.StageLevel;
            }
        }

        return defaultLayer;
    }
}
