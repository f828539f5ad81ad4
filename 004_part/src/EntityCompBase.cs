/*
 * Base for components that run Init once their MyEntity is ready: immediately if it is already
 * initialised, otherwise on its OnInit event.
 */
using UnityEngine;

public class EntityCompBase : MonoBehaviour
{
    public MyEntity myEntity;
    protected virtual void Awake()
    {
        if (myEntity == null)
        {
            myEntity = GetComponent<MyEntity>();
        }
        if (myEntity == null)
        {
            // Without an entity on this object or one set in the inspector, Init never runs.
            return;
        }
        if (myEntity.myInited)
        {
            Init();
        }
        else
        {
            myEntity.OnInit += MyEntity_OnInit;
        }
    }
    protected virtual void OnDestroy()
    {
        if (myEntity != null)
        {
            myEntity.OnInit -= MyEntity_OnInit;
        }
    }

    void MyEntity_OnInit(bool newEntity)
    {
        Init();
    }
    protected virtual void Init() { }
}
