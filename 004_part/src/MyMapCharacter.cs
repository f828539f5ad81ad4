/*
 * Reports the local player's map character to MapRoot twice, first while it initializes and again
 * in Start, and keeps the optional icon in step with hit points. Start subscribes to OnHpUpdate
 * and calls the handler once with the current HpPercent; OnDestroy unsubscribes.
 */
using UnityEngine;
using Common;
public class MyMapCharacter : MyComponent<MapCharacterComponent,MapCharacterComponentInfo>
{
    public PlayerIconImage myIcon;
    private MoveAgent _myMoveAgent;
    /// <summary>
    /// Looked up on first read and cached once found.
    /// </summary>
    public MoveAgent myMoveAgent
    {
        get
        {
            if(_myMoveAgent == null)
            {
                _myMoveAgent = GetComponent<MoveAgent>();
            }
            return _myMoveAgent;
        }
    }

    protected override void InitImpl(bool newEntity)
    {
        base.InitImpl(newEntity);
        if(Component.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            MapRoot.Instance.NotifyMeCharacterIniting(this);
        }
    }
    private void Start() 
    {
        if(MeManager.MainPlayer != null 
        && Component.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            MapRoot.Instance.NotifyMeCharacterInited(this);
        }
        Component.OnHpUpdate += Component_OnHpUpdate;
        Component_OnHpUpdate(Component,Component.HpPercent);
    }

    protected override void OnDestroy() 
    {
        base.OnDestroy();
        if(Component != null)
        {
            Component.OnHpUpdate -= Component_OnHpUpdate;
        }
    }
    private void Component_OnHpUpdate(MapCharacterComponent character, float hpPercent)
    {
        if(myIcon != null)
        {
            // Any value above 0 shows Normal, for example 0.3; 0 or less shows Die.
            myIcon.SetStatus(hpPercent > 0 ? PlayerIconImage.IconStatus.Normal : PlayerIconImage.IconStatus.Die);
        }
    }
}
