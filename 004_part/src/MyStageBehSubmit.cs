/*
 * Scene binding for StageBehSubmitComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageBehSubmit : MyComponent<StageBehSubmitComponent, StageBehSubmitComponentInfo>
{
}
