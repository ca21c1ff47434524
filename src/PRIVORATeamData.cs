/*
 * Holds a team's server data (coaches, lineups, match attributes and cosmetic ids) and derives
 * values from it. privoraCardPositionPropertys builds position properties from matchAttrs ids and
 * caches them, then fills each with the ids of matching positions in lineup's formation. Tower
 * buffs are picked from the whole PRIVORATowerBuff table by id and split by buffType. points and
 * totalAbility are kept only in encrypted backing fields through encryptInt and decryptInt. The
 * coach methods compare chiefCoach with assistantCoach and one rented coach on teamId or countryId
 * and add up their Addition values; call setClubBattle first, since the lineup addition properties
 * return 0 while it is 1.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PRIVORATeamData : PRIVORAAsyncNetEntity
{
	/// <summary>
	/// Defaults to -99 until a response fills it; the cloth and jersey ids below use the same
	/// default.
	/// </summary>
	[PRIVORAAsyncResponse]
	public int badgeId = -99;

	[PRIVORAAsyncResponse]
	public int jerseyId = -99;

	/// <summary>
	/// Plain copy of points, rewritten on each get and set of points; writing it directly leaves
	/// the encrypted value unchanged.
	/// </summary>
	[PRIVORAInsColor(1f, 0f, 0f)]
	public int point;

	/// <summary>
	/// Encrypted backing value for points; read it only through the points property.
	/// </summary>
	private long points_;

	private long totalAbility_;

	[PRIVORAAsyncResponse]
	public string name;

	[PRIVORAAsyncResponse]
	public int borderId;

	public int visitCardFlag;

	public int doubleFlag;

	[PRIVORAAsyncResponse]
	public int secretaryClothId = -99;

	[PRIVORAAsyncResponse]
	public int secretaryFashionClothId = -99;

	[PRIVORAAsyncResponse]
	public int clothesState = -99;

	[PRIVORAAsyncResponse]
	public PRIVORAFormationBuff formationBuff;

	[PRIVORAAsyncResponse]
	public PRIVORACoach chiefCoach;

	[PRIVORAAsyncResponse]
	public PRIVORACoach assistantCoach;

	[PRIVORAAsyncResponse]
	public PRIVORACoach rentCoach;

	[PRIVORAAsyncResponse]
	public PRIVORACoach rentCoachCommunity;

	[PRIVORAAsyncResponse]
	public PRIVORARandomAttrs matchAttrs;

	[PRIVORAAsyncResponse]
	public PRIVORASocietyBuff[] societyBuffs;

	[PRIVORAAsyncResponse]
	public PRIVORAStarCard[] starCards;

	/// <summary>
	/// Cache for privoraCardPositionPropertys, rebuilt or dropped by that getter.
	/// </summary>
	private PRIVORACardPositionProperty[] privoraCardPositionPropertys_;

	private PRIVORACardJersey jersey_;

	[PRIVORAAsyncResponse]
	public int fetterOpenQualifyScore;

	[PRIVORAAsyncResponse]
	public int qualifySocre;

	[PRIVORAAsyncResponse]
	public int fetterOpenSign;

	/// <summary>
	/// Written only by setClubBattle; 1 turns on getClubBattle, and any other value turns it off.
	/// </summary>
	private int clubBattle;

	[PRIVORAAsyncResponse]
	public int guildSecretaryClothId = -99;

	[PRIVORAAsyncResponse]
	public PRIVORALineup lineup;

	[PRIVORAAsyncResponse]
	public PRIVORALineup lineupGuest;

	/// <summary>
	/// Scratch list reused by each rebuild of the position properties; its contents are copied to
	/// an array before the next Clear.
	/// </summary>
	private List<PRIVORACardPositionProperty> selectProperty = new List<PRIVORACardPositionProperty>();

	/// <summary>
	/// Scratch list for one property's matching formation position ids; it is copied out and
	/// cleared for each property.
	/// </summary>
	private List<int> privoraCardPositionLineupFormationPositions = new List<int>();

	/// <summary>
	/// True only when fetterOpenQualifyScore is positive, qualifySocre reaches it and
	/// fetterOpenSign is 1. With a threshold of 0 it stays false even at a score of 0.
	/// </summary>
	public bool teamFetterOpen
	{
		get
		{
			if (qualifySocre >= fetterOpenQualifyScore && fetterOpenQualifyScore > 0 && fetterOpenSign == 1)
			{
				return true;
			}
			return false;
		}
	}

	public bool getClubBattle => clubBattle == 1;

	public void setClubBattle(int clubBattle_)
	{
		clubBattle = clubBattle_;
	}

	public int getLineupSecretaryClothId => secretaryClothId;

	public int getLineupSecretaryFashionClothId => secretaryFashionClothId;

	public PRIVORAFormationBuff getLineupFormationBuff => formationBuff;

	public PRIVORACoach getLineupChiefCoach => chiefCoach;

	public PRIVORACoach getLineupAssistantCoach => assistantCoach;

	/// <summary>
	/// Builds and caches one property per id in matchAttrs.positionPropIds. On every read it also
	/// resets each property's formationPropertyNeedIds from the current lineup.
	/// </summary>
	public PRIVORACardPositionProperty[] privoraCardPositionPropertys
	{
		get
		{
			if (matchAttrs != null && matchAttrs.positionPropIds != null && matchAttrs.positionPropIds.Length != 0)
			{
				// The cache is rebuilt only when it is missing or its length differs from the id
				// list; an id list of the same length keeps the old array.
				if (privoraCardPositionPropertys_ == null || (privoraCardPositionPropertys_ != null && privoraCardPositionPropertys_.Length != matchAttrs.positionPropIds.Length))
				{
					selectProperty.Clear();
					for (int i = 0; i < matchAttrs.positionPropIds.Length; i++)
					{
						PRIVORACardPositionProperty property = PRIVORAEntityFactory.create<PRIVORACardPositionProperty>(matchAttrs.positionPropIds[i]);
						// Ids the factory returns null for are skipped. The array is then shorter
						// than positionPropIds, so the length test above rebuilds it on each later
						// read.
						if (property != null)
						{
							selectProperty.Add(property);
						}
					}
					privoraCardPositionPropertys_ = selectProperty.ToArray();
				}
				// This runs even when the cache was kept, so a change of lineup formation shows up
				// on the next read.
				if (privoraCardPositionPropertys_ != null && lineup != null && lineup.formation != null && lineup.formation.positions.Length != 0)
				{
					for (int j = 0; j < privoraCardPositionPropertys_.Length; j++)
					{
						PRIVORACardPositionProperty positionProperty = privoraCardPositionPropertys_[j];
						privoraCardPositionLineupFormationPositions.Clear();
						for (int k = 0; k < lineup.formation.positions.Length; k++)
						{
							PRIVORAFormationPosInfo posInfo = lineup.formation.positions[k];
							// A position matches when its cardPosition equals any of the
							// property's five card positions; each position id is stored only
							// once.
							if (posInfo.cardPosition == positionProperty.cardPosition1 || posInfo.cardPosition == positionProperty.cardPosition2 || posInfo.cardPosition == positionProperty.cardPosition3 || posInfo.cardPosition == positionProperty.cardPosition4 || posInfo.cardPosition == positionProperty.cardPosition5)
							{
								if (!privoraCardPositionLineupFormationPositions.Contains(posInfo.id))
								{
									privoraCardPositionLineupFormationPositions.Add(posInfo.id);
								}
							}
						}
						positionProperty.formationPropertyNeedIds = privoraCardPositionLineupFormationPositions.ToArray();
					}
				}
			}
			else if (matchAttrs == null || (matchAttrs != null && matchAttrs.positionPropIds == null) || (matchAttrs != null && matchAttrs.positionPropIds != null && matchAttrs.positionPropIds.Length == 0))
			{
				privoraCardPositionPropertys_ = null;
			}
			return privoraCardPositionPropertys_;
		}
	}

	/// <summary>
	/// Filled by sortTowerBuffs with type-1 rows; towerSkillBuffs holds type-2 rows or whatever
	/// setTowerSkillBuffs assigns.
	/// </summary>
	public PRIVORATowerBuff[] towerAttributeBuffs { get; private set; }

	public PRIVORATowerBuff[] towerSkillBuffs { get; private set; }

	public void setTowerSkillBuffs(PRIVORATowerBuff[] skillBuffs)
	{
		towerSkillBuffs = skillBuffs;
	}

	/// <summary>
	/// Scans the buff table twice on the same ids, once for type 1 and once for type 2.
	/// </summary>
	public void sortTowerBuffs(int[] buffs)
	{
		towerAttributeBuffs = getTowerBuffs(buffs, 1);
		towerSkillBuffs = getTowerBuffs(buffs, 2);
	}

	public void clearTowerBuffs()
	{
		towerAttributeBuffs = null;
		towerSkillBuffs = null;
	}

	/// <summary>
	/// Walks the whole table and, for each row, looks for its id in buffs, so results follow table
	/// order rather than the order of buffs, and a repeated id adds its row only once. Null or
	/// empty buffs, or a null table, give an empty array, not null. Example: buffs {5,3} with table
	/// rows 3 (type 1) and 5 (type 2) and type 1 gives [row 3].
	/// </summary>
	public PRIVORATowerBuff[] getTowerBuffs(int[] buffs, int type)
	{
		List<PRIVORATowerBuff> list = new List<PRIVORATowerBuff>();
		if (buffs != null && buffs.Length != 0)
		{
			PRIVORATowerBuff[] tableBuffs = PRIVORAEntityFactory.createBySource<PRIVORATowerBuff>();
			if (tableBuffs != null)
			{
				int i = 0;
				for (int tableCount = tableBuffs.Length; i < tableCount; i++)
				{
					int j = 0;
					for (int idCount = buffs.Length; j < idCount; j++)
					{
						if (tableBuffs[i].id != buffs[j])
						{
							continue;
						}
						// The id has already matched, so a wrong type ends the search for this row
						// and it is not added.
						if (tableBuffs[i].buffType != type)
						{
							break;
						}
						list.Add(tableBuffs[i]);
						break;
					}
				}
			}
		}
		return list.ToArray();
	}

	public PRIVORACardJersey jersey
	{
		get
		{
			// Fetches again whenever jerseyId no longer matches the cached jersey, and on every
			// read while the factory returns null.
			if (jersey_ == null || jersey_.id != jerseyId)
			{
				jersey_ = PRIVORAEntityFactory.create<PRIVORACardJersey>(jerseyId);
			}
			return jersey_;
		}
	}

	/// <summary>
	/// Each read decrypts the backing field and also refreshes the plain point copy.
	/// </summary>
	[PRIVORAEncrypt]
	public int points
	{
		get
		{
			point = decryptInt(points_);
			return point;
		}
		set
		{
			points_ = encryptInt(value);
			point = value;
		}
	}

	/// <summary>
	/// Stored only in encrypted form, with no plain copy, unlike points.
	/// </summary>
	[PRIVORAEncrypt]
	public int totalAbility
	{
		get
		{
			return decryptInt(totalAbility_);
		}
		set
		{
			totalAbility_ = encryptInt(value);
		}
	}

	/// <summary>
	/// Goes up by 1 for each addUpShootFactor call until clearShootFactor sets it back to 0.
	/// </summary>
	public float shootFactor;

	public void addUpShootFactor()
	{
		shootFactor += 1f;
	}

	public void clearShootFactor()
	{
		shootFactor = 0f;
	}

	/// <summary>
	/// Counts 0 to 2 matches of chiefCoach with assistantCoach and rentCoachCommunity: type 1
	/// compares teamId, type 2 compares countryId, and any other type gives 0. A coach counts only
	/// when it is non-null with id above 0.
	/// </summary>
	public int communityChiefFetterOpenTimes(int type = 1)
	{
		int openTimes = 0;
		if (type == 1)
		{
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.teamId == assistantCoach.teamId)
				{
					openTimes++;
				}
				if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach.teamId == rentCoachCommunity.teamId)
				{
					openTimes++;
				}
			}
		}
		else if (type == 2 && chiefCoach != null && chiefCoach.id > 0)
		{
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.countryId == assistantCoach.countryId)
			{
				openTimes++;
			}
			if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach.countryId == rentCoachCommunity.countryId)
			{
				openTimes++;
			}
		}
		return openTimes;
	}

	/// <summary>
	/// Same count as communityChiefFetterOpenTimes, but uses rentCoach instead of
	/// rentCoachCommunity.
	/// </summary>
	public int lineupChiefFetterOpenTimes(int type = 1)
	{
		int openTimes = 0;
		if (type == 1)
		{
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.teamId == assistantCoach.teamId)
				{
					openTimes++;
				}
				if (rentCoach != null && rentCoach.id > 0 && chiefCoach.teamId == rentCoach.teamId)
				{
					openTimes++;
				}
			}
		}
		else if (type == 2 && chiefCoach != null && chiefCoach.id > 0)
		{
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.countryId == assistantCoach.countryId)
			{
				openTimes++;
			}
			if (rentCoach != null && rentCoach.id > 0 && chiefCoach.countryId == rentCoach.countryId)
			{
				openTimes++;
			}
		}
		return openTimes;
	}

	/// <summary>
	/// Returns assistant plus chief Addition when both have ids above 0 and they share teamId (type
	/// 1) or countryId (type 2), otherwise 0.
	/// </summary>
	public int assistantFetterOpen(int type = 1)
	{
		int addition = 0;
		if (type == 1)
		{
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0 && assistantCoach.teamId == chiefCoach.teamId)
			{
				addition += assistantCoach.Addition + chiefCoach.Addition;
			}
		}
		else if (type == 2 && assistantCoach != null && assistantCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0 && assistantCoach.countryId == chiefCoach.countryId)
		{
			addition += assistantCoach.Addition + chiefCoach.Addition;
		}
		return addition;
	}

	/// <summary>
	/// Adds the chief's Addition once for each match. Example: chief 3, assistant 2 and community
	/// rent 4, all on the same team with type 1, gives (2+3)+(4+3)=12.
	/// </summary>
	public int communityChiefFetterOpen(int type = 1)
	{
		int addition = 0;
		if (type == 1)
		{
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.teamId == assistantCoach.teamId)
				{
					addition = addition + assistantCoach.Addition + chiefCoach.Addition;
				}
				if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach.teamId == rentCoachCommunity.teamId)
				{
					addition = addition + rentCoachCommunity.Addition + chiefCoach.Addition;
				}
			}
		}
		else if (type == 2 && chiefCoach != null && chiefCoach.id > 0)
		{
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.countryId == assistantCoach.countryId)
			{
				addition = addition + assistantCoach.Addition + chiefCoach.Addition;
			}
			if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach.countryId == rentCoachCommunity.countryId)
			{
				addition = addition + rentCoachCommunity.Addition + chiefCoach.Addition;
			}
		}
		return addition;
	}

	/// <summary>
	/// Same sum as communityChiefFetterOpen, but with rentCoach as the rented coach.
	/// </summary>
	public int lineupChiefFetterOpen(int type = 1)
	{
		int addition = 0;
		if (type == 1)
		{
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.teamId == assistantCoach.teamId)
				{
					addition = addition + assistantCoach.Addition + chiefCoach.Addition;
				}
				if (rentCoach != null && rentCoach.id > 0 && chiefCoach.teamId == rentCoach.teamId)
				{
					addition = addition + rentCoach.Addition + chiefCoach.Addition;
				}
			}
		}
		else if (type == 2 && chiefCoach != null && chiefCoach.id > 0)
		{
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach.countryId == assistantCoach.countryId)
			{
				addition = addition + assistantCoach.Addition + chiefCoach.Addition;
			}
			if (rentCoach != null && rentCoach.id > 0 && chiefCoach.countryId == rentCoach.countryId)
			{
				addition = addition + rentCoach.Addition + chiefCoach.Addition;
			}
		}
		return addition;
	}

	/// <summary>
	/// The community rent coach's half of communityChiefFetterOpen: rent plus chief Addition on a
	/// teamId or countryId match.
	/// </summary>
	public int communityRentFetterOpen(int type = 1)
	{
		int addition = 0;
		if (type == 1)
		{
			if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach != null && chiefCoach.id > 0 && chiefCoach.teamId == rentCoachCommunity.teamId)
			{
				addition += rentCoachCommunity.Addition + chiefCoach.Addition;
			}
		}
		else if (type == 2 && rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach != null && chiefCoach.id > 0 && chiefCoach.countryId == rentCoachCommunity.countryId)
		{
			addition += rentCoachCommunity.Addition + chiefCoach.Addition;
		}
		return addition;
	}

	/// <summary>
	/// The rentCoach counterpart of communityRentFetterOpen.
	/// </summary>
	public int lineupRentFetterOpen(int type = 1)
	{
		int addition = 0;
		if (type == 1)
		{
			if (rentCoach != null && rentCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0 && chiefCoach.teamId == rentCoach.teamId)
			{
				addition += rentCoach.Addition + chiefCoach.Addition;
			}
		}
		else if (type == 2 && rentCoach != null && rentCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0 && chiefCoach.countryId == rentCoach.countryId)
		{
			addition += rentCoach.Addition + chiefCoach.Addition;
		}
		return addition;
	}

	/// <summary>
	/// Counts the team match and the country match separately, so a pair sharing both doubles.
	/// Example: chief 3 and assistant 2 on the same team and country gives 10. It returns 0 while
	/// club battle is on.
	/// </summary>
	public int assistantAddition
	{
		get
		{
			int addition = 0;
			if (getClubBattle)
			{
				return addition;
			}
			if (assistantCoach != null && assistantCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach.teamId == chiefCoach.teamId)
				{
					addition += assistantCoach.Addition + chiefCoach.Addition;
				}
				if (assistantCoach.countryId == chiefCoach.countryId)
				{
					addition += assistantCoach.Addition + chiefCoach.Addition;
				}
			}
			return addition;
		}
	}

	/// <summary>
	/// Up to four pair sums: assistant and community rent coach, each matched on team and on
	/// country. Unlike the lineup properties, it ignores the club battle flag.
	/// </summary>
	public int communityChiefAddition
	{
		get
		{
			int addition = 0;
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0)
				{
					if (chiefCoach.teamId == assistantCoach.teamId)
					{
						addition += chiefCoach.Addition + assistantCoach.Addition;
					}
					if (chiefCoach.countryId == assistantCoach.countryId)
					{
						addition += chiefCoach.Addition + assistantCoach.Addition;
					}
				}
				if (rentCoachCommunity != null && rentCoachCommunity.id > 0)
				{
					if (chiefCoach.teamId == rentCoachCommunity.teamId)
					{
						addition += chiefCoach.Addition + rentCoachCommunity.Addition;
					}
					if (chiefCoach.countryId == rentCoachCommunity.countryId)
					{
						addition += chiefCoach.Addition + rentCoachCommunity.Addition;
					}
				}
			}
			return addition;
		}
	}

	/// <summary>
	/// The rentCoach version of communityChiefAddition, returning 0 while club battle is on.
	/// </summary>
	public int lineupChiefAddition
	{
		get
		{
			int addition = 0;
			if (getClubBattle)
			{
				return addition;
			}
			if (chiefCoach != null && chiefCoach.id > 0)
			{
				if (assistantCoach != null && assistantCoach.id > 0)
				{
					if (chiefCoach.teamId == assistantCoach.teamId)
					{
						addition += chiefCoach.Addition + assistantCoach.Addition;
					}
					if (chiefCoach.countryId == assistantCoach.countryId)
					{
						addition += chiefCoach.Addition + assistantCoach.Addition;
					}
				}
				if (rentCoach != null && rentCoach.id > 0)
				{
					if (chiefCoach.teamId == rentCoach.teamId)
					{
						addition += chiefCoach.Addition + rentCoach.Addition;
					}
					if (chiefCoach.countryId == rentCoach.countryId)
					{
						addition += chiefCoach.Addition + rentCoach.Addition;
					}
				}
			}
			return addition;
		}
	}

	/// <summary>
	/// Chief plus community rent coach Addition, counted once for a team match and once for a
	/// country match, with no club battle check.
	/// </summary>
	public int communityRentAddition
	{
		get
		{
			int addition = 0;
			if (rentCoachCommunity != null && rentCoachCommunity.id > 0 && chiefCoach != null && chiefCoach.id > 0)
			{
				if (chiefCoach.teamId == rentCoachCommunity.teamId)
				{
					addition += chiefCoach.Addition + rentCoachCommunity.Addition;
				}
				if (chiefCoach.countryId == rentCoachCommunity.countryId)
				{
					addition += chiefCoach.Addition + rentCoachCommunity.Addition;
				}
			}
			return addition;
		}
	}

	/// <summary>
	/// Same as communityRentAddition but with rentCoach, and 0 while club battle is on.
	/// </summary>
	public int lineupRentAddition
	{
		get
		{
			int addition = 0;
			if (getClubBattle)
			{
				return addition;
			}
			if (rentCoach != null && rentCoach.id > 0 && chiefCoach != null && chiefCoach.id > 0)
			{
				if (chiefCoach.teamId == rentCoach.teamId)
				{
					addition += chiefCoach.Addition + rentCoach.Addition;
				}
				if (chiefCoach.countryId == rentCoach.countryId)
				{
					addition += chiefCoach.Addition + rentCoach.Addition;
				}
			}
			return addition;
		}
	}
}
