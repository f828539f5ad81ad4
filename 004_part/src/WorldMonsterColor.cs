/*
 * Once its entity is initialised, tints each listed sprite by the difficulty of the entity's level
 * against the main player's.
 */
using UnityEngine;

public class WorldMonsterColor : EntityCompBase
{
    [Tooltip("根据玩家和目标的等级差来标颜色的image")]
    public SpriteRenderer[] myColoredSprites;
    protected override void Init()
    {
        int level = 0;
        var myLevel = myEntity.GetComponent<MyLevel>();
        if (myLevel != null)
        {
            level = (int)myLevel.Component.Level;
        }
        foreach (var colorObj in myColoredSprites)
        {
            var difficulty = (int)Common.Formula.CalcDifficulty(MeManager.MainPlayer.Level, level);
            // The difficulty is clamped into 0 to 7 before being cast back for the color lookup;
            // an entity without MyLevel counts as level 0.
            difficulty = Mathf.Clamp(difficulty, 0, 7);
            colorObj.color = GlobalColors.Instance.GetColorByDifficulty((Common.Difficulty)difficulty);
        }
    }
}
