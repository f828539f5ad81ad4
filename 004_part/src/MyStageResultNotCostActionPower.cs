/*
 * Binds the not-cost-action-power stage result component and info; adds no behaviour.
 */
using Common;

public class MyStageResultNotCostActionPower : MyComponent<StageResultNotCostActionPowerComponent, StageResultNotCostActionPowerComponentInfo>
{ }
