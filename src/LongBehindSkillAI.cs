/*
 * Reuses the long-ball skill unchanged except for a different ratio value.
 */
using UnityEngine;

public class LongBehindSkillAI : LongBallSkillAI
{
	public LongBehindSkillAI()
	{
		ratio = 0.11171f;
	}
}
