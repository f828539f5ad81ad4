/*
 * Tags a toggle's object with the list of item types it represents.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class ItemTypesToggle : MonoBehaviour
{
    public List<ItemType> myTypes;
}
