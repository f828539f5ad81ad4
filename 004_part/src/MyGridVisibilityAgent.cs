/*
 * Places an overlay object on each grid cell to match its visibility, and swaps it when the
 * visibility changes. Start builds the overlays over the ground's full size and then subscribes to
 * visibility updates. The update handler fades or destroys a cell's old overlay and creates the
 * one for its new state.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

public class MyGridVisibilityAgent : MyComponent<GridVisibilityAgentComponent, GridVisibilityAgentComponentInfo>
{
    public GameObject myLockedPrefab;
    public GameObject myOutSightPrefab;

    public Transform mySlot;

    /// <summary>
    /// Holds at most one overlay per cell; a cell whose state has no prefab has no entry.
    /// </summary>
    Dictionary<Pos2d, GameObject> myObjDict = new Dictionary<Pos2d, GameObject>();

    MyGridGround myGridGround;

    void Start()
    {
        if (mySlot == null)
        {
            mySlot = transform;
        }

        // Needs MyGridGround on the same object, whose Info size sets the cell ranges; for
        // example, a 3 by 2 ground visits cells (0,0) through (2,1).
        myGridGround = GetComponent<MyGridGround>();
        for (int i = 0; i < myGridGround.Info.Size.X; i++)
        {
            for (int j = 0; j < myGridGround.Info.Size.Y; j++)
            {
                Pos2d pos = new Pos2d(i, j);

                PosVisibility vi = Component.GetPosVisibility(pos);
                GameObject go = GetPrefabByVisibility(vi);
                InstantiateGo(go, pos);
            }
        }

        Component.OnPosVisibilityUpdate += Component_OnPosVisibilityUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Component != null)
        {
            Component.OnPosVisibilityUpdate -= Component_OnPosVisibilityUpdate;
        }
    }

    private void InstantiateGo(GameObject prefab, Pos2d pos)
    {
        if (prefab == null)
        {
            return;
        }

        GameObject go = Instantiate(prefab);
        go.transform.SetParent(mySlot);
        go.transform.position = myGridGround.Component.GridToPos(pos);
        go.SetActive(true);

        // Add throws if the cell already has an entry, so the old overlay is removed before a new
        // one is placed.
        myObjDict.Add(pos, go);
    }


    private GameObject GetPrefabByVisibility(PosVisibility vi)
    {
        // Unlock maps to the out-of-sight prefab and Lock to the locked prefab; any other state
        // gets no overlay.
        if (vi == PosVisibility.Unlock)
        {
            return myOutSightPrefab;
        }
        else if (vi == PosVisibility.Lock)
        {
            return myLockedPrefab;
        }
        else
        {
            return null;
        }
    }

    private void Component_OnPosVisibilityUpdate(Pos2d pos, PosVisibility preVi, PosVisibility vi)
    {
        GameObject oldGo;
        if (myObjDict.TryGetValue(pos, out oldGo))
        {
            // An object with SpriteFadeout is left to fade rather than destroyed here.
            SpriteFadeout fadeout = oldGo.GetComponent<SpriteFadeout>();
            if (fadeout != null)
            {
                fadeout.FadeOut();
            }
            else
            {
                Destroy(oldGo);
            }

            myObjDict.Remove(pos);
        }

        GameObject go = GetPrefabByVisibility(vi);
        InstantiateGo(go, pos);
    }
}
