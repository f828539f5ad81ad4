/*
 * Secret-area window with one button per element. Awake reads each button's StringParam as an
 * ElementType name and wires the button to pop up the list window for that element. Opening the
 * window with switch data jumps straight to that element's list, and the return button shows only
 * when the data asks for it.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 秘境窗口：每个元素一个入口（按钮上的 StringParam 为元素类型），点击打开该元素的秘境列表；
/// 带 StageSecretAreaPanelSwitchData 打开时直接打开其元素的列表，ShowReturn 决定是否显示返回按钮
/// </summary>
public class StageSecretAreaPanel : MonoBehaviour, IWindowHandler
{
    public List<Button> myElementBtns;
    public GameObject myReturnBtn;

    private void Awake()
    {
        foreach (Button btn in myElementBtns)
        {
            // Enum.Parse throws if the text is not an ElementType name, so every button needs a
            // StringParam with a valid name.
            ElementType elementType = (ElementType)System.Enum.Parse(typeof(ElementType), btn.GetComponent<StringParam>().Param);
            btn.onClick.AddListener(() => OpenList(elementType));
        }
    }

    private void OpenList(ElementType elementType)
    {
        WindowManager.Instance.Popup(WindowName.STAGE_SECRET_AREA_LIST_PANEL).GetComponent<StageSecretAreaListPanel>().Init(elementType);
    }

    public void OnOpen(object data)
    {
        StageSecretAreaPanelSwitchData switchData = data as StageSecretAreaPanelSwitchData;
        myReturnBtn.SetActive(switchData != null && switchData.ShowReturn);
        if (switchData != null)
        {
            OpenList(switchData.ElementType);
        }
    }

    public void OnClose()
    {
    }
}
