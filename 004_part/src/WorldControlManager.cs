/*
 * Turns map clicks into actions. A click first reports a clicked entry, then, if the player has a
 * character, handles a stage or the ground. A click builds a preset path, a second click on the
 * same target or RunPreset sends the move, and Update polls until the character reaches the path's
 * last cell, then raises OnStageInteractive for the target stage if there is one. All steps share
 * the preset fields, and ClearPreset resets them and stops the wait for arrival.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// 大世界地图上的点击控制。
/// 点入口通知OnEntryClicked（还没有降临的角色时只处理入口）；
/// 点关卡：角色在交互范围内就通知OnStageInteractive，否则预移动到能交互的格子；
/// 点地面：预移动到那一格。预移动（preset）显示路径，再点同一目标或RunPreset开始移动，
/// 走到终点后和目标关卡交互。
/// </summary>
public class WorldControlManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null when no manager exists.
    /// </summary>
    public static WorldControlManager Instance;

    public event Action<MyWorldStage> OnStageInteractive;
    public event Action<MyWorldEntry> OnEntryClicked;
    public event Action OnLackActionPower;
    public event Action OnPreset;
    public event Action OnPresetClear;

    //是否有预移动
    public bool myPreset;
    //预移动的目标关卡，只是移动时为空
    public MyWorldStage myTargetStage;
    //预移动的路径，第一格是角色所在的格子
    public List<Pos2d> myPath;
    //走到这一格和目标关卡交互
    public Pos2d? myInteractivePos;

    //已经发出移动，等待走到路径终点
    private bool myMoving;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        MapTouchInput.Instance.OnClickScene += HandleClickScene;
    }

    private void OnDestroy()
    {
        // The input object may already be destroyed, so it is checked before unsubscribing.
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnClickScene -= HandleClickScene;
        }
        Instance = null;
    }

    /// <summary>
    /// Polls only while a sent move is pending. Arrival means the character's grid cell equals the
    /// last cell of the path.
    /// </summary>
    private void Update()
    {
        if (!myMoving)
        {
            return;
        }
        var character = MapRoot.Instance.myMeCharacter;
        if (character == null)
        {
            // The character is gone, so the wait stops, but the preset stays.
            myMoving = false;
            return;
        }
        if (character.myGridTransform.Component.Pos != myPath[myPath.Count - 1])
        {
            return;
        }
        // Arrived: the path is done and the target, if any, is interacted with.
        myMoving = false;
        // The target is saved before ClearPreset sets it to null, so it can still be reported.
        var stage = myTargetStage;
        ClearPreset();
        if (stage != null && OnStageInteractive != null)
        {
            OnStageInteractive(stage);
        }
    }

    private void HandleClickScene(Vector2 screenPos, GameObject target)
    {
        if (MapRoot.Instance == null || MapRoot.Instance.myMap == null)
        {
            return;
        }
        // The entry is reported even with no character, and handling then goes on to the stage and
        // ground checks.
        MyWorldEntry entry = target != null ? target.GetComponent<MyWorldEntry>() : null;
        if (entry != null && OnEntryClicked != null)
        {
            OnEntryClicked(entry);
        }
        var character = MapRoot.Instance.myMeCharacter;
        if (character == null)
        {
            return;
        }
        MyWorldStage stage = target != null ? target.GetComponent<MyWorldStage>() : null;
        if (stage != null)
        {
            ClickStage(character, stage);
            return;
        }
        var ground = MapRoot.Instance.myMap.GetComponent<MyGridGround>();
        ClickGround(character, ground.PosToGrid(ScreenToGround(screenPos, ground)));
    }

    /// <summary>
    /// 屏幕坐标对应的地面上的点
    /// </summary>
    private static Vector3 ScreenToGround(Vector2 screenPos, MyGridGround ground)
    {
        var ray = Camera.main.ScreenPointToRay(screenPos);
        // The ground is taken as the flat plane at the height of cell (0, 0). Example: a ray from
        // height 10 with direction y −0.5 reaches ground height 0 after 20 units.
        float groundY = ground.GridToPos(new Pos2d(0, 0)).y;
        // The ground is the level plane at the grid's height.
        return ray.origin + ray.direction * ((groundY - ray.origin.y) / ray.direction.y);
    }

    private void ClickStage(MyMapCharacter character, MyWorldStage stage)
    {
        // A second click on the same target starts the move.
        if (myPreset && myTargetStage == stage)
        {
            RunPreset();
            return;
        }
        // Already in range: any preset is dropped and the stage is reported right away, with no
        // move.
        if (stage.Component.InInteractiveRange(character.myGridTransform.Component.Pos))
        {
            ClearPreset();
            if (OnStageInteractive != null)
            {
                OnStageInteractive(stage);
            }
            return;
        }
        var mover = character.myEntity.Entity.GetComponent<GridMoverComponent>();
        // The predicate lets the path end on any cell from which the stage can be interacted with.
        var path = mover.FindPath(stage.myGridTransform.Component.Pos, 0, true, pos => stage.Component.InInteractiveRange(pos));
        if (path == null)
        {
            ClearPreset();
            return;
        }
        // The path's last cell is the cell from which the stage is interacted with.
        SetPreset(path, stage, path[path.Count - 1]);
    }

    private void ClickGround(MyMapCharacter character, Pos2d pos)
    {
        // Only a ground preset, with no target stage, ending on the same cell counts as a repeat
        // click.
        if (myPreset && myTargetStage == null && myPath[myPath.Count - 1] == pos)
        {
            RunPreset();
            return;
        }
        var mover = character.myEntity.Entity.GetComponent<GridMoverComponent>();
        // Without a precise target the path goes to the nearest reachable cell.
        var path = mover.FindPath(pos, 0, false);
        // A path with fewer than two cells means there is nothing to walk, so the preset is
        // cleared.
        if (path == null || path.Count < 2)
        {
            ClearPreset();
            return;
        }
        SetPreset(path, null, null);
    }

    private void SetPreset(List<Pos2d> path, MyWorldStage stage, Pos2d? interactivePos)
    {
        // A new preset cancels any pending arrival wait from an earlier move.
        myMoving = false;
        myPreset = true;
        myPath = path;
        myTargetStage = stage;
        myInteractivePos = interactivePos;
        if (OnPreset != null)
        {
            OnPreset();
        }
    }

    public void ClearPreset()
    {
        // The arrival wait is stopped even when there is no preset; the clear event fires only if
        // a preset existed.
        myMoving = false;
        if (!myPreset)
        {
            return;
        }
        myPreset = false;
        myPath = null;
        myTargetStage = null;
        myInteractivePos = null;
        if (OnPresetClear != null)
        {
            OnPresetClear();
        }
    }

    /// <summary>
    /// 开始预移动：发出移动路径，路径只有一格时直接和目标交互
    /// </summary>
    public void RunPreset()
    {
        if (!myPreset)
        {
            return;
        }
        // A one-cell path means the character already stands where it can interact, so the target
        // is reported without a move.
        if (myPath.Count < 2)
        {
            var stage = myTargetStage;
            ClearPreset();
            if (stage != null && OnStageInteractive != null)
            {
                OnStageInteractive(stage);
            }
            return;
        }
        // The wait starts before the move is sent. A failing code shows the error text and clears
        // everything, which also ends the wait.
        myMoving = true;
        OperPlayerExploreMove.DoOperation(MapRoot.Instance.myContainer.Id, myPath, ec =>
        {
            if (ec != 0)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                ClearPreset();
            }
        });
    }

    /// <summary>
    /// 移动因为行动力不够停下
    /// </summary>
    public void NotifyLackActionPower()
    {
        // Clears the preset first, so listeners of OnLackActionPower see no path.
        ClearPreset();
        if (OnLackActionPower != null)
        {
            OnLackActionPower();
        }
    }
}
