/*
 * Sets level 200, trigger ratio 0.1118 and initiative type on top of the shoot-while-holding AI.
 */
using DG.Tweening;
using UnityEngine;

public class PRIVORAAnInspiredPassageAI : PRIVORAShootWhileHoldingAI
{
    #region Constructors

    public PRIVORAAnInspiredPassageAI()
    {
        level = 200;
        ratio = 0.1118f;
        type = DFCAIType.Initiative;
    }
    #endregion
}
