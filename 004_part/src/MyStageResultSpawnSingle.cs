/*
 * Binds the spawn-single stage result component; adds no behaviour of its own.
 */
using Common;

public class MyStageResultSpawnSingle : MyComponent<StageResultSpawnSingleComponent>
{
}
