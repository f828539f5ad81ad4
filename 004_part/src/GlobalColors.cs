/*
 * Scene-wide color palette, reached through the static Instance that is set in Awake and cleared
 * in OnDestroy. It holds fixed text colors, quality colors per QualityColorType, difficulty colors
 * and character colors. It also offers a helper that wraps text in a rich-text color tag.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalColors : MonoBehaviour
{
    public static GlobalColors Instance;

    public Color Red = new Color32(233, 0, 0, 255);
    public Color Black = new Color32(34, 34, 34, 255);
    public Color White = new Color32(217, 217, 217, 255);

    public List<QualityColorType> myTypes;
    public List<ColorList> myColors;

    public List<Common.Difficulty> myDifficultys;
    public List<Color> myDifficultyColors;

    public Color myMeCharacterColor;
    public Color myFriendCharacterColor;
    public Color myEnemyCharacterColor;

    void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// myTypes and myColors are parallel lists. The type must be present in myTypes, and the
    /// Quality value indexes that entry's colors.
    /// </summary>
    public Color GetColorByQuality(QualityColorType type, Common.Quality quality)
    {
        int index = myTypes.IndexOf(type);
        return myColors[index].myColors[(int)quality];
    }

    public static string WrapColor(string origin, Color32 color)
    {
        // Writes the color as RGBA hex; for example the default Red (233,0,0,255) gives
        // <color=#E90000FF>.
        return "<color=#" + string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", color.r, color.g, color.b, color.a) + ">" + origin + "</color>";
    }

    public Color GetColorByDifficulty(Difficulty d)
    {
        int index = myDifficultys.IndexOf(d);
        // A difficulty that is not listed falls back to black.
        if (index < 0)
        {
            return Color.black;
        }
        return myDifficultyColors[index];
    }
}
