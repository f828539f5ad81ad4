/*
 * In Start, sets the food item's icon and the explore food cost text, which are set only once. The
 * count is colored black when the main player holds at least that much food and red otherwise.
 */
using Config;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ExploreCostUI : MonoBehaviour
{
    public Image myIcon;
    public Text myCount;

    void Start()
    {
        var item = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(Const.FoodId);

        myIcon.sprite = ResourceManager.Instance.LoadSprite(item.Icon);
        myCount.text = Const.ExploreFoodCost.ToString();

        if (MeManager.MainPlayer.GetItemAmount(Const.FoodId) >= Const.ExploreFoodCost)
        {
            myCount.color = GlobalColors.Instance.Black;
        }
        else
        {
            myCount.color = GlobalColors.Instance.Red;
        }
    }
}
