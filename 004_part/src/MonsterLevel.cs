/*
 * Once in Start, tints every listed sprite by the difficulty of the parent MyLevel against the
 * main player's level and shows that level as a whole number.
 */
using TMPro;
using UnityEngine;

public class MonsterLevel : MonoBehaviour
{
    public SpriteRenderer[] mySprites;
    public TextMeshPro myLevelText;
    // Start is called before the first frame update
    void Start()
    {
        MyLevel level = GetComponentInParent<MyLevel>();
        var difficulty = Common.Formula.CalcDifficulty(MeManager.MainPlayer.Level, level.Component.Level);
        var color = GlobalColors.Instance.GetColorByDifficulty(difficulty);
        foreach (var spr in mySprites)
        {
            spr.color = color;
        }
        myLevelText.text = ((int)level.Component.Level).ToString();
    }

}
