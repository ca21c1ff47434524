/*
 * City match row with a name, resource ids for name, icon and chat, and min and max integers.
 */
using UnityEngine;

public class PRIVORACityMatchData : PRIVORATableEnity {
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int nameResId;
    [PRIVORATableCol]
    public int iconResId;
    [PRIVORATableCol]
    public int chatResId;
    [PRIVORATableCol]
    public int min;
    [PRIVORATableCol]
    public int max;
}
