/*
 * Draws the planned move path on the grid as tiles, plus a marker on the target. It rebuilds the
 * whole path whenever WorldControlManager raises OnPreset and destroys it on OnPresetClear,
 * keeping just one root object in myPathObj. InstantiatePath walks the path and adds up the move
 * cost against the main character's action power. For each start, straight, corner or end tile it
 * picks a reachable or unreachable prefab, rotating and mirroring it to follow the path. The
 * target marker adds the stage's own action cost before its reachability is judged.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class GridPathDrawer : MonoBehaviour
{
    // 终点格子预制体
    public GameObject myEndPrefab;
    // 直线格子预制体
    public GameObject myStraightPrefab;
    // 直角格子预制体
    public GameObject myCornorPrefab;
    // 起点格子预制体
    public GameObject myStartPrefab;
    // 目标点预制体
    public GameObject myEntityPrefab;

    // 终点格子预制体
    public GameObject myNotReachableEndPrefab;
    // 直线格子预制体
    public GameObject myNotReachableStraightPrefab;
    // 直角格子预制体
    public GameObject myNotReachableCornorPrefab;
    // 起点格子预制体
    public GameObject myNotReachableStartPrefab;
    // 目标点预制体
    public GameObject myNotReachableEntityPrefab;

    GameObject myPathObj;

    // Start is called before the first frame update
    void Start()
    {
        WorldControlManager.Instance.OnPreset += Instance_OnPreset;
        WorldControlManager.Instance.OnPresetClear += Instance_OnPresetClear;
        // A preset made before Start would otherwise not be drawn until the next OnPreset.
        if (WorldControlManager.Instance.myPreset)
        {
            Instance_OnPreset();
        }
    }

    void OnDestroy()
    {
        if (WorldControlManager.Instance != null)
        {
            WorldControlManager.Instance.OnPreset -= Instance_OnPreset;
            WorldControlManager.Instance.OnPresetClear -= Instance_OnPresetClear;
        }
    }

    private void Instance_OnPresetClear()
    {
        if (myPathObj != null)
        {
            Destroy(myPathObj);
        }
    }

    private void Instance_OnPreset()
    {
        // Only one path is shown at a time, so the old root and all its tiles are destroyed before
        // the new one is built.
        if (myPathObj != null)
        {
            Destroy(myPathObj);
        }

        MyGridGround myGround = MapRoot.Instance.myMap.GetComponent<MyGridGround>();
        myPathObj = InstantiatePath(myGround, WorldControlManager.Instance.myPath, WorldControlManager.Instance.myInteractivePos, WorldControlManager.Instance.myTargetStage);
    }

    /// <summary>
    /// 实例化路径预制体
    /// </summary>
    /// <param name="ground"></param>
    /// <param name="path"></param>
    /// <returns>所有格子的父物体</returns>
    public GameObject InstantiatePath(MyGridGround ground, List<Pos2d> path, Pos2d? interactivePos, MyWorldStage target)
    {
        MyMapCharacter myMapCharacter = MapRoot.Instance.myMeCharacter.GetComponent<MyMapCharacter>();
        var actionPower = myMapCharacter.Component.ActionPower;
        GameObject pathObj = new GameObject("gridPath");
        int actionPowerSum = 0;
        // Number of move steps that cost nothing, taken from the NotCostActionPower action
        // when one is present.
        int moveActionNotCostActionPowerTimes = 0;
        // A negative index means the character has no such action, so every counted step costs
        // power.
        int idx = myMapCharacter.GetComponent<MyActionAgent>().FindAction(ActionType.NotCostActionPower);
        if(idx >= 0)
        {
            moveActionNotCostActionPowerTimes = myMapCharacter.myContainer.GetEntity(idx).Entity.GetComponent<Common.ActionNotCostActionPowerComponent>().AffectTimes;
        }
        // 创建格子
        if (path != null)
        {
            for (int i = 0; i < path.Count; i++)
            {
                // Every index except 1 either uses up one free step or adds Const.MoveActionPower.
                // With 2 free steps and 5 positions, indices 0 and 2 are free, index 1 is skipped,
                // and 3 and 4 each add the cost, so the sum ends at twice MoveActionPower. The
                // counter keeps going below zero, which is harmless because the test is <= 0.
                if (i != 1)
                {
                    if (moveActionNotCostActionPowerTimes-- <= 0)
                    {
                        actionPowerSum += Const.MoveActionPower;
                    }
                }

                // The sum only grows, so once a tile is unreachable every later tile is too.
                bool isReachable = actionPowerSum <= actionPower;

                GameObject prefab = null;
                Pos2d dir;
                bool shouldFlip = false;
                var pos = path[i];
                if (i == 0)
                {
                    // 起点
                    prefab = isReachable ? myStartPrefab : myNotReachableStartPrefab;
                    // The start tile faces its first step, so this needs a second position in the
                    // path.
                    dir = path[i + 1] - pos;
                }
                else if (i == path.Count - 1)
                {
                    // 终点
                    prefab = isReachable ? myEndPrefab : myNotReachableEndPrefab;
                    var prevPos = path[i - 1];
                    dir = pos - prevPos;
                }
                else
                {
                    var prevPos = path[i - 1];
                    var nextPos = path[i + 1];
                    var firstStep = pos - prevPos;
                    var secondStep = nextPos - pos;
                    // The same step in and out means there is no turn at this tile.
                    if (firstStep == secondStep)
                    {
                        // 直线
                        prefab = isReachable ? myStraightPrefab : myNotReachableStraightPrefab;
                        dir = firstStep;
                    }
                    else
                    {
                        // 拐弯
                        prefab = isReachable ? myCornorPrefab : myNotReachableCornorPrefab;
                        dir = firstStep;
                        // These four pairs are the turns from Forward to Left and on round the
                        // same way. The corner prefab is mirrored on X for them and used as-is for
                        // the opposite turns, such as Forward then Right.
                        if (firstStep == Pos2d.Forward && secondStep == Pos2d.Left
                            || firstStep == Pos2d.Left && secondStep == Pos2d.Back
                            || firstStep == Pos2d.Back && secondStep == Pos2d.Right
                            || firstStep == Pos2d.Right && secondStep == Pos2d.Forward
                            )
                        {
                            shouldFlip = true;
                        }
                    }
                }

                Vector3 scale = Vector3.one;
                if (shouldFlip)
                {
                    scale = new Vector3(-1, 1, 1);
                }
                // Yaw about world up: Forward keeps 0, Right 90, Back 180, Left 270.
                float y = 0;
                if (dir == Pos2d.Right)
                {
                    y = 90;
                }
                else if (dir == Pos2d.Back)
                {
                    y = 180;
                }
                else if (dir == Pos2d.Left)
                {
                    y = 270;
                }

                var tile = GameObject.Instantiate(prefab);
                tile.transform.SetParent(pathObj.transform);
                tile.transform.position = ground.GridToPos(pos);
                tile.transform.rotation = Quaternion.AngleAxis(y, Vector3.up);
                tile.transform.localScale = scale;
                // Activated explicitly so tiles show even when the prefab itself is stored
                // inactive.
                tile.SetActive(true);
            }
        }

        // 创建目标物体
        if (target != null)
        {
            var infos = target.Component.GetStateBehaviourComponents();
            // The stage's action cost is added only when it has exactly one state behaviour
            // component whose info is set; otherwise the marker is judged on move cost alone.
            if(infos.Count == 1 && infos[0].Item1._Info != null)
            {
                actionPowerSum += (infos[0].Item1._Info as StageBehaviourComponentInfo).GetStageBehInfo(infos[0].Item2).ActionPower;
            }
            var entity = GameObject.Instantiate(actionPowerSum <= actionPower ? myEntityPrefab : myNotReachableEntityPrefab);
            entity.transform.SetParent(pathObj.transform);
            // The marker goes on the interactive cell when one is given, else on the target's own
            // grid position.
            entity.transform.position = ground.GridToPos(interactivePos.HasValue ? interactivePos.Value : target.myGridTransform.Component.Pos);
            entity.transform.rotation = Quaternion.identity;
            entity.transform.localScale = Vector3.one;
            entity.SetActive(true);
        }

        return pathObj;
    }
}
