/*
 * Keeps a player's buff stacks and turns them into stat changes, and also holds the player's
 * ball-in-hand, energy, body and setup helpers. addBuff and removeBuff each read the stacked total
 * for one property through getBuffValue before and after changing buffDic_ and allBuffWrappers_.
 * They write the difference into data, apply follow-on stat effects for certain property ids, then
 * call syncRealData and dataRevise.init. updateBuffs, driven from LateUpdate, ages every wrapper
 * and removes it once its duration has passed. saveAllBuffs and resumeAllBuffs park the active
 * wrappers and later re-add clones of them through addBuff.
 */
using System;
using System.Collections.Generic;

using UniLinq;
using UnityEngine;


public partial class PRIVORABaller : PRIVORACharacter
{

	#region
	/// <summary>
	/// Adds one wrapper and applies its effect at once. Wrappers sharing a buff id are capped at
	/// repeatCount, dropping the oldest (lowest index) first. With repeatCount 3 and three copies
	/// active, the oldest one is removed before the new one goes in.
	/// </summary>
	public void addBuff(DFCBUFFWrapper buffWrapper)
	{
		// The index grows with each add and gives the age order used by the repeatCount trim
		// below.
		buffWrapper.index = buffIndex++;

		List<DFCBUFFWrapper> bufs;
		//已存在该BUFF的属性
		if (buffDic_.ContainsKey(buffWrapper.buff.cardPropertyName))
		{

			bufs = buffDic_[buffWrapper.buff.cardPropertyName];
		}
		else
		{
			bufs = new List<DFCBUFFWrapper>();
			buffDic_.Add(buffWrapper.buff.cardPropertyName, bufs);
		}

		// Collects the active wrappers with the same buff id, oldest first. Each is removed
		// through removeBuff, so its stat effect is undone before the new copy is counted.
		List<DFCBUFFWrapper> bufWrPearBuffId = allBuffWrappers_.Where(a => a.buff.id == buffWrapper.buff.id).OrderBy(a => a.index).ToList();
		while (bufWrPearBuffId.Count > buffWrapper.buff.repeatCount - 1)
		{
			removeBuff(bufWrPearBuffId[0]);
			bufWrPearBuffId.RemoveAt(0);
		}


		// The total is read before and after the add, so only the difference reaches data. This
		// keeps any value already in data that did not come from buffs.
		float preValue = getBuffValue(buffWrapper.buff.cardPropertyName);

		bufs.Add(buffWrapper);
		allBuffWrappers_.Add(buffWrapper);

		float curValue = getBuffValue(buffWrapper.buff.cardPropertyName);

		float change = curValue - preValue;

		float v = data.getValue<float>(buffWrapper.buff.cardPropertyName);
		// The summed value is multiplied by energyCoefficient on every write, here and in each
		// branch below.
		data.setValue(buffWrapper.buff.cardPropertyName, (v + change) * energyCoefficient);


		//如果是基于主卡身体属性百分比加身体属性
		if (buffWrapper.buff.cardPropertyId >= 101 && buffWrapper.buff.cardPropertyId <= 112)
		{
			// Ids 101 to 112 are expected to name a property ending in "Percentage"; cutting off
			// that suffix gives the base stat's name. Example: a total that rises by 10 on a stat
			// whose baseData is 80 adds 80 * 10 / 100 = 8.
			int index = buffWrapper.buff.cardPropertyName.IndexOf("Percentage");
			string cardPropertyNameFix = buffWrapper.buff.cardPropertyName.Substring(0, index);

			change = baseData.getValue<float>(cardPropertyNameFix) * (curValue - preValue) / 100.0f;

			float statValue = data.getValue<float>(cardPropertyNameFix);
			data.setValue(cardPropertyNameFix, (statValue + change) * energyCoefficient);
		}

		//射门与抢点
		if (buffWrapper.buff.cardPropertyId == 67) //加强抢点
		{
			string cardPropertyNameShoot = "shoot";
			// Adds half of the base shoot value to shoot; removeBuff takes the same half away.
			change = baseData.getValue<float>(cardPropertyNameShoot) * 0.5f;
			float forCalcShoot = data.getValue<float>(cardPropertyNameShoot);
			data.setValue(cardPropertyNameShoot, (forCalcShoot + change) * energyCoefficient);
		}

		//向后传球
		if (buffWrapper.buff.cardPropertyId == 68)
		{
			string cardPropertyNameReward = "skillSpeedAdditionPer";


			float forCalcBufRandom = data.getValue<float>(buffWrapper.buff.cardPropertyName);

			// Random.Range with ints never returns 100, so the property value reads as a percent
			// chance. On a hit, skillSpeedAdditionPer is set outright to -60, not adjusted.
			int tempRandom = UnityEngine.Random.Range(0, 100);
			if (tempRandom < forCalcBufRandom)
			{
				data.getValue<float>(cardPropertyNameReward);
				data.setValue(cardPropertyNameReward, -60);
			}
		}


		//远射
		if (buffWrapper.buff.cardPropertyId == 77) //加强远射
		{
			string cardPropertyNameKickOff = "kickOff";
			float currentValue = data.getValue<float>(buffWrapper.buff.cardPropertyName);
			// The property is capped at 60. kickOff falls by its base value times the rise in
			// percent; for example, preValue 50, curValue 55 and base kickOff 200 take off 10.
			float limit = 60;
			if (currentValue > limit)
			{
				currentValue = limit;
				data.setValue(buffWrapper.buff.cardPropertyName, currentValue * energyCoefficient);

				// When this add crosses the cap, only the part up to 60 counts: preValue 50 gives
				// 200 * 10 / 100 = 20. If the value was already at or over 60, kickOff is left
				// alone.
				if (preValue < limit && curValue >= limit)
				{
					float value0 = limit - preValue;
					float forCalcKickOff = data.getValue<float>(cardPropertyNameKickOff);

					float kickOffAdd = baseData.getValue<float>(cardPropertyNameKickOff) * (value0 / 100);
					data.setValue(cardPropertyNameKickOff, forCalcKickOff - kickOffAdd);
				}

			}
			else
			{
				float forCalcKickOff = data.getValue<float>(cardPropertyNameKickOff);

				float kickOffAdd = baseData.getValue<float>(cardPropertyNameKickOff) * (change / 100);
				data.setValue(cardPropertyNameKickOff, forCalcKickOff - kickOffAdd);
			}
		}

		if (buffWrapper.buff.cardPropertyId == 87)
		{
			string cardPropertyNameShoot = "shoot";
			string cardPropertyNameHeader = "header";

			// The header bonus uses the property's full current value, not this buff's change.
			// With base shoot 90 and value 20, header gains 18.
			float addAdd = data.getValue<float>(buffWrapper.buff.cardPropertyName);

			change = baseData.getValue<float>(cardPropertyNameShoot) / 100.0f * addAdd;
			float forCalcHeader = data.getValue<float>(cardPropertyNameHeader);
			data.setValue(cardPropertyNameHeader, (forCalcHeader + change) * energyCoefficient);
		}

		// syncRealData runs after all data writes, and dataRevise.init follows it, so both see the
		// final values.
		syncRealData();

		dataRevise.init();
	}


	/// <summary>
	/// Walks from the end because removeBuff deletes from allBuffWrappers_. Every active wrapper is
	/// removed and its effect undone, whatever kind it is.
	/// </summary>
	public void removeAllDebuffs()
	{
		for (int i = allBuffWrappers_.Count - 1; i >= 0; i--)
		{
			removeBuff(allBuffWrappers_[i]);
		}
	}

	/// <summary>
	/// Fills the backup with the active wrappers, except those with skillType 50 or 70. It walks
	/// backwards, so the backup holds them in reverse order. The active list itself is left as it
	/// is.
	/// </summary>
	public void saveAllBuffs()
	{
		allBuffWrappersBak_.Clear();
		for (int i = allBuffWrappers_.Count - 1; i >= 0; i--)
		{
			if (allBuffWrappers_[i].skillType == 50 || allBuffWrappers_[i].skillType == 70)
			{
				continue;
			}
			allBuffWrappersBak_.Add(allBuffWrappers_[i]);
		}
	}

	/// <summary>
	/// Reading the reversed backup from its end re-adds the clones in their first order, and each
	/// gets a fresh index. Wrappers still active are not removed, so the trim in addBuff may drop
	/// some.
	/// </summary>
	public void resumeAllBuffs()
	{
		for (int i = allBuffWrappersBak_.Count - 1; i >= 0; i--)
		{
			addBuff(allBuffWrappersBak_[i].clone());
		}
		allBuffWrappersBak_.Clear();
	}

	/// <summary>
	/// Unlike removeBuff, this only drops the wrappers from both collections. It does not touch
	/// data or call syncRealData or dataRevise.init.
	/// </summary>
	public void removeAllBuffs()
	{
		for (int i = allBuffWrappers_.Count - 1; i >= 0; i--)
		{
			DFCBUFFWrapper buffWrapper = allBuffWrappers_[i];
			buffDic_[buffWrapper.buff.cardPropertyName].Remove(buffWrapper);
			allBuffWrappers_.Remove(buffWrapper);
		}
	}

	/// <summary>
	/// Undoes what addBuff applied. The buffDic_ entry for the property must already exist, since
	/// the indexer throws for a missing key; addBuff creates it.
	/// </summary>
	void removeBuff(DFCBUFFWrapper buffWrapper)
	{
		if (buffWrapper == null || buffWrapper.buff == null)
		{
			return;
		}

		List<DFCBUFFWrapper> bufs = buffDic_[buffWrapper.buff.cardPropertyName];

		float preValue = getBuffValue(buffWrapper.buff.cardPropertyName);

		bufs.Remove(buffWrapper);
		allBuffWrappers_.Remove(buffWrapper);

		float curValue = getBuffValue(buffWrapper.buff.cardPropertyName);

		// After a removal, change is usually negative, so the same formulas as in addBuff lower
		// the stats.
		float change = curValue - preValue;

		float v = data.getValue<float>(buffWrapper.buff.cardPropertyName);
		data.setValue(buffWrapper.buff.cardPropertyName, (v + change) * energyCoefficient);


		//如果是属性百分比
		if (buffWrapper.buff.cardPropertyId >= 101 && buffWrapper.buff.cardPropertyId <= 112)
		{
			int index = buffWrapper.buff.cardPropertyName.IndexOf("Percentage");
			string cardPropertyNameFix = buffWrapper.buff.cardPropertyName.Substring(0, index);

			change = baseData.getValue<float>(cardPropertyNameFix) * (curValue - preValue) / 100.0f;


			float statValue = data.getValue<float>(cardPropertyNameFix);
			data.setValue(cardPropertyNameFix, (statValue + change) * energyCoefficient);
		}

		//射门与抢点
		if (buffWrapper.buff.cardPropertyId == 67) //加强抢点
		{
			string cardPropertyNameShoot = "shoot";
			// Takes off exactly the half of base shoot that addBuff added, however many id 67
			// wrappers are still active.
			change = baseData.getValue<float>(cardPropertyNameShoot) * -0.5f;
			float forCalcShoot = data.getValue<float>(cardPropertyNameShoot);
			data.setValue(cardPropertyNameShoot, (forCalcShoot + change) * energyCoefficient);
		}


		//向后传球
		if (buffWrapper.buff.cardPropertyId == 68)
		{
			string cardPropertyNameReward = "skillSpeedAdditionPer";


			data.getValue<float>(cardPropertyNameReward);
			// Resets skillSpeedAdditionPer to 0, whether or not the chance roll in addBuff ever
			// set it.
			data.setValue(cardPropertyNameReward, 0);
		}


		//远射
		if (buffWrapper.buff.cardPropertyId == 77) //加强远射
		{
			string cardPropertyNameKickOff = "kickOff";

			float forCalcKickOff = data.getValue<float>(cardPropertyNameKickOff);

			// Here change is negative, so subtracting it raises kickOff back. There is no cap
			// check on this path.
			float kickOffAdd = baseData.getValue<float>(cardPropertyNameKickOff) * (change / 100);
			data.setValue(cardPropertyNameKickOff, forCalcKickOff - kickOffAdd);
		}

		if (buffWrapper.buff.cardPropertyId == 87)
		{
			string cardPropertyNameShoot = "shoot";
			string cardPropertyNameHeader = "header";

			// Unlike addBuff, this uses the change in the stacked total, not the property's full
			// value.
			change = baseData.getValue<float>(cardPropertyNameShoot) * (change / 100);
			float forCalcHeader = data.getValue<float>(cardPropertyNameHeader);
			data.setValue(cardPropertyNameHeader, (forCalcHeader + change) * energyCoefficient);
		}

		syncRealData();

		dataRevise.init();
	}

	/// <summary>
	/// 各个技能的Buff效果叠加后的值
	/// </summary>
	/// <returns>The BU ff value.</returns>
	/// <param name="propName">属性名</param>
	float getBuffValue(string propName)
	{
		// A missing key makes the indexer throw; an empty list returns 0 before any level scaling.
		List<DFCBUFFWrapper> buffs = buffDic_[propName];

		// 为了计算，原始值叠加，max值叠加，另外比较最大值
		float currentValue = 0;
		float maxValue = 0;
		float minValue = 0;

		// Plain buffs are added together. For max-value buffs only the largest positive and the
		// most negative one count, each compared against 0. Example: plain 5 and 3, max-value 10
		// and 7, minus -4 and -6 give 8 + 10 - 6 = 12.
		for (int i = 0; i < buffs.Count; i++)
		{
			DFCBUFFWrapper buff = buffs[i];
			if (buff.buff.isMaxValue)
			{
				if (buff.buff.isMinus)
				{
					if (buff.realValue < minValue)
					{
						minValue = buff.realValue;
					} 
				}
				else
				{
					if (buff.realValue > maxValue)
					{
						maxValue = buff.realValue;
					}
				}
			}
			else
			{
				currentValue += buff.realValue;
			}
		}


		float real = currentValue + maxValue + minValue;
		PRIVORACardMatchProperty forCalc_ = getCardMatchProperty(propName);
		// The property's extra field picks a scaling step. Case 1 multiplies by buff level over
		// player level, so 12 at buff level 10 and player level 5 becomes 24. Case 2 uses the
		// inverse. Case 3 replaces the value with a random float between -0.5 times it and the
		// value itself.
		if(forCalc_!=null && buffs.Count>0)
		{
			if(forCalc_.extra.Equals(1))
			{
				float realBufLevel = buffs[0].level;
				int baserDataLevel = data.level;
				// A player level of 0 or less falls back to the floored buff level, so the ratio
				// comes out near 1 instead of dividing by zero.
				if(baserDataLevel<=0)
				{
					baserDataLevel = Mathf.FloorToInt(realBufLevel);
				}
				real = real*(realBufLevel/baserDataLevel);

			}else if(forCalc_.extra.Equals(2))
			{
				float realBufLevel = buffs[0].level;
				int baserDataLevel = data.level;
				if(baserDataLevel<=0)
				{
					baserDataLevel = Mathf.FloorToInt(realBufLevel);
				}
				real = real*(baserDataLevel/realBufLevel);
			}else if(forCalc_.extra.Equals(3))
			{
				real = UnityEngine.Random.Range(-0.5f*real,real);
			}
		}

		return real;

	}

	/// <summary>
	/// Same sum and scaling as getBuffValue, but it reads preBuffDic_ instead of buffDic_.
	/// </summary>
	float getPreBuffValue(string propName)
	{
		List<DFCBUFFWrapper> buffs = preBuffDic_[propName];

		// 为了计算，原始值叠加，max值叠加，另外比较最大值
		float currentValue = 0;
		float maxValue = 0;
		float minValue = 0;

		for (int i = 0; i < buffs.Count; i++)
		{
			DFCBUFFWrapper buff = buffs[i];
			if (buff.buff.isMaxValue)
			{
				
				if (buff.buff.isMinus)
				{
					if (buff.realValue < minValue)
					{
						minValue = buff.realValue;
					}
				}
				else
				{
					if (buff.realValue > maxValue)
					{
						maxValue = buff.realValue;
					}
				}
			}
			else
			{
				currentValue += buff.realValue;
			}
		}


		float real = currentValue + maxValue + minValue;
		PRIVORACardMatchProperty forCalc_ = getCardMatchProperty(propName);
		if(forCalc_!=null && buffs.Count>0)
		{
			if(forCalc_.extra.Equals(1))
			{
				float realBufLevel = buffs[0].level;
				int baserDataLevel = data.level;
				if(baserDataLevel<=0)
				{
					baserDataLevel = Mathf.FloorToInt(realBufLevel);
				}
				real = real*(realBufLevel/baserDataLevel);

			}else if(forCalc_.extra.Equals(2))
			{
				float realBufLevel = buffs[0].level;
				int baserDataLevel = data.level;
				if(baserDataLevel<=0)
				{
					baserDataLevel = Mathf.FloorToInt(realBufLevel);
				}
				real = real*(baserDataLevel/realBufLevel);
			}else if(forCalc_.extra.Equals(3))
			{
				real = UnityEngine.Random.Range(-0.5f*real,real);
			}
		}

		return real;

	}


	/// <summary>
	/// i is stepped back after each removal because removeBuff shifts the later wrappers down by
	/// one. A wrapper expires only once its elapsedTime is strictly greater than its duration.
	/// </summary>
	void updateBuffs(float t)
	{
		for (int i = 0; i < allBuffWrappers_.Count; i++)
		{
			DFCBUFFWrapper wrapper = allBuffWrappers_[i];
			wrapper.elapsedTime += t;
			if (wrapper.elapsedTime > wrapper.buff.duration)
			{
				removeBuff(wrapper);
				i--;
			}
		}
	}

	/// <summary>
	/// Buffs are aged with CMM.current.deltaTime. In the "runasclient" state, the hand-held ball is
	/// hidden again 1.6 seconds after showball_time, but only while showball_again is set.
	/// </summary>
	private void LateUpdate()
	{
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			updateBuffs(CMM.current.deltaTime);
		}

		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")
		{
			if (showball_again && (Time.time - showball_time) >= 1.6f)
			{
				hideFootballAvatar();
			}
		}

	}

	PRIVORACardMatchProperty getCardMatchProperty(string propertyName)
	{		
		// Builds the full set from source on every call and returns the first entry whose name
		// matches, or null. getBuffValue then skips its scaling step.
		return PRIVORAEntityFactory.createBySource<PRIVORACardMatchProperty>().FirstOrDefault(a => a.name.Equals(propertyName));		
	}

	#endregion


	#region
	/// <summary>
	/// 球员将要带着球的位置
	/// </summary>
	public Vector3 thinkingBallPosition(float detalTime = 0)
	{
		// The time parameter is ignored; this returns where the ball is now.
		return PRIVORACoreGameManager.current.football.transform.position;
	}

	public Vector3 footballAvatarPosition { get { return footballAvatar_.transform.position; } }

	/// <summary>
	/// Moves the physical ball to the hand avatar, stops its motion and hides it, then shows the
	/// avatar. isHoldBallByHand reads the avatar's active state.
	/// </summary>
	public void displayFootballAvatar()
	{
		PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
		ball.transform.position = footballAvatar_.transform.position;
		ball.setColliderEnabled(true);
		ball.StopRigibodyMove();
		ball.setRigiboadyfalse();
		ball.transform.gameObject.SetActive(false);
		footballAvatar_.gameObject.SetActive(true);
	}

	public void hideFootballAvatar()
	{
		// Does the reverse of displayFootballAvatar: it places the ball at the avatar, shows the
		// ball and hides the avatar.
		PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
		ball.transform.position = footballAvatar_.transform.position;
		ball.transform.gameObject.SetActive(true);
		ball.setRigiboadyfalse();
		ball.setHideThing();
		footballAvatar_.gameObject.SetActive(false);
	}

	/// <summary>
	/// 当前球员是否是带球球员
	/// </summary>
	public bool isPossessingBaller()
	{
		return this == PRIVORACoreGameManager.current.possessingBaller;
	}

	/// <summary>
	/// 判断是否是角球中的当前定位球员
	/// </summary>
	/// <returns>The corner baller.</returns>
	public bool isCornerBaller()
	{
		// Always returns false in the "runasclient" state.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")
		{
			return false;
		}

		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKickNext)
		{
			return this == team.rightCornerBaller || this == team.leftCornerBaller;
		}
		return false;
	}

	/// <summary>
	/// 是否是手上的球员
	/// </summary>
	public bool isHoldBallByHand
	{
		get
		{
			return footballAvatar_.gameObject.activeSelf;
		}
	}

	/// <summary>
	/// 判断是否优先传球
	/// </summary>
	/// <returns><c>true</c>, if kick firstly was ised, <c>false</c> otherwise.</returns>
	public bool isKickFirstly()
	{
		return this != PRIVORACoreGameManager.current.lastKickedBaller;
	}

	public void rangeColliderLieDown()
	{
	}

	public void rangeColliderStandUp()
	{
	}

	/// <summary>
	/// 消耗生命值,飘字信息的添加
	/// </summary>
	/// <param name="value">消耗的数值</param>
	public void consumeEnergy(float value, bool showFlyingText = true)
	{
		// Two percent modifiers: OtherHPCutPer raises the cost and ourHPCutPer lowers it. Example:
		// 100 with 20 and 10 gives 100 * 1.2 * 0.9 = 108.
		float forCalc = value * (1 + data.OtherHPCutPer / 100.0f);
		forCalc = forCalc * (1.0f - data.ourHPCutPer / 100.0f);
		cutBallerHp(PRIVORABloodChangeType.DECREASE, forCalc, forCalc, this, showFlyingText);
	}

	/// <summary>
	/// 专属于门将的耐力消耗，区别在于如果配置了单次射门耐力消耗时上限，增加了判断逻辑
	/// </summary>
	/// <param name="value"></param>
	/// <param name="showFlyingText"></param>
	public void consumeEnergyForGK(float value, bool showFlyingText = true)
	{
		float forCalc = value * (1 + data.OtherHPCutPer / 100.0f);
		forCalc = forCalc * (1.0f - data.ourHPCutPer / 100.0f);
		// A nonzero singleShootScoreLimit caps one hit at that percent of hpMaxValue. With max 500
		// and limit 10, any cost over 50 becomes 50.
		if (data.singleShootScoreLimit != 0)
		{
			float cutPro = data.singleShootScoreLimit / 100.0f;
			float max1 = hpMaxValue * cutPro;
			if (forCalc > max1)
			{
				forCalc = max1;
			}
		}

		if (isShiZiHouNew())
		{
			// The integer Random.Range excludes its upper bound, so the index stays inside
			// randomEnergyPers.
			int index = UnityEngine.Random.Range(0, randomEnergyPers.Length);
			forCalc = forCalc * randomEnergyPers[index];
		}

		cutBallerHp(PRIVORABloodChangeType.DECREASE, forCalc, forCalc, this, showFlyingText);
	}

	/// <summary>
	/// 专属于主队增加斗志点的耐力消耗
	/// </summary>
	/// <param name="value"></param>
	/// <param name="showFlyingText"></param>
	public void consumeEnergyForAddOurTeamSkillPoint(float value, bool showFlyingText = true)
	{
		// Passes the value on unchanged, with no percent modifiers.
		cutBallerHp(PRIVORABloodChangeType.DECREASE, value, value, this, showFlyingText);
	}

	/// <summary>
	/// 增加生命值,飘字信息的添加
	/// </summary>
	/// <param name="value">恢复的数值</param>
	public void recoveryEnergy(float value, bool showFlyingText = true)
	{
		cutBallerHp(PRIVORABloodChangeType.ADD, value, value, this, showFlyingText);
	}

	/// <summary>
	/// 改变生命值,飘字信息的添加
	/// </summary>
	/// <param name="value">改变的数值</param>
	public void modifyEnergy(PRIVORABloodChangeType bloodChangeType, float value, bool showFlyingText = true)
	{
		float forCalc = value;

		// Only decreases go through the two percent modifiers; additions pass through unchanged.
		if (bloodChangeType == PRIVORABloodChangeType.DECREASE)
		{
			forCalc = value * (1 + data.OtherHPCutPer / 100.0f);
			forCalc = forCalc * (1.0f - data.ourHPCutPer / 100.0f);
		}
		cutBallerHp(bloodChangeType, forCalc, forCalc, this, showFlyingText);
	}


	/// <summary>
	/// 改变生命上限
	/// </summary>
	/// <param name="value">改变的数值</param>
	public void modifyMaxEnergy(float value)
	{
		// Only the cap changes; the current value is left as it is.
		hpMaxValue += value;
	}

	#endregion


	/// <summary>
	/// 是否在主摄像机范围内.
	/// </summary>
	/// <returns><c>true</c>, if in camera range was ised, <c>false</c> otherwise.</returns>
	public bool isInCameraRange()
	{
		Vector3 viewPos = PRIVORACoreGameManager.current.switchCameras.current.WorldToViewportPoint(transform.position);
		// Compares the viewport position with the configured limits. The lower y bound sits 0.1
		// below the lower x bound.
		if (viewPos.x > DFCGM.current.configData.viewportLimitMin
			&& viewPos.y > DFCGM.current.configData.viewportLimitMin - 0.1f
			&& viewPos.x < DFCGM.current.configData.viewportLimitMax
			&& viewPos.y < DFCGM.current.configData.viewportLimitMax)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 获取身体高度
	/// </summary>
	public Vector3 bodyHeight
	{
		get
		{
			// Scales 1.76 units up by localScale.x only.
			return 1.76f * Vector3.up * transform.localScale.x;
		}
	}

	public PRIVORASingleAI currentExeAI
	{
		get
		{
			return currentExeAI_;
		}

		// currentExeAIString follows the assigned AI's full type name and is empty when the AI is
		// null.
		set
		{
			currentExeAI_ = value;

			if (currentExeAI_ != null)
			{
				currentExeAIString = currentExeAI_.GetType().FullName;
			}
			else
			{
				currentExeAIString = "";
			}
		}
	}


	public void setTableFormationPosition(Vector3 pos)
	{
		tableFormationPosition = pos;
	}

	public void resetSameCountAndSortNumber()
	{
		// All four counters are set to -99.
		AttackScopeAISameCount = -99;
		AttackScopeAISortNumber = -99;
		IdleDefenseAISameCount = -99;
		IdleDefenseAISortNumber = -99;
	}


	public void initTeamSkillAndAddBuff()
	{
		//战术技能在这里初始化
		teamSkillIds.Clear();

		// Only tower buffs with buffType 2 and an effectValue other than "0" add a skill id.
		// Convert.ToInt32 throws if the text is not a number.
		if (team.data.towerSkillBuffs != null && team.data.towerSkillBuffs.Length != 0)
		{
			for (int i = 0; i < team.data.towerSkillBuffs.Length; i++)
			{
				PRIVORATowerBuff towerSkill = team.data.towerSkillBuffs[i];
				if (towerSkill.buffType == 2 && towerSkill.effectValue.Equals("0") == false)
				{
					int skillId = Convert.ToInt32(towerSkill.effectValue);
					teamSkillIds.Add(skillId);
				}
			}
		}

		string teamSkillIdsString = "";
		for (int i = 0; i < teamSkillIds.Count; i++)
		{
			teamSkillIdsString = teamSkillIdsString + "," + teamSkillIds[i];
		}

		// When no ids are found, data.teamSkills and teamSkillCDTimes keep their old contents.
		if (teamSkillIds.Count > 0)
		{
			data.teamSkills = new PRIVORACardSkill[teamSkillIds.Count];
			teamSkillCDTimes = new float[teamSkillIds.Count];

			for (int i = 0; i < teamSkillIds.Count; i++)
			{
				int skillId = teamSkillIds[i];
				PRIVORACardSkill privoraCardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(skillId);
				privoraCardSkill.level = 1;
				// Each skill is built at level 1 and cloned, then its id, name, memo and title are
				// copied onto the clone. Its cooldown slot starts at -1.
				data.teamSkills[i] = privoraCardSkill.cloneField<PRIVORACardSkill>();
				data.teamSkills[i].id = skillId;
				teamSkillCDTimes[i] = -1;
				data.teamSkills[i].name = privoraCardSkill.name;
				data.teamSkills[i].memo = privoraCardSkill.memo;
				data.teamSkills[i].title = privoraCardSkill.title;

				// Only skill 8001 rolls its buffs here. Each buff with pr above 0 is applied when
				// a 0 to 100 roll falls below pr, handed to preAddBuffs with this player as the
				// target.
				if (skillId == 8001)
				{
					DFCBUFFWrapper[] buffWrappers = data.teamSkills[i].buffs;
					if (buffWrappers != null)
					{
						for (int j = 0; j < buffWrappers.Length; j++)
						{
							DFCBUFFWrapper wrp = buffWrappers[j];
							if (wrp != null && wrp.pr > 0)
							{
								if (UnityEngine.Random.Range(0.0f, 100.0f) < wrp.pr)
								{
									PRIVORACoreGameManager.current.preAddBuffs(this, null, wrp, data.teamSkills[i]);
								}
							}
						}
					}


				}
			}
		}


	}

	/// <summary>
	/// City橙球场初始化球员能力值
	/// </summary>
	/// <param name="per">Per. 负数减少或者 是正数增加响应百分比</param>
	public void initCityMatch(int per)
	{
		// Scales ten stats by 1 + per / 100 and lifts any result of 0 or less to 1. Example: per
		// -30 scales by 0.7; per -100 gives 0, which becomes 1.
		float forCalc = 1 + per / 100.0f;
		data.energy = data.energy * forCalc;
		if (data.energy <= 0)
		{
			data.energy = 1;
		}

		data.header = data.header * forCalc;
		if (data.header <= 0)
		{
			data.header = 1;
		}

		data.shoot = data.shoot * forCalc;
		if (data.shoot <= 0)
		{
			data.shoot = 1;
		}

		data.passBall = data.passBall * forCalc;
		if (data.passBall <= 0)
		{
			data.passBall = 1;
		}

		data.dribbling = data.dribbling * forCalc;
		if (data.dribbling <= 0)
		{
			data.dribbling = 1;
		}

		data.spot = data.spot * forCalc;
		if (data.spot <= 0)
		{
			data.spot = 1;
		}


		data.compete = data.compete * forCalc;
		if (data.compete <= 0)
		{
			data.compete = 1;
		}

		data.tackle = data.tackle * forCalc;
		if (data.tackle <= 0)
		{
			data.tackle = 1;
		}

		data.catchSaves = data.catchSaves * forCalc;
		if (data.catchSaves <= 0)
		{
			data.catchSaves = 1;
		}

		data.kickOff = data.kickOff * forCalc;
		if (data.kickOff <= 0)
		{
			data.kickOff = 1;
		}

		// Like addBuff, this ends by calling dataRevise.init so it sees the new stats.
		dataRevise.init();
	}

	public void initCoachSkills(PRIVORACoach[] coachs)
	{
		List<PRIVORACoach> availableCoachs = new List<PRIVORACoach>();
		if (coachs != null && coachs.Length != 0)
		{
			for (int i = 0; i < coachs.Length; i++)
			{
				PRIVORACoach coach = coachs[i];
				// Skips coaches whose identity is 0 or whose skillId is not positive. Each
				// remaining coach adds one skill, built the same way as the team skills.
				if (coach.identity != 0 && coach.skillId > 0)
				{
					availableCoachs.Add(coach);
				}
			}
		}

		//insert all coach skills ( except null) into card for active.
		if (availableCoachs.Count > 0)
		{
			data.coachSkills = new PRIVORACardSkill[availableCoachs.Count];

			for (int i = 0; i < availableCoachs.Count; i++)
			{
				int skillId = availableCoachs[i].skillId;
				PRIVORACardSkill privoraCardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(skillId);
				privoraCardSkill.level = 1;
				data.coachSkills[i] = privoraCardSkill.cloneField<PRIVORACardSkill>();
				data.coachSkills[i].id = skillId;
				data.coachSkills[i].name = privoraCardSkill.name;
				data.coachSkills[i].memo = privoraCardSkill.memo;
				data.coachSkills[i].title = privoraCardSkill.title;
			}
		}
	}


	public float sqrDistanceFromBall
	{
		get
		{
			return (transform.position - PRIVORACoreGameManager.current.football.transform.position).sqrMagnitude;
		}
	}

	public Transform leftFootTransform
	{
		get;
		private set;
	}

	public Transform leftHandTransform
	{ get; private set; }

	public Transform leftLowLegTranform
	{
		get;
		private set;
	}

	public Transform rightHandTransform
	{
		get;
		private set;
	}

	public Transform rightFootTransform
	{
		get;
		private set;
	}

	//右小腿段
	public Transform rightLowLegTranform
	{
		get;
		private set;
	}

	//头部骨骼段
	public Transform headTranform
	{
		get;
		private set;
	}

	//身体骨骼段
	public Transform bodyTranform
	{
		get;
		private set;
	}

	//盆骨骨骼
	public Transform pelvis
	{
		get;
		private set;
	}

	public Transform rightShoulderTranform
	{ get; private set; }

	public float minDistanceFromLimbs(Vector3 pos)
	{
		// Compares squared distances and takes one square root of the smallest, giving the
		// distance to the nearest of the two hands and two feet.
		return Mathf.Sqrt(Mathf.Min((leftFootTransform.position - pos).sqrMagnitude, 
			(leftHandTransform.position - pos).sqrMagnitude, 
			(rightHandTransform.position - pos).sqrMagnitude,
			(rightFootTransform.position - pos).sqrMagnitude));    
	}

	public Transform currentFrontFoot()
	{
		// Both feet are moved into the player's local space. The foot with the larger z, further
		// along the player's forward axis, counts as the front foot.
		Vector3 local1 = transform.InverseTransformPoint(leftFootTransform.position);
		Vector3 local2 = transform.InverseTransformPoint(rightFootTransform.position);

		if (local1.z > local2.z)
		{
			return leftFootTransform;
		}
		return rightFootTransform;
	}

	public Transform currentFrontFootCollider()
	{
		// Returns the same transform as currentFrontFoot.
		if (currentFrontFoot() != leftFootTransform)
		{
			return rightFootTransform;
		}

		return leftFootTransform;
	}

	public float currentFrontFootFactor()
	{
		// Gives 1 when the right foot leads and -1 when the left one does.
		if (currentFrontFoot() != leftFootTransform)
		{
			return 1.0f;
		}
		return -1.0f;
	}

	public Vector3 moveTarget
	{
		get
		{
			return moveTarget_;
		}
	}

	/// <summary>
	/// 设置所有碰撞盒启用状态（摄像机控制脚本调用）
	/// </summary>
	/// <param name="enabled">是否启用</param>
	public void setColliderEnabledByCamera(bool enabled)
	{
	}

	public bool getBodyColliderEnable()
	{
		return bodyColliderEnable_;
	}

	/// <summary>
	/// 设置碰撞盒启用状态
	/// </summary>
	/// <param name="enabled">是否启用</param>
	public void setBodyColliderEnabled(bool enabled)
	{
	}

	/// <summary>
	/// 设置碰撞盒启用状态
	/// </summary>
	/// <param name="enable">是否启用</param>
	public void setColiderState(bool enable)
	{
		// Sets every collider in allColliders_ to the same state; a null or empty array does
		// nothing.
		if (allColliders_ != null && allColliders_.Length > 0)
		{
			for (int i = 0; i < allColliders_.Length; i++)
			{
				allColliders_[i].enabled = enable;
			}
		}
	}
}
