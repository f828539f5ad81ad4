/*
 * Binds the random-state stage result component and its info; adds no behaviour.
 */
using Common;

public class MyStageResultRandomState : MyComponent<StageResultRandomStateComponent, StageResultRandomStateComponentInfo>
{
}
