/*
 * Shows a new-item marker when any item in ItemNewMarkManager's pass has a type in myTypes. The
 * manager drives each pass: BeforeNewItemUpdate clears the flag and OnNewItemUpdate runs per item,
 * checking only until a match is found. AfterNewItemUpdate then shows or hides myNewObj.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ItemTypesNewMark : MonoBehaviour, IItemNewMark
{
    public List<ItemType> myTypes = new List<ItemType>();
    public GameObject myNewObj;
    private bool showNew;
    
    private void Awake()
    {
    }

    private void Start()
    {
        ItemNewMarkManager.Instance.Register(this);
    }

    private void OnDestroy()
    {
        if (ItemNewMarkManager.Instance != null)
        {
            ItemNewMarkManager.Instance.UnRegister(this);
        }
    }

    public void SetTypes(List<ItemType> types)
    {
        myTypes = types;
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);
    }
    
    public void BeforeNewItemUpdate()
    {
        showNew = false;
    }

    public void OnNewItemUpdate(int index, ItemInfo info)
    {
        if (showNew)
            return;
        if (myTypes.Contains(info.ItemType))
        {
            showNew = true;
        }
    }

    public void AfterNewItemUpdate()
    {
        myNewObj.SetActive(showNew);
    }
}
