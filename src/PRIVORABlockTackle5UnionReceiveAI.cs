/*
 * Variant playing Obstruct1 with a 0.533 s hit time and ratio 0.6795.
 */
using UnityEngine;

public class PRIVORABlockTackle5UnionReceiveAI : PRIVORABlockTackleUnionReceiveAI
{

    public PRIVORABlockTackle5UnionReceiveAI()
    {
        level++;
        ratio = 0.6795f;
        stateName = "Obstruct1ForBlockTackle";
		hitTime = 0.533f;
    }
}
