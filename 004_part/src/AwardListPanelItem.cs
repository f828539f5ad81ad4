/*
 * Fills an item icon for one award. When Agiotage is positive, the icon and label use AgiotageId
 * and Agiotage in place of Id and Amount.
 */
using Common;
using UnityEngine;

public class AwardListPanelItem : ItemIcon
{
    public void Init(AwardData data)
    {
        if (data.Agiotage > 0)
        {
            Init(data.AgiotageId);

            // A count is shown only above 1, for example name and 3 gives "namex3". A count of 1
            // shows the bare name, with a null name turned into an empty string.
            if (data.Agiotage > 1)
            {
                SetBottomText(string.Format("{0}x{1}", Formula.GetItemName(data.AgiotageId), data.Agiotage));
            }
            else
            {
                SetBottomText(Formula.GetItemName(data.AgiotageId) ?? "");
            }
        }
        else
        {
            Init(data.Id);

            if (data.Amount > 1)
            {
                SetBottomText(string.Format("{0}x{1}", Formula.GetItemName(data.Id), data.Amount));
            }
            else
            {
                SetBottomText(Formula.GetItemName(data.Id) ?? "");
            }
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
