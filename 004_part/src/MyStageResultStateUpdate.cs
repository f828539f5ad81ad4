/*
 * Binds the state-update stage result component; adds no behaviour of its own.
 */
using UnityEngine;
using Common;

public class MyStageResultStateUpdate : MyComponent<StageResultStateUpdateComponent>
{
}
