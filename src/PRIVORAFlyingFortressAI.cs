/*
 * Is an air-raid-warning skill variant with its ratio raised by 0.13.
 */
using UnityEngine;

public class PRIVORAFlyingFortressAI : PRIVORAAirRaidWarningAI
{
	public PRIVORAFlyingFortressAI()
		: base()
	{
        ratio += 0.13f;
    }

}
