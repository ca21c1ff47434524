/*
 * Coach skill row linking a skill id, resource id and quality id.
 */
using UnityEngine;

public class PRIVORACoachSkill : PRIVORATableEnity {
    [PRIVORATableCol]
    public int skillId;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public int qualityId;
}
