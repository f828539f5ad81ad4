/*
 * Drives the debug controls on the grid ground: a marker on the pressed cell, a skill target
 * marker, and a marker that follows the controlled entity. The controlled entity starts as the
 * local player's character and then follows GameRoot.OnMeCharacterUpdated or a
 * MyDebugCharacterController click. Pointer handlers store the pressed cell in myCurPos, which
 * SetPosSkillTarget and MoveToPos use before hiding the press marker. Instance is set in Awake,
 * but myGridGround is only read in Start, so grid conversions need Start to have run.
 */
using System.Linq;
using UnityEngine;
using Common;
using System;

public class MyGameDebugCenter : MyComponent<GameDebugCenterComponent>
{
    public static MyGameDebugCenter Instance;
    public GameObject myMyGroundDownObj;
    public GameObject mySkillTargetObj;
    public FollowPosition myControlEntityObj;

    private MyEntity _myControlEntity;
    private Pos2d myCurPos;
    public Pos2d mySkillTarget 
    {
        get
        {
            return _mySkillTarget;
        }
        set
        {
            // A value equal by == to the current one returns early and leaves the marker as it is.
            if(_mySkillTarget == value)
            {
                return;
            }
            _mySkillTarget = value;
            mySkillTargetObj.transform.position = myGridGround.GridToPos(_mySkillTarget);
            mySkillTargetObj.SetActive(true);
        }
    }
    private Pos2d _mySkillTarget = new Pos2d(0,0);

    public event Action OnControlEntityUpdated;
    public MyEntity myControlEntity
    {
        get
        {
            return _myControlEntity;
        }
        set
        {
            if(_myControlEntity == value)
            {
                return;
            }
            _myControlEntity = value;
            if(myControlEntityObj != null)
            {
                if(_myControlEntity == null)
                {
                    myControlEntityObj.gameObject.SetActive(false);
                }
                else
                {
                    myControlEntityObj.gameObject.SetActive(true);
                    myControlEntityObj.SetFollowTarget(_myControlEntity.gameObject);
                    // Marker size grows with the square root of the body cell count: 1 cell gives
                    // scale 1, 4 give 2, 9 give 3.
                    var scale = Mathf.Sqrt(_myControlEntity.GetComponent<MyGridTransform>().Info.BodyRanges.Count);
                    myControlEntityObj.transform.localScale = Vector3.one * scale;
                }
            }
            // Raised even when no follow marker is assigned.
            OnControlEntityUpdated?.Invoke();
        }
    }
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    MyGridGround myGridGround;
    private void Start() 
    {
        myGridGround = GetComponent<MyGridGround>();
        if(GameRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
        GameRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
        // A press from MapTouchInput only hides the press marker; it does not pick a cell.
        MapTouchInput.Instance.OnDown += Instance_OnDown;

    }


    protected override void OnDestroy() 
    {
        base.OnDestroy();
        Instance = null;
        if(GameRoot.Instance != null)
        {
            GameRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
        if(MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnDown -= Instance_OnDown;
        }
    }

    private void Instance_OnMeCharacterUpdated()
    {
        myControlEntity = GameRoot.Instance.myMeCharacter.myEntity;
    }

    public void SetPosSkillTarget()
    {
        mySkillTarget = myCurPos;
        CloseDownObj();
    }

    public void MoveToPos()
    {
        OperPlayerDebugMove.DoOperation(myControlEntity.Id,myCurPos);
        CloseDownObj();
    }
    private void OnDown(Vector3 pos)
    {
        UpdateDownObjPos(pos);
        OnDownObjStart?.Invoke();
    }

    private void UpdateDownObjPos(Vector3 pos)
    {
        var grid = myGridGround.PosToGrid(pos);
        var size = myGridGround.Info.Size;
        // Valid cells run from 0 to Size-1 on each axis, for example 0 to 9 for a width of 10; a
        // press outside that range leaves myCurPos and the marker unchanged.
        if(grid.X < 0 || grid.Y < 0 || grid.X >= size.X || grid.Y >= size.Y)
        {
            return;
        }
        myCurPos = grid;
        myMyGroundDownObj.SetActive(true);
        myMyGroundDownObj.transform.position = myGridGround.GridToPos(grid);
    }
    private void OnUpOut()
    {
        CloseDownObj();
    }

    public event Action<Pos2d> OnClickGround;
    private void OnUp(Vector3 pos)
    {
        // Unlike in UpdateDownObjPos, this cell is stored and reported without a range check.
        var grid = myGridGround.PosToGrid(pos);
        myCurPos = grid;
        OnClickGround?.Invoke(myCurPos);
    }

    private void OnDragOut()
    {
        CloseDownObj();
    }

    private void OnDrag(Vector3 pos)
    {
        UpdateDownObjPos(pos);
    }
    public void CloseDownObj()
    {
        myMyGroundDownObj.SetActive(false);
        // Raised on every call, even when the marker was already hidden.
        OnDownObjClosed?.Invoke();
    }

    public event Action OnDownObjClosed;
    public event Action OnDownObjStart;
    private void Instance_OnDown(Vector2 pos)
    {
        CloseDownObj();
    }
}
