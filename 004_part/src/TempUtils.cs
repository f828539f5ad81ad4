/*
 * Plain data holders: one image's name, mapped character, size and texture rect, plus a generic
 * pair.
 */
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class ImageData
{
    public string name;        // 图片名
    public char character;     // 映射字符
    public Vector2 size;       // 宽高
    public Rect uv;            // 贴图坐标
}

public class Tuple<T1, T2>
{
    public T1 item1;
    public T2 item2;
}
