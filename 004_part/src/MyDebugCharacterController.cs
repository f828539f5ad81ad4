/*
 * Shows the click object only when a MyGameDebugCenter exists; a click makes this entity the debug
 * center's controlled entity.
 */
using UnityEngine;
using Common;

public class MyDebugCharacterController : MyComponent<DebugCharacterControllerComponent>
{
    public GameObject myClickObj;

    private void Start() 
    {
        if(MyGameDebugCenter.Instance != null)
        {
            myClickObj.SetActive(true);
        }
    }

    private void OnClick(Vector3 pos)
    {
        MyGameDebugCenter.Instance.myControlEntity = myEntity;
    }
}
