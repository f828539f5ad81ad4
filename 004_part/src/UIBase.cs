using UnityEngine;

/// <summary>
/// UI控件的基类
/// </summary>
public class UIBase : MonoBehaviour
{
    protected virtual void Start()
    {
    }
}
