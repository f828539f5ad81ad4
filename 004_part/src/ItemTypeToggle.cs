/*
 * Tags a toggle's object with the single item type it represents.
 */
using Common;
using UnityEngine;

public class ItemTypeToggle : MonoBehaviour
{
    public ItemType myType;
}
