/*
 * Inspector slot holding one Font, so a prefab can carry a reference to it.
 */
using UnityEngine;

/// <summary>
/// 字体代理：Resources/FontProxy/下的预制体，ResourceManager.LoadFont按名字取出它引用的字体
/// </summary>
public class FontProxy : MonoBehaviour
{
    public Font myFont;
}
