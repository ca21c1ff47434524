/*
 * Skill record whose name, description and level-1 points come from a table, with a level from
 * async responses that starts at 1.
 */
using UnityEngine;

[System.Serializable]
public class PRIVORASkillData : PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	public string name;
	
	[PRIVORATableCol]
	public string description;
	/// <summary>
	/// 当前等级
	/// </summary>
	[PRIVORAAsyncResponse]
	public int level = 1;
	/// <summary>
	/// 1级时的点数
	/// </summary>
	[PRIVORATableCol]
	public int pointsAtLevel1;
	/// <summary>
	/// 当前的点数
	/// </summary>
	public int points
	{
		get
		{
			// Points grow linearly, e.g. 5 points at level 1 and level 3 give 15.
			return pointsAtLevel1 * level;
		}
	}

    public override string ToString()
    {
        return string.Format("[PRIVORASkillData:id={0} name={1},description={2}, level={3}, pointsAtLevel1={4}, points={5}]", id, name, description, level, pointsAtLevel1, points);
    }
}
