/*
 * Server data for one armor: its level, experience, quality stage and random attribute bonuses.
 */
using UnityEngine;

public class PRIVORAFreeArmorExtra : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int level;     //等级
    [PRIVORAAsyncResponse]
    public int exp;       //经验
    [PRIVORAAsyncResponse]
    public int quality;   //阶段
    [PRIVORAAsyncResponse]
    public PRIVORARandomAttrs randomAttrs;
}
