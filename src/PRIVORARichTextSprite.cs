using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

/// <summary>
/// Keeps its PRIVORARichTextItem so reset can find the placeholder glyph again.
/// </summary>
public class PRIVORARichTextSprite : MonoBehaviour
{
    public PRIVORARichTextItem item;
}
