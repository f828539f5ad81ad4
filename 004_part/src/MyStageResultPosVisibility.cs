/*
 * Binds the position-visibility stage result component and its info; adds no behaviour.
 */
using Common;

public class MyStageResultPosVisibility : MyComponent<StageResultPosVisibilityComponent, StageResultPosVisibilityComponentInfo>
{
}
