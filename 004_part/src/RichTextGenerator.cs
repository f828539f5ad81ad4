/*
 * Lays out inline icons and links inside a UI Text. RichTextParser splits myContent into plain
 * text and elements, and each element becomes an Image or Text child. A run of spaces is inserted
 * into the plain text to reserve each child's width. After the final text is generated, each child
 * is placed over its first reserved space using the generator's character widths and line heights.
 * mySpaceOffset counts the characters inserted so far, so a parsed index plus the offset gives the
 * current position.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 支持富文本样式，调整间隔
/// 用于弥补Unity某些场景中的不足
/// </summary>
[RequireComponent(typeof(Text))]
public class RichTextGenerator : UIBehaviour
{
    public Text myText;
    /// <summary>
    /// Optional, but it must carry a Text, since ProcessElement reads one with GetComponent; when
    /// null, a plain overflowing Text with myText's font is built.
    /// </summary>
    public GameObject myLinkTextPrefab;
    /// <summary>
    /// 富文本
    /// </summary>
    public string myContent;
    /// <summary>
    /// 一行最大长度
    /// 默认是Text的宽度
    /// </summary>
    public int myMaxLineWidth;

    //生成器
    TextGenerator myTextGenerator;
    /// <summary>
    /// [1]这些空格会占用位置
    /// 所以要记录偏移量
    /// </summary>
    int mySpaceOffset;
    /// <summary>
    /// Generator pixel values are divided by this to get local layout units.
    /// </summary>
    float myScaleFactor = 1;

    /// <summary>
    /// mySpaceOffset会影响位置偏移需要实时计算
    /// 所有存下普通字符串
    /// 否则重复生成会导致偏移错误
    /// </summary>
    string myProcessContent;
    /// <summary>
    /// 一个空格的长度
    /// </summary>
    float mySpaceWidth = 10;
    /// <summary>
    /// 一行的高度
    /// </summary>
    float myLineHeight = 20;
    /// <summary>
    /// 记录组件和索引的映射
    /// 用于后续再次调整位置
    /// </summary>
    Dictionary<RectTransform, int> myOffsetMap = new Dictionary<RectTransform, int>();

    /// <summary>
    /// Set on resize and consumed in Update, so a resize is rebuilt at most once per frame.
    /// </summary>
    bool myDirty;

    protected override void Awake()
    {
        // myText must be assigned by now. Without horizontal wrapping, int.MaxValue marks
        // unlimited width and switches off all manual wrapping below.
        if (myText.horizontalOverflow != HorizontalWrapMode.Wrap)
        {
            myMaxLineWidth = int.MaxValue;
        }
        Refresh();
    }

    private void Update()
    {
        if (myDirty)
        {
            Refresh();
        }
    }

    [ContextMenu("Refresh")]
    public void Refresh()
    {
        // The old children and offsets are cleared first; otherwise each rebuild would add
        // duplicate icons and keep shifting positions.
        mySpaceOffset = 0;
        foreach (var kvp in myOffsetMap)
        {
            Destroy(kvp.Key.gameObject);
        }
        myOffsetMap.Clear();

        //UI的默认项
        CalculateSpaceWidth();

        //解析富文本
        TextElementGroup group = RichTextParser.ConvertText(myContent);

        // Space width and line height were measured just above; ProcessElement needs both to size
        // icons and count spaces.
        myProcessContent = group.myContent;

        //处理连接和图标
        foreach (TextElement element in group.myElements)
        {
            // Elements come in ascending myStartX, so when each one is handled, the offset already
            // covers every insertion before it.
            ProcessElement(element);
        }

        // The text after the last element is wrapped too.
        TryAppendWrapLine(myProcessContent.Length);

        //装配连接和图标
        LocateElement();

        myDirty = false;
    }

    protected override void OnRectTransformDimensionsChange()
    {
        // Only marks the layout; the rebuild happens in the next Update.
        myDirty = true;
    }

    /// <summary>
    /// 将富文本中的元素
    /// 变换成对UI
    /// 然后进行偏移的记录到容器，等待最后进行定位
    /// </summary>
    /// <param name="element"></param>
    void ProcessElement(TextElement element)
    {
        RectTransform target = null;
        switch (element.myElementType)
        {
            case TextElementType.icon:
                Image image = new GameObject("icon").AddComponent<Image>();
                image.sprite = ResourceManager.Instance.LoadSprite(element.myContent);
                image.SetNativeSize();

                var size = image.rectTransform.sizeDelta;
                // Keeps the aspect ratio at line height, e.g. a 64×32 sprite with fontSize 20
                // becomes 40×20.
                var scale = size.x / size.y;
                image.rectTransform.sizeDelta = new Vector2(myLineHeight * scale, myLineHeight);

                target = image.rectTransform;
                break;
            case TextElementType.link:
                GameObject linkGo = null;

                if(myLinkTextPrefab == null)
                {
                    linkGo = new GameObject();
                    var text = linkGo.AddComponent<Text>();
                    text.font = myText.font;
                    text.horizontalOverflow = HorizontalWrapMode.Overflow;
                    text.verticalOverflow = VerticalWrapMode.Overflow;
                }
                else
                {
                    linkGo = Instantiate(myLinkTextPrefab);
                }

                linkGo.name = "link";
                var linkText = linkGo.GetComponent<Text>();
                linkText.fontSize = myText.fontSize;
                linkText.text = element.myContent;

                var generator = new TextGenerator();
                // A zero extent gives the unwrapped single-line size of the link text.
                var width = generator.GetPreferredWidth(linkText.text, linkText.GetGenerationSettings(Vector2.zero));
                var height = generator.GetPreferredHeight(linkText.text, linkText.GetGenerationSettings(Vector2.zero));
                linkText.rectTransform.sizeDelta = new Vector2(width, height);

                target = linkText.rectTransform;
                break;
            default:
                break;
        }

        if (target != null)
        {
            AppendSpace(element, target);
        }
    }

    void LocateElement()
    {
        //还原给Text解析需要的数据
        myText.text = myProcessContent;
        // The final processed text is generated, so the indices stored in myOffsetMap address
        // textGen.characters directly.
        myTextGenerator = new TextGenerator();
        TextGenerationSettings settings = myText.GetGenerationSettings(myText.rectTransform.sizeDelta);
        myTextGenerator.Populate(myProcessContent, settings);

        foreach (var kvp in myOffsetMap)
        {
            LocateTopLeft(kvp.Value, myText.rectTransform, kvp.Key);
        }
    }

    /// <summary>
    /// 没有触发系统换行时
    /// 手动处理行宽度并用空格撑
    /// 这种换行方式是专门处理链接文本的换行
    /// </summary>
    void TryAppendWrapLine(int length)
    {
        //如果允许横向换行就跳过
        if (myMaxLineWidth == int.MaxValue) return;

        // Searches backwards over the whole prefix; lineStart is the newline itself, so "ab\ncd"
        // with length 5 yields "\ncd".
        int lineStart = length > 0 ? myProcessContent.LastIndexOf("\n", length - 1, length) : -1;
        if (lineStart == -1)
        {
            lineStart = 0;
        }
        string lastLineText = myProcessContent.Substring(lineStart, length - lineStart);
        string fixLine = UGUITextWrapWithWhitespace.WrapLine(lastLineText, myText, myMaxLineWidth, mySpaceWidth);

        if (fixLine.Length > lastLineText.Length)
        {
            myProcessContent = myProcessContent.Replace(lastLineText, fixLine);
            // The padding added by the wrap shifts every later index by the same amount.
            mySpaceOffset += (fixLine.Length - lastLineText.Length);
        }
    }

    string GetLastLineText(int length)
    {
        //如果允许横向换行就跳过
        if (myMaxLineWidth == int.MaxValue) return myProcessContent;

        int lineStart = length > 0 ? myProcessContent.LastIndexOf("\n", length - 1, length) : -1;
        if (lineStart == -1)
        {
            lineStart = 0;
        }
        return myProcessContent.Substring(lineStart, length - lineStart);
    }

    /// <summary>
    /// 追加空格
    /// 空格的数量依赖图标或链接的宽度
    /// </summary>
    /// <returns>
    /// [1] 用于追加结束后的偏移
    /// </returns>
    void AppendSpace(TextElement element, RectTransform child)
    {
        // For example, parsed index 5 after 3 inserted characters sits at 8.
        int elementStart = element.myStartX + mySpaceOffset;
        TryAppendWrapLine(elementStart);
        // Wrapping above may have inserted characters, so the start is recomputed from the new
        // offset.
        elementStart = element.myStartX + mySpaceOffset;

        //计算最近一行的长度
        var lastLineLength = UGUIText.CalculatePrintedSize(GetLastLineText(elementStart), myText.fontSize + myText.lineSpacing, 1, myText.font, myText.fontSize);

        // If the line plus the child would overflow, e.g. 180 + 40 against a limit of 200, a
        // newline goes before the child. With int.MaxValue this never triggers.
        if(lastLineLength.x + child.sizeDelta.x > myMaxLineWidth)
        {
            myProcessContent = myProcessContent.Insert(elementStart, "\n");
            mySpaceOffset++;
        }

        int childStart = element.myStartX + mySpaceOffset;

        // Rounded up so the spaces cover the child, e.g. a width of 45 with 10-wide spaces gives
        // 5.
        int spaceLength = Mathf.CeilToInt(child.sizeDelta.x / mySpaceWidth);
        mySpaceOffset += spaceLength;   //[1]
        // The child is keyed to the index of its first space, which LocateElement later turns into
        // a position.
        myOffsetMap[child] = childStart;
        for (int i = 0; i < spaceLength; i++)
        {
            myProcessContent = myProcessContent.Insert(childStart, " ");
        }
    }

    void LocateTopLeft(int startX, RectTransform root, RectTransform child)
    {
        // Positions are relative to the Text's centre, so the top-left corner is half the size up
        // and left. The added half width puts a centre-pivoted child's left edge at the character.
        child.SetParent(root, false);
        Vector3 topLeft = new Vector3(-root.sizeDelta.x / 2, root.sizeDelta.y / 2);
        child.transform.localPosition = topLeft + GetTextPos(startX, myTextGenerator) + new Vector3(child.sizeDelta.x / 2, 0);
    }

    void CalculateSpaceWidth()
    {
        if (myText == null) return;

        TextGenerationSettings settings = myText.GetGenerationSettings(myText.rectTransform.sizeDelta);
        myScaleFactor = settings.scaleFactor;

        TextGenerator generator = new TextGenerator();
        // A space is measured as the difference between " s" and "s", so it is measured next to a
        // visible glyph, then divided into layout units.
        mySpaceWidth = generator.GetPreferredWidth(" s", myText.GetGenerationSettings(Vector3.zero)) - generator.GetPreferredWidth("s", myText.GetGenerationSettings(Vector3.zero));
        mySpaceWidth /= myScaleFactor;
        // Line height is taken as the font size, not the generated line height.
        myLineHeight = myText.fontSize;
    }

    Vector3 GetTextPos(int charIndex, TextGenerator textGen)
    {
        var currentY = 0f;
        // Walks the lines, adding up negative y; the match is the line whose index range contains
        // charIndex, or else the last line.
        for (int i = 0; i < textGen.lines.Count; i++)
        {
            UILineInfo info = textGen.lines[i];
            if (i == textGen.lines.Count - 1 || (charIndex >= info.startCharIdx && charIndex < textGen.lines[i + 1].startCharIdx))
            {
                Vector3 pos = new Vector3(0, currentY, 0);
                for (int j = info.startCharIdx; j < charIndex;)
                {
                    // Tags from '<' to the next '>' add no width; an unmatched '<' is counted as a
                    // normal character.
                    if (myProcessContent[j] == '<')
                    {
                        int endPos = myProcessContent.IndexOf('>', j);
                        if(endPos != -1)
                        {
                            j = endPos + 1;
                            continue;
                        }
                    }
                    pos.x += textGen.characters[j].charWidth;
                    j++;
                }
                //Y在中间基础上往下移动半行
                pos.y -= info.height / myText.lineSpacing / 2;
                return  pos / myScaleFactor;
            }
            currentY -= info.height;
        }
        // Reached only when the generator has no lines.
        return Vector3.zero;
    }

    /// <summary>
    /// Debug helper that logs the source, the plain content and each element's type, content and
    /// startX as one message.
    /// </summary>
    void PrintGroup(string source, TextElementGroup group)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine(source);
        builder.AppendLine(group.myContent);
        foreach (var element in group.myElements)
        {
            var content = element.myElementType + ":" + element.myContent;
            builder.AppendLine(content);
            builder.AppendLine("startX:" + element.myStartX);
        }
        builder.AppendLine();
        Debug.Log(builder);
    }
}
