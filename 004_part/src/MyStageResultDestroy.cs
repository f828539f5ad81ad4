/*
 * Binds the destroy stage result component; adds no behaviour of its own.
 */
using Common;

public class MyStageResultDestroy : MyComponent<StageResultDestroyComponent>
{ }
