/*
 * Shows myObj only while the local map character has at least Const.CureActionPower action power
 * and an HP percent below 0.05. Init subscribes to the character's HP and action-power events and
 * sets the starting state. Both handlers re-run UpdateActive, and OnDestroy removes the handlers.
 */
using Common;
using UnityEngine;

public class CureRedPoint : MapMeCharacterUIBase
{
    public GameObject myObj;

    MapCharacterComponent myCharacter;

    protected override void Init()
    {
        base.Init();

        myCharacter = MapRoot.Instance.myMeCharacter.Component;

        myCharacter.OnHpUpdate += Component_OnHpUpdate;
        myCharacter.OnActionPowerUpdate += MyCharacter_OnActionPowerUpdate;

        UpdateActive(myCharacter);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // myCharacter is only assigned in Init, so it is still null if Init never ran.
        if (myCharacter != null)
        {
            myCharacter.OnHpUpdate -= Component_OnHpUpdate;
            myCharacter.OnActionPowerUpdate -= MyCharacter_OnActionPowerUpdate;
        }
    }

    private void MyCharacter_OnActionPowerUpdate(MapCharacterComponent character, int actionPower)
    {
        UpdateActive(character);
    }

    private void Component_OnHpUpdate(MapCharacterComponent character, float hpPercent)
    {
        UpdateActive(character);
    }

    void UpdateActive(MapCharacterComponent character)
    {
        myObj.SetActive(character.ActionPower >= Const.CureActionPower && character.HpPercent < 0.05f);
    }
}
