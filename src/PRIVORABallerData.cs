/*
 * Player record whose localId and mainSkillId columns become PRIVORABallerLocalData and
 * PRIVORASkillData objects through PRIVORAEntityFactory, each created on first read and cached in
 * a private field.
 */
using UnityEngine;

[System.Serializable]
public class PRIVORABallerData : PRIVORAAsyncNetEntity
{
	/// <summary>
	/// 本地资料ID
	/// </summary>
	[UnityEngine.HideInInspector]
	[PRIVORATableCol]
	public int localId;//PRIVORABallerLocalData

	PRIVORABallerLocalData localeData_;
	/// <summary>
	/// 本地资料
	/// </summary>
	[PRIVORAIgnore]
	public PRIVORABallerLocalData localeData
	{
		get
		{
			// Cached after the first read, so later changes to localId are not reflected.
			if (localeData_ == null)
			{
				localeData_ = PRIVORAEntityFactory.create<PRIVORABallerLocalData>(localId);
			}

			return localeData_;
		}
	}

	[PRIVORATableCol]
	public int jerseyNumber;
	[PRIVORATableCol]
	public int shoes;
	[PRIVORATableCol]
	[UnityEngine.HideInInspector]
	public int mainSkillId;//PRIVORASkillLocalData

	PRIVORASkillData mainSkill_;
	[PRIVORAIgnore]
	public PRIVORASkillData mainSkill
	{
		get
		{
			if (mainSkill_ == null)
			{
				mainSkill_ = PRIVORAEntityFactory.create<PRIVORASkillData>(mainSkillId);
			}

			return mainSkill_;
		}
	}
}
