/// <summary>
/// A table row for one tower buff: effect type and value, target, attribute type, one float per
/// player attribute, name, memo and buffType. PRIVORATeamData.getTowerBuffs picks rows by id,
/// taking buffType 1 as attribute buffs and 2 as skill buffs.
/// </summary>
public class PRIVORATowerBuff : PRIVORATableEnity
{
	[PRIVORATableCol]
	public PRIVORATowerBuffEffectType effectType;

	[PRIVORATableCol]
	public string effectValue;

	[PRIVORATableCol]
	public int target;

	[PRIVORATableCol]
	public PRIVORAAttributeType attributeType;

	[PRIVORATableCol]
	public float header;

	[PRIVORATableCol]
	public float shootStrength;

	[PRIVORATableCol]
	public float shoot;

	[PRIVORATableCol]
	public float passBall;

	[PRIVORATableCol]
	public float dribbling;

	[PRIVORATableCol]
	public float spot;

	[PRIVORATableCol]
	public float compete;

	[PRIVORATableCol]
	public float tackle;

	[PRIVORATableCol]
	public float catchSaves;

	[PRIVORATableCol]
	public float kickOff;

	[PRIVORATableCol]
	public float speed;

	[PRIVORATableCol]
	public float energy;

	[PRIVORATableCol]
	public string memo;

	[PRIVORATableCol]
	public string name;

	[PRIVORATableCol]
	public int buffType;
}
