/*
 * Table row giving a skill cost's consumeMoney and consumeTotal values.
 */
using UnityEngine;

public class CardSkillCost : CCTableEnity
{
    [CCTableCol]
    public int consumeMoney;
    [CCTableCol]
    public int consumeTotal;

}
