/*
 * Inserts line breaks into a string so it fits the width of a UGUI Text, and splits the result
 * into pages that fit its height. GetWrapText normalizes newlines and wraps each line with
 * WrapLine, which measures one character at a time through UGUIText.GetSize and copies recognized
 * rich-text tags through without measuring them. GetWrapPages groups the wrapped lines by how many
 * fit the rect height. ProcessPageTag then closes any tags left open at the end of each page and
 * reopens them at the start of the next.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Mars.Core;

/// <summary>
/// 这是一个通过修改text组件的text对text组件进行自动换行处理的类,
/// 对于中文的自动换行处理效果较好，外语和空格有问题,
/// 空格只是不会被处理，但中文与空格混合的情况居然没问题！
/// 1.调用GetWrapText处理需要自动换行的文本;
/// 2.调用GetWrapPages处理翻页;
/// </summary>
public static class UGUITextWrapWithWhitespace
{
    /// <summary>
    /// Used both to split the input and to join the output, so the results use the platform
    /// newline.
    /// </summary>
    static string _newLine = Environment.NewLine;

    public class TagData
    {
        public string tagName;
        public string tagValue;
    }

    /// <summary>
    /// 为text设置有换行的文本,带空格!
    /// </summary>
    /// <param name="context">文本内容</param>
    /// <param name="text">目标文本控件</param>
    /// <returns></returns>
    public static string GetWrapText(string context, Text text)
    {
        // "\r\n" becomes "\n" first so the second Replace cannot turn it into "\r\r\n"; then every
        // "\n" becomes _newLine.
        context = context.Replace("\r\n", "\n").Replace("\n", _newLine);

        string[] lines = StringUtil.ExplodeString(context, _newLine);

        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = WrapLine(lines[i], text);
        }

        context = StringUtil.ImplodeString(lines, _newLine);
        return context;
    }

    /// <summary>
    /// 为text设置换行的文本,带空格!
    /// </summary>
    /// <param name="context">文本内容</param>
    /// <param name="text">目标文本控件</param>
    /// <returns></returns>
    public static string[] GetWrapPages(string context, Text text)
    {
        context = GetWrapText(context, text);

        List<string> lines = StringUtil.ExplodeString(context, _newLine).ToList();

        Canvas canvas = text.GetComponentInParent<Canvas>();

        TextGenerator generator = new TextGenerator();
        TextGenerationSettings setting = text.GetGenerationSettings(Vector2.zero);

        // The preferred height of an empty string gives one line's height in canvas units.
        // maxLines is how many such lines fit the rect: 300 high at 30 per line gives 10.
        int singleLineHeight = (int) (generator.GetPreferredHeight("", setting) / canvas.scaleFactor);

        int maxLines = (int) text.rectTransform.sizeDelta.y / singleLineHeight;

        int length = lines.Count;

        List<string> pages = new List<string>();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            sb.AppendLine(lines[i]);

            // A page closes after every maxLines lines and after the last line, so 23 lines with
            // maxLines 10 give pages of 10, 10 and 3. AppendLine ends every line, the last one
            // included, with a line terminator.
            if ((i + 1) % maxLines == 0 || i == length - 1)
            {
                string pageText = sb.ToString();
                pages.Add(pageText);
                sb.Length = 0;
            }
        }

        // Runs after paging so that tags cut by a page boundary are closed and reopened on each
        // page.
        ProcessPageTag(pages);

        return pages.ToArray();
    }

    /// <summary>
    /// 为某行设置换行的文本，带空格
    /// </summary>
    /// <param name="line"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string WrapLine(string line, Text text, int splitLineWidth, float spaceWidth = 10)
    {
        // A line already narrower than splitLineWidth comes back unchanged; otherwise it is
        // rebuilt character by character.
        if (splitLineWidth > UGUIText.GetSize(text, line, spaceWidth).x)
        {
            return line;
        }

        StringBuilder sb = new StringBuilder();
        int charLength = line.ToCharArray().Length;
        int lineWidth = 0;
        string tag;

        for (int i = 0; i < charLength;)
        {
            // Recognized tags are copied whole and add no width. Any other character, including a
            // '<' that does not start a recognized tag, is measured on its own.
            if (FindTag(line, i, out tag) == true)
            {
                if (tag != null)
                {
                    sb.Append(tag);
                    i += tag.Length;
                }
            }
            else
            {
                string word = line[i].ToString();
                i++;

                // Each character is measured by itself; a lone space gets spaceWidth from
                // GetSize's trailing-space count.
                int characterWidth = (int) UGUIText.GetSize(text, word, spaceWidth).x;

                // Breaks before the character that would overflow: with splitLineWidth 100 and 80
                // already used, a 25-wide character starts a new line and lineWidth becomes 25.
                if (lineWidth + characterWidth > splitLineWidth)
                {
                    sb.Append(_newLine);
                    lineWidth = 0;
                }

                sb.Append(word);
                lineWidth += characterWidth;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 为某行设置换行的文本，带空格
    /// </summary>
    /// <param name="line"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    static string WrapLine(string line, Text text, float spaceWidth = 10)
    {
        // The wrap width is the rectTransform width, truncated to an int.
        int splitLineWidth = (int) text.rectTransform.sizeDelta.x;
        return WrapLine(line, text, splitLineWidth, spaceWidth);
    }

    /// <summary>
    /// 找富文本标签
    /// </summary>
    /// <param name="str"></param>
    /// <param name="startIndex"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    static bool FindTag(string str, int startIndex, out string tag)
    {
        tag = null;

        // Only a '<' at startIndex can begin a tag.
        if (str[startIndex] != '<')
        {
            return false;
        }

        // Checks each later '>' and accepts the first substring that is exactly <b>, <i>, </b>,
        // </i> or </color>, or that starts with <color.
        for (int i = startIndex + 1; i < str.Length; i++)
        {
            if (str[i] == '>')
            {
                string tagStr = str.Substring(startIndex, i - startIndex + 1);
                if (tagStr == "<b>" || tagStr == "<i>" || tagStr.StartsWith("<color") || tagStr == "</b>" ||
                    tagStr == "</i>" || tagStr == "</color>")
                {
                    tag = tagStr;
                    return true;
                }
            }
        }


        // Reached when no accepted tag ends after startIndex; tag stays null.
        return false;
    }

    /// <summary>
    /// 将跨页的标签保存起来再下一页打开
    /// </summary>
    /// <param name="pages"></param>
    static void ProcessPageTag(List<string> pages)
    {
        // Tags still open at the end of the current page, in opening order.
        List<TagData> nextPageTagList = new List<TagData>();

        for (int i = 0; i < pages.Count; i++)
        {
            string pageText = pages[i];

            // Prepending from last to first keeps the opening order: with <b> then <color=red>
            // open, the next page starts with "<b><color=red>".
            for (int j = nextPageTagList.Count - 1; j >= 0; j--)
            {
                //在本页开头补上上一页未闭合的头标签
                pageText = nextPageTagList[j].tagValue + pageText;
            }

            // Cleared because the reopened tags are now part of pageText and the scan below finds
            // them again.
            nextPageTagList.Clear();

            int charLength = pageText.ToCharArray().Length;
            string tag;

            for (int j = 0; j < charLength;)
            {
                if (FindTag(pageText, j, out tag) == true)
                {
                    if (tag != null)
                    {
                        j += tag.Length;

                        //如果开头是/
                        if (tag[1] == '/') //找到尾标签
                        {
                            // A closing tag is compared with the most recently opened tag.
                            TagData data = nextPageTagList[nextPageTagList.Count - 1];

                            string v = string.Format("</{0}>", data.tagName);
                            if (tag != v)
                            {
                                // On a mismatch, processing stops; this page and all later pages
                                // stay as they were.
                                return;
                            }

                            nextPageTagList.RemoveAt(nextPageTagList.Count - 1);
                        }
                        else //标记头标签
                        {
                            TagData tagData = new TagData();
                            tagData.tagValue = tag;

                            // The name is the text between '<' and '=' for tags with a value,
                            // otherwise the text between the brackets: "<color=red>" gives "color"
                            // and "<b>" gives "b".
                            int len = tag.IndexOf("=");
                            if (len >= 0)
                            {
                                tagData.tagName = tag.Substring(1, len - 1);
                            }
                            else
                            {
                                tagData.tagName = tag.Substring(1, tag.Length - 2);
                            }

                            nextPageTagList.Add(tagData);
                        }
                    }
                }
                else
                {
                    // Characters that are not tags are skipped one at a time.
                    j++;
                }
            }

            //在每页的结尾处添加“尾部富文本标签”
            for (int j = nextPageTagList.Count - 1; j >= 0; j--)
            {
                // Closes still-open tags innermost first: open <b><color=red> gets "</color></b>"
                // appended. The list is kept so the next page reopens them.
                TagData tagData = nextPageTagList[j];
                pageText = pageText + string.Format("</{0}>", tagData.tagName);
            }

            pages[i] = pageText;
        }
    }
}
