/*
 * A table row holding one forbidden word entry as a string.
 */
using UnityEngine;

public class PRIVORAForbidWord : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string character;
}
