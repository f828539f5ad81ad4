/*
 * Base for scene components that mirror the data components of an entity. MyEntity calls Bind so
 * each component fetches its data component of type T, then Init, then Run only for new entities.
 * On removal it calls OnFadeOut, OnBeforeRemove and OnRemove. The generic form keeps the bound
 * data in Component and reads Info from it, while EditorInfo holds separately assigned editor
 * data.
 */
using UnityEngine;
using Common;

public class MyComponent : MonoBehaviour
{
    protected MyEntity _myEntity;
    public MyEntity myEntity
    {
        get
        {
            // Looked up once and cached; the container and transform accessors below all go
            // through this entity.
            if(_myEntity == null)
            {
                _myEntity = GetComponent<MyEntity>();
            }
            return _myEntity;
        }
    }

    public MyContainer myContainer
    {
        get
        {
            return myEntity.myContainer;
        }
    }

    public MyTransform myTransform
    {
        get
        {
            return myEntity.myTransform;
        }
    }

    public MyGridTransform myGridTransform
    {
        get
        {
            return myEntity.myGridTransform;
        }
    }

    public virtual void Bind()
    {

    }

    public virtual void Init(bool newEntity)
    {

    }

    public virtual void Run()
    {

    }

    public virtual EcComponentInfo GetEditorInfo()
    {
        return null;
    }

    //进入编辑模式
    public virtual void EnterEditorMode()
    {

    }
    //退出编辑模式
    public virtual void ExitEditorMode()
    {

    }
    //编辑模式生成对象
    public virtual bool GenerateFromScene()
    {
        return false;
    }

    public virtual EcComponent GetEcComponent()
    {
        return null;
    }

    //淡出
    public virtual void OnFadeOut()
    {

    }

    //移除通知，EcContainer调用
    public virtual void OnBeforeRemove(MySerializable userData)
    {

    }

    //移除通知，EcContainer调用
    public virtual void OnRemove(MySerializable userData)
    {

    }
}

/// <summary>
/// Shorthand for components whose data uses the plain EcComponentInfo type.
/// </summary>
public class MyComponent<T> : MyComponent<T, EcComponentInfo>
    where T : EcComponent
{

}

public class MyComponent<T, TInfo> : MyComponent
    where T : EcComponent
    where TInfo : EcComponentInfo
{
    public TInfo EditorInfo;

    public T Component;

    public override EcComponentInfo GetEditorInfo()
    {
        return EditorInfo;
    }

    public TInfo Info
    {
        get
        {
            // Casts the bound component's info to TInfo, so it only works after Bind has set
            // Component.
            return (TInfo)Component._Info;
        }
    }

    public override EcComponent GetEcComponent()
    {
        return Component;
    }

    protected virtual void Awake()
    {
        
    }

    public override void Bind()
    {
        // Must run before Init, since InitImpl and Info both read Component.
        Component = myEntity.Entity.GetComponent<T>();
    }

    public override void Init(bool newEntity)
    {
        try
        {
            // An exception from a subclass's init is logged with the entity's class id and type,
            // so the entity's other components still get initialized.
            InitImpl(newEntity);
        }
        catch (System.Exception e)
        {
            LogUtils.Exception(e, string.Format("MyComponent init exception, EntityClassId:{0}, type:{1}", myEntity.Entity.ClassId, GetType().ToString()));
        }
    }

    protected virtual void InitImpl(bool newEntity)
    {

    }

    protected virtual void OnDestroy()
    {
        
    }
}
