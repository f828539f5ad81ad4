/*
 * Scene singleton that owns two reusable tooltip popups, one for item ids and one for free name
 * and description text. Each Show overload creates its popup from a prefab under this object the
 * first time it is needed and reuses it afterwards. It passes the anchor rect and optional side
 * through to ItemMemoObj.
 */
using Common;
using Config;
using UnityEngine;

public class ItemMemoManager : MonoBehaviour
{
    public static ItemMemoManager Instance;

    public GameObject myItemIconDescObjPrefab;

    public GameObject myItemTextDescObjPrefab;

    private ItemMemoObj myItemIconDescObj;
    private ItemMemoObj myItemTextDescObj;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Show(RectTransform rtIcon, int collectionId, int amount, Common.UIRelPosType? posType = null)
    {
        // Ids missing from the item config show nothing.
        if (ConfigManager.Instance.GetParser<ItemInfoParser>().Get(collectionId) == null)
        {
            return;
        }

        if (myItemIconDescObj == null)
        {
            var go = UIUtils.Instantiate(myItemIconDescObjPrefab, transform);
            myItemIconDescObj = go.GetComponent<ItemMemoObj>();
        }
        myItemIconDescObj.Show(rtIcon, collectionId, amount, posType);
    }
    
    public void Show(RectTransform rt, string name, string desc, Common.UIRelPosType? posType = null)
    {
        if (myItemTextDescObj == null)
        {
            var go = UIUtils.Instantiate(myItemTextDescObjPrefab, transform);
            myItemTextDescObj = go.GetComponent<ItemMemoObj>();
        }
        myItemTextDescObj.Show(rt, name, desc, posType);
    }
}
