/*
 * Picks and starts the scene's game container for the current main game, and shares it with other
 * components through the static Instance, which is set in Awake and cleared in OnDestroy. Start
 * looks up the main game's class id in myClassIds and activates the container at the same index of
 * myContainers, so the two lists must stay aligned. Other components read myGame and myMeCharacter
 * from here and listen for OnGameInited and OnMeCharacterUpdated.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;

public class GameRoot : MonoBehaviour
{
    public static GameRoot Instance;
    public bool MyGameInited;
    public List<int> myClassIds;
    public List<MyContainer> myContainers;
    public event Action OnGameInited;
    private MyGameCharacter _myMeCharacter;
    public MyGameCharacter myMeCharacter 
    { 
        get
        {
            return _myMeCharacter;
        }
        set
        {
            _myMeCharacter = value;
            // Raised on every assignment, including null or the same character.
            OnMeCharacterUpdated?.Invoke();
        }
    }
    public event Action OnMeCharacterUpdated;
    public MyContainer myContainer {get;set;}

    private MyGame _myGame;
    public MyGame myGame
    {
        get
        {
            // Only a found component is cached; while it is null, the lookup runs again on each
            // read.
            if(_myGame != null)
            {
                return _myGame;
            }
            if(myContainer == null)
            {
                return null;
            }
            _myGame = myContainer.myRootEntity.GetComponent<MyGame>();
            return _myGame;
        }
    }
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if(MeManager.MainGame == null)
        {
            return;
        }
        var idx = myClassIds.IndexOf(MeManager.MainGame.Container.ClassId);
        if(idx < 0)
        {
            LogUtils.Error(string.Format("Game {0} not supported in scene {1}",MeManager.MainGame.Container.ClassId,MySceneManager.Instance.CurrentScene));
            return;
        }
        myContainer = myContainers[idx];
        myContainer.gameObject.SetActive(true);
        myContainer.Init(MeManager.MainGame.Container);
        
        MyGameInited = true;
        OnGameInited?.Invoke();
    }

    private void OnDestroy() 
    {
        Instance = null;
    }

    public void LeaveGame()
    {
        if(myGame.Component.GameDestroyed)
        {
            MeManager.Instance.Game = null;
        }
        else
        {
            OperPlayerLeaveGame.DoOperation(myContainer.Id);
        }
    }




}
