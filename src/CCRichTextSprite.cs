/*
 * Marks an image with the parsed item that reset uses to place it.
 */
using UnityEngine;

public class CCRichTextSprite : MonoBehaviour
{
    public CCRichTextItem item;
}
