/*
 * A table row holding one character string for the forbidden club name list.
 */
using UnityEngine;

public class PRIVORAForbidClubName : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string character;
}
