/*
 * Variant playing Obstruct2 with a 0.5 s hit time and ratio 0.6796.
 */
using UnityEngine;

public class PRIVORABlockTackle6UnionReceiveAI : PRIVORABlockTackleUnionReceiveAI
{

    public PRIVORABlockTackle6UnionReceiveAI()
    {
        level++;
        ratio = 0.6796f;
        stateName = "Obstruct2ForBlockTackle";
		hitTime = 0.5f;
    }
}
