/*
 * Table row holding six integer values, level1 through level6, one column per level.
 */
using UnityEngine;

public class PRIVORACardFIFAAbility : PRIVORATableEnity {
    [PRIVORATableCol]
    public int level1;
    [PRIVORATableCol]
    public int level2;
    [PRIVORATableCol]
    public int level3;
    [PRIVORATableCol]
    public int level4;
    [PRIVORATableCol]
    public int level5;
    [PRIVORATableCol]
    public int level6;
}
