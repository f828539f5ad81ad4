/*
 * Draws scope markers on the grid for game entities that carry a MyHit component. When the game's
 * container adds such an entity, one prefab copy is placed per scope cell and kept in a list keyed
 * by that entity. When the entity raises its remove event, its markers fade out and the entry is
 * dropped. Markers still held when this object is destroyed are destroyed with it.
 */
using System.Collections.Generic;
using Common;
using Config;
using Config.Parser;
using DG.Tweening;
using UnityEngine;

public class GameGridDisplayManager : GameUIBase
{
    public GameObject myScopePrefab;
    Dictionary<Component, List<GameObject>> myObjs = new Dictionary<Component, List<GameObject>>();

    protected override void Init() {
        GameRoot.Instance.myGame.myContainer.OnEntityAdd+=MyContainer_OnEntityAdd;
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        foreach (var pair in myObjs) {
            foreach (var obj in pair.Value) {
                // Unity-destroyed objects compare equal to null, so markers that are already gone
                // are skipped.
                if (obj != null) {
                    GameObject.Destroy(obj);
                }
            }
        }
    }

    private void MyContainer_OnEntityAdd(MyEntity entity) {
        if (myScopePrefab == null) {
            return;
        }

        var hit = entity.GetComponent<MyHit>();
        if (hit != null) {
            var scopeObjs = new List<GameObject>();
            myObjs.Add(entity,scopeObjs);
            entity.OnRemoveEvent+=Entity_OnRemoveEvent;
            foreach (var scopeCfg in hit.Info.Scope) {
                // Scope positions are relative to the entity, so each is converted to a world grid
                // cell and then to a scene position.
                var newGridPos = hit.myGridTransform.Component.LocalToWorldPos(scopeCfg.Pos);
                var pos = hit.myGridTransform.myGround.GridToPos(newGridPos);
                var scopeObj = GameObject.Instantiate(myScopePrefab,transform);
                scopeObj.transform.position = pos;
                scopeObj.SetActive(true);
                scopeObjs.Add(scopeObj);
            }
        }
    }

    private void Entity_OnRemoveEvent(MyEntity entity) {
        myObjs.TryGetValue(entity, out var scopeObjs);
        foreach (var obj in scopeObjs) {
            obj.GetComponent<SpriteFadeout>().FadeOut();
        }
        myObjs.Remove(entity);
        entity.OnRemoveEvent-=Entity_OnRemoveEvent;
    }
}
