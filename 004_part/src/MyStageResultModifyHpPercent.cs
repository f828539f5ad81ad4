/*
 * Binds the modify-HP-percent stage result component and its info; adds no behaviour.
 */
using Common;

public class MyStageResultModifyHpPercent : MyComponent<StageResultModifyHpPercentComponent, StageResultModifyHpPercentComponentInfo>
{ }
