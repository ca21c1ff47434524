/*
 * Serializable table row carrying a range for forward velocity.
 */
using UnityEngine;

[System.Serializable]
public class PRIVORABallerFactorData : PRIVORATableEnity
{
	[PRIVORATableCol]
	public PRIVORARangeData forwardVelecityRange;

}
