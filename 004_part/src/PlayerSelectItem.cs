/*
 * Shows one selectable slot for an item id, with -1 meaning empty. A set id replaces the slot's
 * icon with a new one showing a count of 1, and the empty and non-empty object lists are switched
 * to match.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayerSelectItem : MonoBehaviour
{
    public List<GameObject> myNonEmptyGos;
    public List<GameObject> myEmptyGos;

    public Transform mySlot;

    protected int ItemId;

    private void Awake()
    {
    }

    public virtual void Init(int itemId, int count = 1)
    {
        ItemId = itemId;

        // An empty slot keeps whatever icon children it already had.
        if (ItemId != -1)
        {
            UIUtils.DestroyChildren(mySlot);
            ItemIconManager.Instance.Instantiate(ItemId, mySlot).SetBottomCount(1);
        }

        if (myNonEmptyGos != null)
        {
            foreach (var go in myNonEmptyGos)
            {
                go.SetActive(ItemId != -1);
            }
        }

        if (myEmptyGos != null)
        {
            foreach (var go in myEmptyGos)
            {
                go.SetActive(ItemId == -1);
            }
        }
    }
}
