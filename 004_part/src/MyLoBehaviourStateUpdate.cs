/*
 * Binds LoBehaviourStateUpdateComponent and its info type to a MyComponent, adding nothing.
 */
using Common;
public class MyLoBehaviourStateUpdate : MyComponent<LoBehaviourStateUpdateComponent,LoBehaviourStateUpdateComponentInfo>
{
}
