/*
 * Turns content into plain text plus icon elements. Text inside square brackets is removed and
 * recorded as an icon, whose myStartX is the plain-text length at that point; every other
 * character is copied through. Elements keep the order in which they were found, so their myStartX
 * values never decrease.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public enum TextElementType
{
    icon,
    link
}

public class TextElement
{
    /// <summary>
    /// 元素类型
    /// </summary>
    public TextElementType myElementType;
    /// <summary>
    /// 开始位置
    /// </summary>
    public int myStartX;
    /// <summary>
    /// 元素内容
    /// </summary>
    public string myContent;
}

public class TextElementGroup
{
    public List<TextElement> myElements = new List<TextElement>();
    public string myContent;
}

public class RichTextParser
{
    /// <summary>
    /// 转换富文本
    /// 提取成UI Text能解析的格式
    /// </summary>
    public static TextElementGroup ConvertText(string content)
    {
        //创建一组解析对象
        //用于描述主内容
        //和元素的内容
        TextElementGroup group = new TextElementGroup();

        //遍历富文本
        int i = 0;
        TextElement linkElement = null;
        StringBuilder linkBuilder = null;
        StringBuilder contentBuilder = new StringBuilder(); //主内容
        // A null content throws on Length; an empty one yields empty text and no elements.
        while (i < content.Length)
        {
            string text = null;
            //[图标资源]
            if (content[i] == '[' && i + 1 < content.Length && content.IndexOf(']', i + 1) != -1)
            {
                StringBuilder builder = new StringBuilder();
                int j = i + 1;
                bool error = false;
                while (content[j] != ']')
                {
                    builder.Append(content[j]);
                    j++;
                    if (j >= content.Length)
                    {
                        error = true;
                        break;
                    }
                }
                if (!error)
                {
                    //是图标
                    TextElement element = new TextElement();
                    // For example, "ab[coin]c" gives the plain text "abc" and one icon "coin" at
                    // myStartX 2.
                    element.myStartX = contentBuilder.Length;
                    //从Res配置文件中
                    if(!error)
                    {
                        element.myElementType = TextElementType.icon;
                        element.myContent = builder.ToString();
                        group.myElements.Add(element);

                        //跳过Key
                        i = j + 1;
                        continue;
                    }
                }
                else
                {
                    //不满足图标规则
                    //当作普通文本
                    text = "["+builder.ToString()+"]";
                    i = j;
                }
            }
            else
            {
                text = content[i].ToString();
            }

            if (text != null)
            {
                //如果里面是link
                if(linkElement != null)
                {
                    linkBuilder ??= new StringBuilder();
                    linkBuilder.Append(text);
                }
                else
                {
                    contentBuilder.Append(text);
                }
            }
            i++;
        }

        group.myContent = contentBuilder.ToString();

        return group;
    }
}
