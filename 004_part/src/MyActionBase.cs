/*
 * Base for action components that sit beside a MyAction on the same GameObject. The two-parameter
 * class caches that MyAction and exposes its apply entity. The one-parameter form fixes the info
 * type to EcComponentInfo.
 */
using Common;
using UnityEngine;

public class MyActionBase<T> : MyActionBase<T, EcComponentInfo> where T : EcComponent
{
}

public class MyActionBase<T, TInfo> : MyComponent<T, TInfo> where T : EcComponent
where TInfo : EcComponentInfo
{
    private MyAction _Action;
    public MyAction myAction
    {
        get
        {
            // Looks the component up again while the cache is null, so a MyAction added later is
            // still found.
            if (_Action == null)
            {
                _Action = GetComponent<MyAction>();
            }

            return _Action;
        }
    }

    public MyEntity myApplyEntity
    {
        get
        {
            // Returns null when no MyAction is present on the GameObject.
            if (myAction == null)
            {
                return null;
            }

            return myAction.myApplyEntity;
        }
    }
}
