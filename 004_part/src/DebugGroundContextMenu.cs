/*
 * Context menu for clicking the ground in debug mode. A ground click shows the menu and attaches
 * it to the debug center's ground object. The menu is hidden when that binding closes or when a
 * new binding starts. Without a debug center, nothing is subscribed.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;


// 地面右键菜单
public class DebugGroundContextMenu : GameUIBase
{
    public AttachToObjUI myContent;

    protected override void Init()
    {
        // Outside debug mode the menu never subscribes, so it stays in whatever state the scene
        // set.
        if (MyGameDebugCenter.Instance == null)
        {
            return;
        }

        MyGameDebugCenter.Instance.OnClickGround += MyCenter_OnClickGround;
        MyGameDebugCenter.Instance.OnDownObjClosed += Instance_OnDownObjClosed;
        MyGameDebugCenter.Instance.OnDownObjStart += Instance_OnDownObjStart;
    }

    protected override void OnDestroy() 
    {
        base.OnDestroy();

        if (MyGameDebugCenter.Instance != null)
        {
            MyGameDebugCenter.Instance.OnClickGround -= MyCenter_OnClickGround;
            MyGameDebugCenter.Instance.OnDownObjClosed -= Instance_OnDownObjClosed;
            MyGameDebugCenter.Instance.OnDownObjStart -= Instance_OnDownObjStart;
        }
    }

    void MyCenter_OnClickGround(Pos2d pos)
    {
        myContent.gameObject.SetActive(true);
        // The menu follows the ground object on screen, not the clicked position, which this
        // handler ignores.
        myContent.myAttachObject = MyGameDebugCenter.Instance.myMyGroundDownObj;
    }

    void Instance_OnDownObjClosed()
    {
        myContent.gameObject.SetActive(false);
    }

    // 地面绑定到角色或者隐藏
    void Instance_OnDownObjStart()
    {
        myContent.gameObject.SetActive(false);
    }
}
