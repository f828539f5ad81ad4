/*
 * Holds a list of Unity colors in one serializable class.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorList
{
    /// <summary>
    /// Null until assigned or filled in by deserialization.
    /// </summary>
    public List<Color> myColors;
}
