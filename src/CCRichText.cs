/*
 * Turns sprite tags in a UI Text into images placed over placeholder characters.
 * CCRichTextParagraph parses the text, replaces each tag with one placeholder character and
 * records that character's index. CCRichText then writes the new text, waits for layout and puts
 * an Image at the center of the character's glyph quad. Each image carries a CCRichTextSprite with
 * its item, which reset uses to move the images again whenever the Text layout becomes dirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// This component sets up <sprite="bundlename/path/name"> in a Text mesh
public class CCRichText : MonoBehaviour
{
    UnityEngine.UI.Text text_;//when changed must call reset
    Transform imgParent_;
    float unitsPerPixel_;//可能跟字体大小有关系

    public void Start()
    {
        // create first
        GameObject imgParentGo = new GameObject("_imgs_");
        imgParentGo.transform.SetParent(transform, false);
        imgParent_ = imgParentGo.transform;

        text_ = GetComponent<Text>();
        // This keeps images on their characters after later layout changes; reset only moves
        // images that already exist, so calls before enumReset finishes do nothing.
        text_.RegisterDirtyLayoutCallback(reset);
        initImageItems();
    }

    public void reset()
    {
        IList<UIVertex> verts = text_.cachedTextGenerator.verts;
        CCRichTextSprite[] sprites = imgParent_.GetComponentsInChildren<CCRichTextSprite>();
        foreach (var v in sprites)
        {
            int pIdx = v.item.positionIndex;
            // The generator emits four vertices per character, so character pIdx owns vertices
            // pIdx*4 to pIdx*4+3, and entries 0 and 2 are opposite corners whose midpoint is the
            // center; the check skips characters that have no quad.
            if (pIdx * 4 + 2 < verts.Count)
            {
                Vector3 leftBottom = verts[pIdx * 4].position;
                Vector3 rightTop = verts[pIdx * 4 + 2].position;
                // Vertex positions are in pixels; multiplying by 1/pixelsPerUnit gives local units
                // before converting to world space.
                Vector3 pos = (leftBottom + rightTop) / 2 * unitsPerPixel_;
                v.transform.position = transform.TransformPoint(pos);
            }
        }
    }

    void initImageItems()
    {
        StartCoroutine(enumReset());
    }

    IEnumerator enumReset()
    {
        CCRichTextParagraph para = CCRichTextParagraph.create(text_.text);
        if (para == null)
            yield break;

        text_.text = para.text;

        // wait until layout
        yield return new WaitForEndOfFrame();

        // now we can re layout text, content same
        TextGenerator textGen = text_.cachedTextGenerator;
        unitsPerPixel_ = 1 / text_.pixelsPerUnit;
        IList<UIVertex> verts = textGen.verts;
        TextGenerationSettings settings = text_.GetGenerationSettings(Vector2.zero);
        float defSize = text_.cachedTextGenerator.GetPreferredWidth("〇", settings);
        defSize *= unitsPerPixel_;
        for (int i = 0; i < para.sprites.Length; ++i)
        {
            CCRichTextItem item = para.sprites[i];
            Image img = createImg(item);
            int pIdx = item.positionIndex;
            // Items without a size attribute keep -1, so they take the width of the placeholder
            // glyph.
            float size = item.size > defSize ? item.size : defSize;
            img.rectTransform.sizeDelta = new Vector2(size, size);
            if (pIdx * 4 + 2 < verts.Count)
            {
                Vector3 leftBottom = verts[pIdx * 4].position;
                Vector3 rightTop = verts[pIdx * 4 + 2].position;
                Vector3 pos = (leftBottom + rightTop) / 2 * unitsPerPixel_;
                img.rectTransform.position = transform.TransformPoint(pos);
            }
        }
    }

    Image createImg(CCRichTextItem item)
    {
        Sprite sp = CMM.current.ui.createSprite(item.path);
        GameObject go = new GameObject();
        go.name = item.path;
        go.transform.SetParent(imgParent_, false);
        Image img = go.AddComponent<Image>();
        img.sprite = sp;
        CCRichTextSprite rtImg = go.AddComponent<CCRichTextSprite>();
        rtImg.item = item;
        return img;
    }
}

[Serializable]
public class CCRichTextItem
{
    public string path;
    public int positionIndex;
    public int size = -1;
}

public class CCRichTextParagraph
{
    public const string ReplaceChar = "〇";
    CCRichTextParagraph() { }

    public string text { get; private set; }
    public CCRichTextItem[] sprites { get; private set; }

    public static CCRichTextParagraph create(string str)
    {
        // Matches tags that end in "/>". The path stops at whitespace or '>', and an optional
        // size=digits sets the item's size.
        Regex r = new Regex(@"<sprite=(?<path>[^\s>]+)\s*(size=(?<size>\d+))*[^>/]*/>", RegexOptions.IgnoreCase);
        MatchCollection mc = r.Matches(str);
        if(mc.Count == 0)
            return null;
        
        CCRichTextParagraph textPara = new CCRichTextParagraph();
        List<CCRichTextItem> list = new List<CCRichTextItem>();
        int count = 0;
        foreach(Match it in mc)
        {
            CCRichTextItem item = new CCRichTextItem();
            if(it.Groups["size"].Length > 0)
            {
                int size = int.Parse(it.Groups["size"].Value);
                item.size = size;
            }
            item.path = it.Groups["path"].Value;
            // Each earlier tag shrinks to one character, which shortens later indices by its
            // length minus one; in "ab<sprite=x/>cd<sprite=y/>" the tags at 2 and 15 (the first is
            // 11 long) become indices 2 and 5.
            item.positionIndex = it.Index - count;
            list.Add(item);
            count += it.Length - 1;
        }
        
        textPara.text = r.Replace(str, ReplaceChar);
        textPara.sprites = list.ToArray();
        return textPara;
    }
}
