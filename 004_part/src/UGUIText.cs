/*
 * Static helpers that measure how much space a string takes in a UGUI Text, after removing
 * rich-text tags with StripSymbols. GetSize asks a TextGenerator for the preferred size, adds a
 * fixed width for each trailing space and divides by the scale factor. CalculatePrintedSize
 * instead adds up glyph advances from the font one character at a time and starts a new line at
 * each newline.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 给UGUI的Text组件使用的工具类
/// </summary>
public class UGUIText
{
    /// <summary>  
    /// 获取文字大小，带空格处理。因为U3D自带的text.preferredWidth 对文字尾部的空格处理有缺陷  
    /// </summary>  
    /// <returns>The size.</returns>  
    /// <param name="text">Text.</param>  
    /// <param name="content">Content.</param>  
    /// <param name="spaceWidth">Space width.</param>  
    public static Vector2 GetSize(Text text, string content, float spaceWidth = 10)
    {
        // This setting is kept for its scaleFactor in the final division; the width and height
        // calls build their own settings from the same sizeDelta.
        TextGenerationSettings setting = text.GetGenerationSettings(text.rectTransform.sizeDelta);
        //过滤富文本  
        content = StripSymbols(content);

        TextGenerator generator = new TextGenerator();

        float width = generator.GetPreferredWidth(content, text.GetGenerationSettings(text.rectTransform.sizeDelta));
        float height = generator.GetPreferredHeight(content, text.GetGenerationSettings(text.rectTransform.sizeDelta));

        // Counts only the run of spaces at the end: for "ab  " the loop counts two spaces, then
        // breaks at 'b', so the width grows by 2 * spaceWidth.
        int spaceCount = 0;
        //尾部空格的数量  
        for (int i = content.Length - 1; i >= 0; i--)
        {
            if (content[i] != 32)
            {
                break;
            }

            if (content[i] == 32)
            {
                spaceCount++;
            }
        }

        // Example: width 200, one trailing space, spaceWidth 10 and scale 2 give x = (200 + 10) /
        // 2 = 105.
        return new Vector2((width + spaceCount * spaceWidth) / setting.scaleFactor, height / setting.scaleFactor);
    }

    /// <summary>  
    /// 滤掉文本中的富文本标记  
    /// </summary>  
    /// <returns>The symbols.</returns>  
    /// <param name="text">Text.</param>  
    public static string StripSymbols(string text)
    {
        // start tracks the latest '<'; a later '<' replaces it. So "a<b<c>" loses only "<c>" and
        // becomes "a<b", and a '>' with no earlier '<' is kept.
        int start = -1;
        if (text != null)
        {
            int index = 0;
            int count = text.Length;
            while (index < count)
            {
                char character = text[index];
                if (character == '<')
                {
                    start = index;
                }
                else if (character == '>' && start != -1)
                {
                    // Removes everything from '<' through '>' inclusive, then resumes at start
                    // because the following characters have shifted into that position; "x<b>y"
                    // becomes "xy".
                    text = text.Remove(start, index - start + 1);
                    index = start;
                    count = text.Length;
                    start = -1;
                    continue;
                }
                ++index;
            }
        }
        return text;
    }

    /// <summary>  
    /// 获取字符宽度  
    /// </summary>  
    /// <returns>The glyph width.</returns>  
    /// <param name="font">Font.</param>  
    /// <param name="ch">Ch.</param>  
    /// <param name="prev">Previous.</param>  
    /// <param name="fontSize">Font size.</param>  
    public static float GetGlyphWidth(Font font, int ch, int prev, int fontSize)
    {
        // Returns the glyph's advance at fontSize, rounded, or 0 when GetCharacterInfo finds no
        // info for that character.
        CharacterInfo info;
        if (font.GetCharacterInfo((char) ch, out info, fontSize))
        {
            return Mathf.Round(info.advance);
        }

        return 0;
    }

    public static Vector2 CalculatePrintedSize(Text text)
    {
        // Line height is fontSize times lineSpacing: 24 and 1 give 24. Each glyph gets 1 extra unit
        // of spacing.
        return CalculatePrintedSize(text.text,
            text.fontSize * text.lineSpacing, 1, text.font, text.fontSize);
    }

    /// <summary>
    /// Walks the tag-stripped text and advances a cursor by each glyph's width plus finalSpacingX,
    /// starting a new line at '\n'. Returns the widest line and the total height, or (0, 0) for
    /// null or empty text.
    /// </summary>
    public static Vector2 CalculatePrintedSize(string text, float finalLineHeight, int finalSpacingX, Font font,
        int fontSize)
    {
        Vector2 result = Vector2.zero;

        if (!string.IsNullOrEmpty(text))
        {
            text = StripSymbols(text);

            // Requests every glyph into the font texture before the loop, so that GetGlyphWidth
            // can read their character info.
            font.RequestCharactersInTexture(text, fontSize);
            float cursorX = 0f, cursorY = 0f, maxX = 0;
            int textLength = text.Length;
            int curChar = 0, prevChar = 0;
            for (int i = 0; i < textLength; i++)
            {
                curChar = text[i];
                if (curChar == '\n')
                {
                    if (cursorX > maxX) maxX = cursorX;
                    cursorX = 0f;
                    cursorY += finalLineHeight;
                }
                else if (curChar >= 32)
                {
                    // Control characters other than '\n' add nothing. A glyph that reports width 0
                    // adds no spacing and does not become prevChar.
                    float glyphWidth = GetGlyphWidth(font, curChar, prevChar, fontSize);
                    if (glyphWidth != 0)
                    {
                        glyphWidth += finalSpacingX;
                        cursorX += glyphWidth;
                        prevChar = curChar;
                    }
                }
            }
            // Spacing follows every glyph, so the last line drops one trailing finalSpacingX; "ab"
            // with advances 10 and 12 and spacing 1 gives cursorX 24 and width 23.
            result.x = (cursorX > maxX) ? cursorX - finalSpacingX : maxX;
            // Height is one line per '\n' plus one more: two newlines with line height 24 give 72.
            result.y = cursorY + finalLineHeight;
        }
        return result;
    }
}
