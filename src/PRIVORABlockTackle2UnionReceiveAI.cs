/*
 * Block-tackle receive variant that plays Obstruct3, hits at 0.767 s, with ratio 0.6792.
 */
using UnityEngine;

public class PRIVORABlockTackle2UnionReceiveAI : PRIVORABlockTackleUnionReceiveAI
{

    public PRIVORABlockTackle2UnionReceiveAI()
    {
        level++;
        ratio = 0.6792f;
        stateName = "Obstruct3ForBlockTackle";
        hitTime = 0.767f;
    }
}
