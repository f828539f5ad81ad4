/*
 * Binds the self-state-update stage result component and info; adds no behaviour.
 */
using Common;

public class MyStageResultSelfStateUpdate : MyComponent<StageResultSelfStateUpdateComponent, StageResultSelfStateUpdateComponentInfo>
{}
