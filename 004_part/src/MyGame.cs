/*
 * Holds the game's characters; MyGameCharacter adds itself in Start and removes itself in
 * OnRemove, and each change raises its event after the list is updated.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;
public class MyGame : MyComponent<GameComponent,GameComponentInfo>
{
    public List<MyGameCharacter> myCharacterList = new List<MyGameCharacter>();
    public event Action<MyGameCharacter> OnCharacterAdd;
    public event Action<MyGameCharacter> OnCharacterRemove;
    public void AddCharacter(MyGameCharacter character)
    {
        myCharacterList.Add(character);
        OnCharacterAdd?.Invoke(character);
    }

    public void RemoveCharacter(MyGameCharacter character)
    {
        // The event fires even if the character was not in the list.
        myCharacterList.Remove(character);
        OnCharacterRemove?.Invoke(character);
    }

}
