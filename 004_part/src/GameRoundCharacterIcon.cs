/*
 * Icon in the turn-order bar for one character. Init finds the entity by EntityId, loads its
 * sprite and sets the faction marker. Exactly one of three markers ends up active.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameRoundCharacterIcon : MonoBehaviour
{
    public Image Icon;
    public GameObject myFriendObj;
    public GameObject myEnemyObj;
    public GameObject myMeObj;

    public RoundRuntimeData myData { get; set; }

    GameCharacterComponent myCharacter;

    public void Init(RoundRuntimeData data)
    {
        myData = data;

        var entity = MeManager.MainGame.Container.GetEntity(data.EntityId);
        GameCharacterComponent character = entity.GetComponent<GameCharacterComponent>();
        myCharacter = character;
        Icon.sprite = ResourceManager.Instance.LoadSpriteStandalone(GameUtils.GetCharacterIcon(character));
        UpdateFaction();
    }

    public void UpdateFaction()
    {
        // Null when there is no player character. The comparison below then only matches a null
        // component.
        var me = GameRoot.Instance.myMeCharacter == null ? null : GameRoot.Instance.myMeCharacter.Component;
        // The "me" check comes before the faction check, so the player's own character never gets
        // the friend marker.
        if(myCharacter == me)
        {
            myMeObj.SetActive(true);
            myFriendObj.SetActive(false);
            myEnemyObj.SetActive(false);
        }
        else if (myCharacter.Battle.Faction == MeManager.Instance.GameFaction)
        {
            myMeObj.SetActive(false);
            myFriendObj.SetActive(true);
            myEnemyObj.SetActive(false);
        }
        else
        {
            myMeObj.SetActive(false);
            myFriendObj.SetActive(false);
            myEnemyObj.SetActive(true);
        }
    }
}
