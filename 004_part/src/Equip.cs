/*
 * Activates equipment parts and wears them on an agent, returning the parts it wore.
 */
using System.Collections.Generic;
using Cinemachine;
using Common;
using UnityEngine;

public class Equip : MonoBehaviour
{
    public List<EquipPart> PartList;

    public List<EquipPart> Attach(MyEquipAgent equipAgent,PlayerViewPart viewPart = PlayerViewPart.None)
    {
        List<EquipPart> wearList = new List<EquipPart>();
        foreach (EquipPart part in PartList)
        {
            // None selects every part; any other value selects only parts whose ViewPart matches.
            if (viewPart == PlayerViewPart.None || part.ViewPart == viewPart)
            {
                part.gameObject.SetActive(true);
                part.Wear(equipAgent);
                wearList.Add(part);
            }
        }

        return wearList;
    }
}
