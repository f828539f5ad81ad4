/*
 * Attaches a list of equipment positions, set in the inspector, to a toggle object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPosToggle : MonoBehaviour
{
    public List<Common.EquipPos> myEquipPos;
}
