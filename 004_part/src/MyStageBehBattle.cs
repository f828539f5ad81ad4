/*
 * Scene binding for StageBehBattleComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageBehBattle : MyComponent<StageBehBattleComponent, StageBehBattleComponentInfo>
{
}
