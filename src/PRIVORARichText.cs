/*
 * Shows inline images inside a UI Text. Start makes an "_imgs_" child to hold them, hooks reset to
 * the Text's layout changes and starts enumReset. enumReset turns each sprite tag into one
 * placeholder character, waits for layout, then adds one Image per tag centred on its placeholder
 * glyph. reset later moves the images back onto their glyphs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJson;
using System.Collections;

public class PRIVORARichText : MonoBehaviour
{
    private Text text_;
    private Transform imgParent_;

    /// <summary>
    /// Converts text generator pixels to local units; it is 0 until enumReset has passed its wait,
    /// so a reset before that puts every image at this object's origin.
    /// </summary>
    private float unitsPerPixel_;

    public void Start()
    {
        GameObject imgs = new GameObject("_imgs_");
        imgs.transform.SetParent(transform, false);
        imgParent_ = imgs.transform;

        text_ = GetComponent<Text>();
        text_.RegisterDirtyLayoutCallback(reset);

        initImageItems();
    }

    public void reset()
    {
        var vets = text_.cachedTextGenerator.verts;
        var items = imgParent_.GetComponentsInChildren<PRIVORARichTextSprite>();

        foreach (PRIVORARichTextSprite item in items)
        {
            int index = item.item.positionIndex;
            // Each glyph owns four vertices, so glyph i uses verts 4i to 4i+3 and corners 4i and
            // 4i+2 are opposite; for i = 3 that is verts 12 and 14, whose midpoint is the glyph's
            // centre.
            if ((index * 4 + 2) < vets.Count)
            {
                Vector3 lt = vets[index * 4].position;
                Vector3 rb = vets[index * 4 + 2].position;

                Vector3 ccp = ((lt + rb) / 2f) * unitsPerPixel_;

                item.transform.position = transform.TransformPoint(ccp);
            }
        }
    }

    public void initImageItems()
    {
        StartCoroutine(enumReset());
    }

    private IEnumerator enumReset()
    {
        var p = PRIVORARichTextParagraph.create(text_.text);
        if (p == null)
        {
            yield break;
        }

        text_.text = p.text;

        // Waits so the Text can rebuild its vertices for the replaced text before they are read.
        yield return new WaitForEndOfFrame();

        TextGenerator gene = text_.cachedTextGenerator;
        unitsPerPixel_ = 1.0f / text_.pixelsPerUnit;

        var vets = gene.verts;

        TextGenerationSettings set = text_.GetGenerationSettings(Vector2.zero);
        float defSize = text_.cachedTextGenerator.GetPreferredWidth("〇", set);
        defSize *= unitsPerPixel_;

        for (int spriteIndex = 0; spriteIndex < p.sprites.Length; spriteIndex++)
        {
            var spr = p.sprites[spriteIndex];
            var img = createImg(spr);

            int index = spr.positionIndex;

            // Images are never narrower than the placeholder glyph; an item without size= holds -1
            // and so takes that width.
            var size = spr.size > defSize ? spr.size : defSize;
            img.rectTransform.sizeDelta = new Vector2(size, size);

            // As in reset, sprites past the generated vertices keep their current position.
            if ((index * 4 + 2) < vets.Count)
            {
                Vector3 lt = vets[index * 4].position;
                Vector3 rb = vets[index * 4 + 2].position;

                Vector3 ccp = ((lt + rb) / 2f) * unitsPerPixel_;

                img.rectTransform.position = transform.TransformPoint(ccp);
            }
        }
    }

    private Image createImg(PRIVORARichTextItem item)
    {
        Sprite sp = CMM.current.ui.createSprite(item.path);
        GameObject child = new GameObject()
        {
            name = item.path
        };
        child.transform.SetParent(imgParent_, false);

        var img = child.AddComponent<Image>();
        img.sprite = sp;

        var s = child.AddComponent<PRIVORARichTextSprite>();
        s.item = item;

        return img;
    }
}
