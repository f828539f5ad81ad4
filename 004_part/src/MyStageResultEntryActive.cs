/*
 * Binds the entry-active stage result component; adds no behaviour of its own.
 */
using Common;

public class MyStageResultEntryActive : MyComponent<StageResultEntryActiveComponent>
{ }
