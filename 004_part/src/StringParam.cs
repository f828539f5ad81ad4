/*
 * Holds a single string in Param and creates a CSLeaker for itself in Awake.
 */
using UnityEngine;

/// <summary>
/// 用于存储单个string类型的数据
/// </summary>
public class StringParam : MonoBehaviour
{
    public string Param;

    protected CSLeaker __leaker;
    
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }
}
