/*
 * Holds the current map for the scene. Awake publishes itself in the static Instance and OnDestroy
 * clears it. Start fills myContainer from MeManager's current map and then raises OnMapInited. The
 * local character is tracked through a pair of notify calls, and myMap is looked up lazily from
 * the container's root entity.
 */
using Common;
using System;
using UnityEngine;

public class MapRoot : MonoBehaviour
{
    //当前的地图根节点，值为null时表示当前没有地图，值不为null时表示当前地图是这个
    public static MapRoot Instance;
    //地图的数据根节点
    public MyContainer myContainer;

    //本地角色在地图上是否初始化中
    public bool myMeCharacterIniting
    {
        get;
        set;
    }

    private MyMapCharacter _myMeCharacter;
    //本地角色在地图上的控制组件
    public MyMapCharacter myMeCharacter
    {
        get
        {
            return _myMeCharacter;
        }
        set
        {
            _myMeCharacter = value;
            // Setting the character raises OnMeCharacterUpdated, so NotifyMeCharacterInited both
            // stores the character and tells listeners.
            if(OnMeCharacterUpdated != null)
            {
                OnMeCharacterUpdated();
            }
        }
    }

    //地图初始化完成事件
    public event Action OnMapInited;
    //本地角色在地图上的控制组件发生变化事件
    public event Action OnMeCharacterUpdated;

    private MyMap _myMap;
    //地图对象
    public MyMap myMap
    {
        get
        {
            // The lookup is cached only once it succeeds; before Start fills the container this
            // returns null and tries again on the next call.
            if (_myMap != null)
            {
                return _myMap;
            }
            if(myContainer == null || myContainer.myRootEntity == null)
            {
                return null;
            }

            _myMap = myContainer.myRootEntity.GetComponent<MyMap>();
            return _myMap;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    //开始登录地图流程
    public void NotifyMeCharacterIniting(MyMapCharacter character)
    {
        // The character argument is not stored here; only the flag is raised, until
        // NotifyMeCharacterInited lowers it.
        myMeCharacterIniting = true;
    }

    //完成登录地图流程
    public void NotifyMeCharacterInited(MyMapCharacter character)
    {
        myMeCharacterIniting = false;
        myMeCharacter = character;
    }

    private void Start()
    {
        // With no current map the container stays empty and OnMapInited is never raised.
        if(MeManager.Instance.CurrentMap == null)
        {
            return;
        }

        myContainer.Init(MeManager.Instance.CurrentMap.Container);
        if(OnMapInited != null)
        {
            OnMapInited();
        }
    }

    //离开地图
    public void LeaveMap() {
        // When the map is already destroyed it is removed locally instead of sending the leave
        // operation.
        if (myMap.Component.MapDestroyed)
        {
            MeManager.Instance.RemoveMap(myContainer.Id);
            return;
        }
        OperPlayerLeaveMap.DoOperation(myContainer.Id);
    }

    public void EndExplore() {
        MeManager.MainPlayer.GetWorldMapScoreRecord(Instance.myMap.GetComponent<MyWorld>().Component.WorldMapIndex);
        // A nonzero error code is shown as a system message; on zero nothing more happens here.
        OperPlayerExploreEnd.DoOperation(myContainer.Id, (int ec) => {
            if(ec !=     0) {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                return;
            }
        });
    }
}
