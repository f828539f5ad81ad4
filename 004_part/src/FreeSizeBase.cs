/*
 * Resizes nested UI elements so that each parent fits its children. A child change or a size
 * change marks a component dirty, and while myAutoResize is on, Update then resizes that component
 * and each FreeSizeBase above it through ResizeLine. ResizeTree first climbs to the topmost
 * FreeSizeBase ancestor. It then groups the active descendants that carry the component by depth
 * and resizes the deepest level first, so every parent measures its children's final sizes.
 * Subclasses supply the layout in ResizeImpl, and OnResize is raised after each one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class FreeSizeBase : UIBehaviour
{
    /// <summary>
    /// 开启自动resize，父节点变动会自动改变自己
    /// </summary>
    public bool myAutoResize;


    public event System.Action<FreeSizeBase> OnResize;

    /// <summary>
    /// Holds only the direct transform parent's FreeSizeBase, refreshed by Init, so an upward walk
    /// stops at the first parent without the component.
    /// </summary>
    protected FreeSizeBase myParent;

    private Vector2 myPreSize;

    /// <summary>
    /// Set by hierarchy or dimension changes and cleared only by ResizeTree or ResizeLine.
    /// </summary>
    private bool myDirty;

    public void Init()
    {
        if (transform.parent != null)
        {
            myParent = transform.parent.GetComponent<FreeSizeBase>();
        }
    }

    private void OnTransformChildrenChanged()
    {
        myDirty = true;
    }

    protected override void OnRectTransformDimensionsChange()
    {
        myDirty = true;
    }

    private void Update()
    {
        if (!myAutoResize)
        {
            return;
        }

        if (!myDirty)
        {
            return;
        }

        ResizeLine();
    }

    /// <summary>
    /// 重新调整整棵树
    /// </summary>
    public void ResizeTree()
    {
        myDirty = false;
        // Init runs again here because the object may have been re-parented since the last resize.
        Init();

        // 先向上找到根节点
        var fs = this;
        while (fs.myParent != null)
        {
            fs = fs.myParent;
            fs.Init();
        }

        // 自顶向下收集成员
        var line = new List<List<FreeSizeBase>>();
        // Level 0 holds the root alone, and each list after it holds the next depth down.
        CollectChild(fs, 0, line);

        // 自底向上进行Resize
        for (int i = line.Count - 1; i >= 0; i--)
        {
            foreach (var v in line[i])
            {
                v.Resize();
            }
        }
    }

    /// <summary>
    /// 调整自己及其父节点
    /// </summary>
    public void ResizeLine()
    {
        myDirty = false;
        Init();

        Resize();

        if (myParent != null)
        {
            // Recurses upward until a parent without the component is reached.
            myParent.ResizeLine();
        }
    }

    /// <summary>
    /// 调整自己
    /// </summary>
    public void Resize()
    {
        ResizeImpl();

        if (OnResize != null)
        {
            OnResize(this);
        }
    }

    /// <summary>
    /// 实际的调整操作
    /// </summary>
    protected virtual void ResizeImpl()
    {

    }


    /// <summary>
    /// Depth-first walk where the list index equals the depth. A new level is added on first
    /// arrival, and index never exceeds Count because each call goes one level deeper. An inactive
    /// child, or a child without the component, is skipped along with its whole subtree. For
    /// example, with root A, child B (component) and child C (none) holding grandchild D
    /// (component), only A and B are collected.
    /// </summary>
    private void CollectChild(FreeSizeBase fs, int index, List<List<FreeSizeBase>> list)
    {
        if (index == list.Count)
        {
            list.Add(new List<FreeSizeBase>());
        }
        list[index].Add(fs);

        foreach (Transform t in fs.transform)
        {
            if (t.gameObject.activeSelf == false)
            {
                continue;
            }

            var fsChild = t.GetComponent<FreeSizeBase>();
            if (fsChild == null)
            {
                continue;
            }

            CollectChild(fsChild, index + 1, list);
        }
    }

    [ContextMenu("resize")]
    public void EditorResizeLine()
    {
        ResizeLine();
    }

    [ContextMenu("resize tree")]
    public void EditorResizeTree()
    {
        ResizeTree();
    }
}
