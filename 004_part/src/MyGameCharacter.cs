/*
 * Ties a game character to GameRoot. Start marks it as the local player's character when its
 * PlayerId matches the main player, registers it with MyGame, and syncs its icon with the death
 * state. Sprites start transparent in Awake, then fade in for new entities or appear at once for
 * existing ones. OnRemove unregisters the character and fades it out.
 */
using UnityEngine;
using Common;

public class MyGameCharacter : MyComponent<GameCharacterComponent,GameCharacterComponentInfo>
{
    public SpriteRendererList mySpriteList;
    public PlayerIconImage myIcon;

    private MyBattle _myBattle;
    public MyBattle myBattle
    {
        get
        {
            if(_myBattle == null)
            {
                _myBattle = GetComponent<MyBattle>();
            }
            return _myBattle;
        }
    }

    protected override void Awake() 
    {
        base.Awake();
        mySpriteList.Alpha = 0;
    }

    private void Start() 
    {
        if(MeManager.MainPlayer != null 
        && Component.Character != null
        && Component.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            // Assigning raises GameRoot.OnMeCharacterUpdated, which MyGameDebugCenter uses to pick
            // its controlled entity.
            GameRoot.Instance.myMeCharacter = this;
        }
        GameRoot.Instance.myGame.AddCharacter(this);
        if(myEntity.myNewEntity)
        {
            mySpriteList.FadeIn();
        }
        else
        {
            mySpriteList.Alpha = 1;
        }
        Component.OnDie += Component_OnDie;
        // Called once directly so the icon matches a character that is already dead.
        Component_OnDie(Component.Die);
    }

    protected override void OnDestroy() 
    {
        base.OnDestroy();
        if(Component != null)
        {
            Component.OnDie -= Component_OnDie;
        }
    }
    public override void OnRemove(MySerializable userData)
    {
        if(GameRoot.Instance != null && GameRoot.Instance.myGame != null)
        {
            GameRoot.Instance.myGame.RemoveCharacter(this);
        }
        mySpriteList.FadeOut();
    }
    private void Component_OnDie(bool die)
    {
        if(myIcon != null)
        {
            myIcon.SetStatus(die?PlayerIconImage.IconStatus.Die : PlayerIconImage.IconStatus.Normal);
        }
    }
}
