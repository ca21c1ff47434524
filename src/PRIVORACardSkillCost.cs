/*
 * Skill cost row holding consumeMoney and consumeTotal integer columns.
 */
using UnityEngine;


public class PRIVORACardSkillCost : PRIVORATableEnity {
    [PRIVORATableCol]
    public int consumeMoney;
    [PRIVORATableCol]
    public int consumeTotal;
}
