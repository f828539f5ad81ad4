/*
 * Shows one money award's icon and "+count" text, and keeps its ItemInfo for the explore panel to
 * score.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
public class MoneyItemAddUI : MonoBehaviour
{
    public Image myImage;
    public Text myCountText;
    public ItemInfo ItemInfo { get; set; }
    public void Init(ItemInfo itemInfo, int count)
    {
        ItemInfo = itemInfo;
        myImage.sprite = ResourceManager.Instance.LoadSprite(itemInfo.Icon);
        myCountText.text = $"+{count}";
    }
}
