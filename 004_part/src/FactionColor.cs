/*
 * Tints a sprite by how this entity relates to the player's own character: the character itself,
 * the same faction, or another faction. It recolors on each character-updated event from the game
 * root, and once at Start if the character already exists.
 */
using Common;
using UnityEngine;

/// <summary>
/// 阵营 染色
/// </summary>
public class FactionColor : MonoBehaviour
{
    public SpriteRenderer mySprite;

    MyBattle myBattle;

    void Start()
    {
        myBattle = GetComponent<MyBattle>();

        GameRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;

        if (GameRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
    }

    void Instance_OnMeCharacterUpdated()
    {
        Color color = Color.white;

        if (myBattle == GameRoot.Instance.myMeCharacter.myBattle)
        {
            color = GlobalColors.Instance.myMeCharacterColor;
        }
        else if (myBattle.Component.Faction == GameRoot.Instance.myMeCharacter.myBattle.Component.Faction)
        {
            color = GlobalColors.Instance.myFriendCharacterColor;
        }
        else
        {
            color = GlobalColors.Instance.myEnemyCharacterColor;
        }

        // Only RGB is replaced; the sprite's current alpha is kept.
        mySprite.color = new Color(color.r, color.g, color.b, mySprite.color.a);
    }
}
