/*
 * The one-argument form fixes the info type to EcComponentInfo; both forms give status components
 * lazy, cached access to the sibling MyStatus on the same object.
 */
using UnityEngine;
using Common;

public class MyStatusBase<T> : MyStatusBase<T,EcComponentInfo> where T : EcComponent
{
}

public class MyStatusBase<T,TInfo> : MyComponent<T,TInfo> where T : EcComponent where TInfo : EcComponentInfo
{
    private MyStatus _myStatus;
    public MyStatus myStatus
    {
        get
        {
            if(_myStatus == null)
            {
                _myStatus = GetComponent<MyStatus>();
            }
            return _myStatus;
        }
    }
}
