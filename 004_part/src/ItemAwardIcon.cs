/*
 * Displays one award: an item icon for data.Id with a data.Amount count and a click popup, an
 * optional name label, and an optional block with AgiotageId's sprite and the Agiotage count.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class ItemAwardIcon : MonoBehaviour
{
    public Transform mySlot;
    public GameObject myAgiotageObj;
    public Image myAgioIcon;
    public Text myAgioCountText;
    public Text myNameText;

    public ItemIcon myItemIcon;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public virtual void Init(AwardData data)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(data.Id);
        // The icon is created once under mySlot and then reused, so repeated Init calls
        // re-initialize the same icon instead of adding new ones.
        if (myItemIcon == null)
        {
            myItemIcon = ItemIconManager.Instance.Instantiate(info, mySlot, false).SetBottomCount(data.Amount);
        }
        else
        {
            myItemIcon.Init(info).SetBottomCount(data.Amount);
        }
        // Set every time, whatever the icon prefab's own myClickPopupInfoDialog flag says.
        myItemIcon.SetClickPopupInfoDialog();
        
        
        // The name label and the Agiotage block are optional references; when unassigned they are
        // skipped.
        if (myNameText != null)
        {
            myNameText.text = LanguageManager.Instance.GetText(info.Name);
        }

        if (myAgiotageObj != null)
        {
            // A zero or negative Agiotage hides the block.
            if (data.Agiotage > 0)
            {
                myAgiotageObj.SetActive(true);
                var aInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(data.AgiotageId);
                myAgioIcon.sprite = ResourceManager.Instance.LoadSprite(aInfo.Icon);
                myAgioCountText.text = data.Agiotage.ToString();
            }
            else
            {
                myAgiotageObj.SetActive(false);
            }
        }
    }
}
