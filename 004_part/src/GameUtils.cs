/*
 * Picks the icon name for a battle character: the player icon when a Character is attached,
 * otherwise the monster icon looked up by the entity's ClassId.
 */
using Common;

/// <summary>
/// 战斗界面用的工具
/// </summary>
public static class GameUtils
{
    /// <summary>
    /// 玩家角色用玩家头像，怪物用怪物图标（怪物实体的ClassId是怪物id）
    /// </summary>
    public static string GetCharacterIcon(GameCharacterComponent character)
    {
        if (character.Character != null)
        {
            return Formula.GetPlayerIcon(character.Character.Icon);
        }
        return Formula.GetMonsterIcon(character.Entity.ClassId);
    }
}
