/*
 * A push shot typed as initiative, one level above its base.
 */
using UnityEngine;

public class PRIVORAPushShootSkillAI : PRIVORAPushShootAI
{
	public PRIVORAPushShootSkillAI()
	{
		ratio = 0.331f;
		level++;
        type = DFCAIType.Initiative;
	}
}
