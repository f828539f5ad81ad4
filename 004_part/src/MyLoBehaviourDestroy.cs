/*
 * Binds LoBehaviourDestroyComponent and its info type to a MyComponent, adding nothing.
 */
using Common;
public class MyLoBehaviourDestroy : MyComponent<LoBehaviourDestroyComponent,LoBehaviourDestroyComponentInfo>
{
}
