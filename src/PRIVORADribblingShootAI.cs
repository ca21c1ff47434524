/*
 * A shoot-while-holding AI that sets ratio to 0.332, adds one to level and uses type ActivateExe.
 */
using UnityEngine;
using IFix;
using LitJson;

public class PRIVORADribblingShootAI : PRIVORAShootWhileHoldingAI
{
    public PRIVORADribblingShootAI()
    {
        this.ratio = 0.332f;
        this.level++;
        this.type = DFCAIType.ActivateExe;
    }
}
