/*
 * Turns each object in myObjs on when its paired entry in myTypes matches the given type or
 * appears in the given list; the two lists are paired by index.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class ItemTypeObj : MonoBehaviour
{
    public List<ItemType> myTypes;

    public List<GameObject> myObjs;

    public void Init(ItemType type)
    {
        for (int i = 0; i < myTypes.Count; i++)
        {
            myObjs[i].gameObject.SetActive(myTypes[i] == type);
        }
    }

    public void Init(List<ItemType> types)
    {
        for (int i = 0; i < myTypes.Count; i++)
        {
            myObjs[i].gameObject.SetActive(types.Contains(myTypes[i]));
        }
    }
}
