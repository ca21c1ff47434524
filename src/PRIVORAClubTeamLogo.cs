/*
 * Team logo row holding class and resource types, resource id, name, memo, tifo id, line and row
 * values, and quality id.
 */
using UnityEngine;

public class PRIVORAClubTeamLogo : PRIVORATableEnity {
    [PRIVORATableCol]
    public int classType;
    [PRIVORATableCol]
    public int resType;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int tifoId;
    [PRIVORATableCol]
    public int line;
    [PRIVORATableCol]
    public int row;
    [PRIVORATableCol]
    public int qualityId;
}
