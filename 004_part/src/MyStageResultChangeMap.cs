/*
 * Binds the change-map stage result component and its info; adds no behaviour.
 */
using Common;

public class MyStageResultChangeMap : MyComponent<StageResultChangeMapComponent, StageResultChangeMapComponentInfo>
{
}
