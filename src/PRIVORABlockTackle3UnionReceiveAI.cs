/*
 * Same animation and hit time as variant 2, with ratio 0.6793.
 */
using UnityEngine;

public class PRIVORABlockTackle3UnionReceiveAI : PRIVORABlockTackleUnionReceiveAI
{

    public PRIVORABlockTackle3UnionReceiveAI()
    {
        level++;
        ratio = 0.6793f;
        stateName = "Obstruct3ForBlockTackle";
		hitTime = 0.767f;
    }
}
