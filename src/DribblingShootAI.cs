/*
 * A shoot-while-holding variant one level higher, triggered by activation.
 */
using UnityEngine;

public class DribblingShootAI : ShootWhileHoldingAI
{
    public DribblingShootAI()
    {
        //这是球员带球射门，可改动优先级
        ratio = 0.332f;
        level++;
        type = AIType.ActivateExe;
    }
}
