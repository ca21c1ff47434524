/*
 * A shot-while-holding AI that only sets its ratio to 0.4.
 */
using UnityEngine;

public class PRIVORAShootAI : PRIVORAShootWhileHoldingAI
{
	public PRIVORAShootAI()
	{
		ratio = 0.400f;
	}
}
