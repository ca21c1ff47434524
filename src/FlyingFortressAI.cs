/*
 * Behaves like AirRaidWarningAI, but with its ratio raised by 0.13.
 */
using UnityEngine;

public class FlyingFortressAI : AirRaidWarningAI
{
	public FlyingFortressAI()
	{
		this.ratio += 0.13f;
	}
}
