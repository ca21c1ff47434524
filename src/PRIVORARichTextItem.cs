/*
 * Parses sprite tags such as <sprite=path size=n/> out of a string, replacing each with the single
 * placeholder character and recording the image path, the optional size and where the placeholder
 * ends up in the new text.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

[Serializable]
public class PRIVORARichTextItem
{
    public string path;
    public int positionIndex;
    public int size = -1;
}

public class PRIVORARichTextParagraph
{
    public const string ReplaceChar = "〇";

    public string text { get; private set; }
    public PRIVORARichTextItem[] sprites { get; private set; }

    private PRIVORARichTextParagraph() { }

    public static PRIVORARichTextParagraph create(string str)
    {
        Regex reg = new Regex("<sprite=(?<path>[^\\s>]+)\\s*(size=(?<size>\\d+))*[^>/]*/>", RegexOptions.IgnoreCase);
        MatchCollection col = reg.Matches(str);
        if (col.Count == 0)
        {
            // Text with no tags gives null, and PRIVORARichText then leaves the text unchanged and
            // adds no images.
            return null;
        }

        PRIVORARichTextParagraph p = new PRIVORARichTextParagraph();

        List<PRIVORARichTextItem> items = new List<PRIVORARichTextItem>();

        int added = 0;
        foreach (Match m in col)
        {
            PRIVORARichTextItem item = new PRIVORARichTextItem();

            if (m.Groups["size"].Length > 0)
            {
                item.size = Int32.Parse(m.Groups["size"].Value);
            }

            item.path = m.Groups["path"].Value;
            // Every earlier tag shrank to one character, so its length minus one is subtracted: in
            // "ab<sprite=x/>cd<sprite=y/>" the tags at 2 and 15 become placeholders at 2 and 5.
            item.positionIndex = m.Index - added;
            items.Add(item);

            added += m.Length - 1;
        }

        p.text = reg.Replace(str, ReplaceChar);
        p.sprites = items.ToArray();
        return p;
    }
}
