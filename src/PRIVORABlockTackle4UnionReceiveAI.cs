/*
 * Variant playing Obstruct4 with a 0.9 s hit time and ratio 0.6794.
 */
using UnityEngine;

public class PRIVORABlockTackle4UnionReceiveAI : PRIVORABlockTackleUnionReceiveAI
{

    public PRIVORABlockTackle4UnionReceiveAI()
    {
        level++;
        ratio = 0.6794f;
        stateName = "Obstruct4ForBlockTackle";
		hitTime = 0.9f;
    }
}
