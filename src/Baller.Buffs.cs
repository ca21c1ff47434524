/*
 * Keeps a baller's buff state and the stats derived from it, and carries a set of small ball,
 * energy, camera and limb helpers. Buffs are grouped by card property name in buffDic_ and also
 * kept in allBuffWrappers_. addBuff and removeBuff measure the property's combined buff value
 * before and after the list changes and write only that difference into data. LateUpdate ages
 * every buff each frame, and updateBuffs removes the expired ones through removeBuff.
 * pvp_showBuffEffect handles the visual side: it parses a '#'-separated message, uses the single
 * shared lastFXPosition to clear or extend the previous effect, and takes new effect instances
 * from the object pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public partial class Baller : Character
{
	/// <summary>
	/// The message holds triples of name#position#seconds, for example "a#2#5#b#1#3" for two
	/// effects; fields after the last full triple are dropped by Length/3, and a position or time
	/// that is not an integer makes int.Parse throw.
	/// </summary>
	public void pvp_showBuffEffect(string msg){
		string[] msgList = msg.Split('#');
		if (msgList.Length < 3) {
			return;
		}
		for (int i = 0; i < msgList.Length/3; i++) {
			string fxName = msgList [3 * i];
			FXPositionType fxPos = (FXPositionType)int.Parse (msgList [3 * i + 1]);
			int time = int.Parse (msgList [3 * i + 2]);
			Transform tmpParent = base.transform;
			Transform tmpParent1 = null;
			// The loaded prefab is also kept in SkillFXBigObj, so that field always holds the
			// prefab of the entry processed last.
			this.SkillFXBigObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Buff/" + fxName);
			GameObject prefab = this.SkillFXBigObj;
			// A missing prefab skips only this entry, and streamerEffects is let through because
			// it swaps a material and spawns nothing.
			if (!(prefab != null) && fxPos != FXPositionType.streamerEffects)
			{
				continue;
			}
			float autoTime = time;
			// A time of 999 ends the whole message at once, so this entry and every entry after it
			// show nothing.
			if (autoTime == 999)
			{
				return;
			}
			bool needReturn = false;
			// 清除上次的BUff
			if (lastFXPosition != FXPositionType.NONO)
			{
				
				Transform lastParent = null;
				Transform lastParent2 = null;
				if (lastFXPosition == FXPositionType.bodyTranform)
				{
					lastParent = bodyTranform;
				}
				else if (lastFXPosition == FXPositionType.currentPosition)
				{
					lastParent = base.transform;
				}
				else if (lastFXPosition == FXPositionType.headTranform)
				{
					lastParent = headTranform;
				}
				else if (lastFXPosition == FXPositionType.leftFootTransform)
				{
					lastParent = leftFootTransform;
				}
				else if (lastFXPosition == FXPositionType.leftHandTransform)
				{
					lastParent = leftHandTransform;
				}
				else if (lastFXPosition == FXPositionType.leftLowLegTranform)
				{
					lastParent = leftLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.pelvis)
				{
					lastParent = pelvis;
				}
				else if (lastFXPosition == FXPositionType.rightFootTransform)
				{
					lastParent = rightFootTransform;
				}
				else if (lastFXPosition == FXPositionType.rightHandTransform)
				{
					lastParent = rightHandTransform;
				}
				else if (lastFXPosition == FXPositionType.rightLowLegTranform)
				{
					lastParent = rightLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.bothHandTransform)
				{
					lastParent = leftHandTransform;
					lastParent2 = rightHandTransform;
				}
				else if (lastFXPosition == FXPositionType.bothFootTransform)
				{
					lastParent = leftFootTransform;
					lastParent2 = rightFootTransform;
				}
				else if (lastFXPosition == FXPositionType.bothLowLegTransform)
				{
					lastParent = leftLowLegTranform;
					lastParent2 = rightLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.streamerEffects)
				{
					lastParent = null;
					lastParent2 = null;
				}
				else
				{
					lastParent = base.transform;
				}
				if (lastParent != null)
				{
					for (int i2 = 0; i2 < lastParent.childCount; i2++)
					{
						Transform childTrans = lastParent.GetChild(i2);
						
						if (childTrans != null && childTrans.CompareTag(Buff_Skill_Tag))
						{
							CCFXAutoTime childCCFXAutoTime = childTrans.GetComponent<CCFXAutoTime>();
							if (childCCFXAutoTime != null)
							{
								// When the same effect is already showing, its timer is extended
								// rather than a second copy being spawned: with exeTime 10,
								// elapsed 8 and a new time of 5, the remaining 2 is under 5, so
								// exeTime becomes 13.
								if (childCCFXAutoTime.fxId.Equals(fxName))
								{
									needReturn = true;
									if (childCCFXAutoTime.exeTime - childCCFXAutoTime.currentElapsedTime < autoTime)
									{
										childCCFXAutoTime.exeTime = autoTime + childCCFXAutoTime.currentElapsedTime;
									}
								}
								else
								{
									// A tagged buff effect with a different id is hidden rather
									// than destroyed, which leaves it in place for the pool.
									childTrans.gameObject.SetActive(false);
								}
							}
							
						}
					}
				}
				
				if (lastParent2 != null)
				{
					for (int i2 = 0; i2 < lastParent2.childCount; i2++)
					{
						Transform childTrans = lastParent2.GetChild(i2);

						if (childTrans != null && childTrans.CompareTag(Buff_Skill_Tag))
						{
							CCFXAutoTime childCCFXAutoTime2 = childTrans.GetComponent<CCFXAutoTime>();
							// On the second bone, a tagged child is hidden whenever its timer is
							// missing or its id differs.
							if (childCCFXAutoTime2 != null && childCCFXAutoTime2.fxId.Equals(fxName))
							{
								if (childCCFXAutoTime2.exeTime - childCCFXAutoTime2.currentElapsedTime < autoTime)
								{
									childCCFXAutoTime2.exeTime = autoTime + childCCFXAutoTime2.currentElapsedTime;
								}
							}
							else
							{
								childTrans.gameObject.SetActive(false);
							}
							
						}
					}
				}
			}
			// The break leaves the loop, so after an effect has been extended no further triples
			// in the message are handled.
			if (needReturn)
			{
				break;
			}
			
			if (fxPos == FXPositionType.bodyTranform)
			{
				tmpParent = bodyTranform;
			}
			else if (fxPos == FXPositionType.currentPosition)
			{
				tmpParent = base.transform;
			}
			else if (fxPos == FXPositionType.headTranform)
			{
				tmpParent = headTranform;
			}
			else if (fxPos == FXPositionType.leftFootTransform)
			{
				tmpParent = leftFootTransform;
			}
			else if (fxPos == FXPositionType.leftHandTransform)
			{
				tmpParent = leftHandTransform;
			}
			else if (fxPos == FXPositionType.leftLowLegTranform)
			{
				tmpParent = leftLowLegTranform;
			}
			else if (fxPos == FXPositionType.pelvis)
			{
				tmpParent = pelvis;
			}
			else if (fxPos == FXPositionType.rightFootTransform)
			{
				tmpParent = rightFootTransform;
			}
			else if (fxPos == FXPositionType.rightHandTransform)
			{
				tmpParent = rightHandTransform;
			}
			else if (fxPos == FXPositionType.rightLowLegTranform)
			{
				tmpParent = rightLowLegTranform;
			}
			else if (fxPos == FXPositionType.bothHandTransform)
			{
				tmpParent = leftHandTransform;
				tmpParent1 = rightHandTransform;
			}
			else if (fxPos == FXPositionType.bothFootTransform)
			{
				tmpParent = leftFootTransform;
				tmpParent1 = rightFootTransform;
			}
			else if (fxPos == FXPositionType.bothLowLegTransform)
			{
				tmpParent = leftLowLegTranform;
				tmpParent1 = rightLowLegTranform;
			}
			else if (fxPos == FXPositionType.streamerEffects)
			{   //变装
				tmpParent = null;
				tmpParent1 = null;
				string tFxName = fxName.ToString();
				changeSkinnedMeshMaterial(tFxName,5);
			}
			else
			{
				tmpParent = base.transform;
			}

			// This is recorded before spawning, and the next call uses it to find what to clear.
			lastFXPosition = fxPos;
		    
		    if (tmpParent != null)
			{
				// The pool key is the prefab name with "(Clone)" added; the timer on the popped
				// instance is reset so that a reused object runs its full time from zero.
				CCFXAutoTime fxTimer = GM.current.objectPool.pop(fxName + "(Clone)", prefab, tmpParent).transform.GetAnyComponent<CCFXAutoTime>();
				if (fxTimer != null)
				{
					fxTimer.exeTime = autoTime;
					fxTimer.currentElapsedTime = 0;
					fxTimer.Init_Start();
				}
				
			}
			// The both-hands, both-feet and both-lower-legs positions set this second parent,
			// which spawns a second copy with the same timing.
			if (tmpParent1 != null)
			{
				CCFXAutoTime fxTimer = GM.current.objectPool.pop(fxName + "(Clone)", prefab, tmpParent1).transform.GetAnyComponent<CCFXAutoTime>();
				if (fxTimer != null)
				{
					fxTimer.exeTime = autoTime;
					fxTimer.currentElapsedTime = 0;
					fxTimer.Init_Start();
				}
			}
		}

	}

	/// <summary>
	/// This works like addBuff but writes into dataTemp and uses preBuffDic_. It does no repeat
	/// eviction, assigns no index and makes no sync call.
	/// </summary>
	public void preAddBuff(BUFFWrapper buffWrapper)
	{
		List<BUFFWrapper> list;

		if (preBuffDic_.ContainsKey(buffWrapper.buff.cardPropertyName))
		{
			list = preBuffDic_[buffWrapper.buff.cardPropertyName];
		}
		else
		{
			list = new List<BUFFWrapper>();
			preBuffDic_.Add(buffWrapper.buff.cardPropertyName, list);
		}

		float lastValue = getPreBuffValue(buffWrapper.buff.cardPropertyName);
		list.Add(buffWrapper);
		float currentBuffWrapperValue = getPreBuffValue(buffWrapper.buff.cardPropertyName) - lastValue;
		float value = dataTemp.getValue<float>(buffWrapper.buff.cardPropertyName);
		dataTemp.setValue(buffWrapper.buff.cardPropertyName, (value + currentBuffWrapperValue) * energyCoefficient);

	}
	
	
	
	/// <summary>
	/// The index taken from buffIndex gives buffs their order of arrival, which the eviction below
	/// relies on to find the oldest copy.
	/// </summary>
	public void addBuff(BUFFWrapper buffWrapper)
	{
		buffWrapper.index = buffIndex++;
		List<BUFFWrapper> list;
		
		if (buffDic_.ContainsKey(buffWrapper.buff.cardPropertyName))
		{
			list = buffDic_[buffWrapper.buff.cardPropertyName];
		}
		else
		{
			list = new List<BUFFWrapper>();
			buffDic_.Add(buffWrapper.buff.cardPropertyName, list);
		}
		// The oldest copies with the same buff id are removed until repeatCount-1 are left, so
		// with the new one added the total is repeatCount. With repeatCount 2 and two copies
		// present, one copy is removed.
		var sameBuff = allBuffWrappers_.Where(a=>a.buff.id==buffWrapper.buff.id).OrderBy(a=>a.index).ToList();
		
		while (sameBuff.Count > buffWrapper.buff.repeatCount - 1)
		{
			removeBuff(sameBuff[0]);
			sameBuff.RemoveAt(0);
		}
		
		// Only the change in the combined value is applied. For example, with a max-type buff of 7
		// already present, adding a max-type buff of 4 changes the sum by 0.
		float lastValue = getBuffValue(buffWrapper.buff.cardPropertyName);
		list.Add(buffWrapper);
		allBuffWrappers_.Add(buffWrapper);
		float currentBuffWrapperValue = getBuffValue(buffWrapper.buff.cardPropertyName);
		float buffValue = currentBuffWrapperValue - lastValue;//实际上加上的属性值
		float value = data.getValue<float>(buffWrapper.buff.cardPropertyName);
		// The coefficient multiplies the whole new total, not just the added part.
		data.setValue(buffWrapper.buff.cardPropertyName, (value + buffValue) * energyCoefficient);

		// For ids 101 to 112 the property name must contain "Percentage", or Substring throws. The
		// text before it names a flat field, which is raised by base value times the percent
		// change / 100. For example, base 200 with a change of 10 adds 20.
		if (buffWrapper.buff.cardPropertyId >= 101 && buffWrapper.buff.cardPropertyId <= 112)
		{
			int index = buffWrapper.buff.cardPropertyName.IndexOf("Percentage");
			string fieldName = buffWrapper.buff.cardPropertyName.Substring(0, index);
			buffValue = baseData.getValue<float>(fieldName) * (currentBuffWrapperValue - lastValue) / 100;

			float value2 =  data.getValue<float>(fieldName);
			data.setValue(fieldName, (value2 + buffValue) * energyCoefficient);
		}

		// Id 67 adds half of the base shot value each time a buff is added, whatever its own value
		// is.
		if (buffWrapper.buff.cardPropertyId == 67)
		{
			string fieldName = "shoot";
			
			buffValue = baseData.getValue<float>(fieldName) * 0.5f;
			float value1 = data.getValue<float>(fieldName);
			data.setValue(fieldName, (value1 + buffValue) * energyCoefficient);
		}
		if (buffWrapper.buff.cardPropertyId == 68)
		{
			string fieldName2 = "skillSpeedAdditionPer";
			float bonus = data.getValue<float>(buffWrapper.buff.cardPropertyName);
			// Id 68 rolls an integer from 0 to 99. If the roll is below the property's current
			// total, skillSpeedAdditionPer is overwritten with -60 rather than added to.
			int percent = UnityEngine.Random.Range(0, 100); 
			if (percent < bonus)
			{
				float currentAdditionPer = data.getValue<float>(fieldName2);
				data.setValue(fieldName2, -60);
			}
		}
		if (buffWrapper.buff.cardPropertyId == 77)
		{
			
			string fieldName3 = "kickOff";
			
			float bonus = data.getValue<float>(buffWrapper.buff.cardPropertyName);
			int maxValue = 50;
			// Id 77 holds the property at 50. When a buff takes the total across 50, for example
			// from 40 to 60, kickOff is lowered only for the 10 points below the cap, by base
			// kickOff × 10/100.
			if (bonus > maxValue) {
				bonus = maxValue;
				data.setValue(buffWrapper.buff.cardPropertyName, bonus * energyCoefficient);
				if (lastValue < maxValue && currentBuffWrapperValue >= maxValue) {
					float dValue = maxValue - lastValue;
					float currentKickOff = data.getValue<float> (fieldName3);
					float currentKickOffBuffValue = baseData.getValue<float> (fieldName3) * (dValue / 100f);
					data.setValue (fieldName3, currentKickOff - currentKickOffBuffValue);
				}
			} else {
				float currentKickOff = data.getValue<float>(fieldName3);
				float currentKickOffBuffValue = baseData.getValue<float>(fieldName3) * (buffValue/ 100f);
				data.setValue(fieldName3, currentKickOff - currentKickOffBuffValue);
			}
		}
		
		if (buffWrapper.buff.cardPropertyId == 87)
		{//空中赶路，跳起头球加强
			string fieldName1 = "shoot";
			string fieldName2 = "header";
			
			// Id 87 uses the full current total of the property, not the change. With base shoot
			// 80 and a total of 25, header gains 80/100×25 = 20.
			float bonus = data.getValue<float>(buffWrapper.buff.cardPropertyName);
			buffValue = baseData.getValue<float>(fieldName1) / 100 * bonus;
			float value1 = data.getValue<float>(fieldName2);
			data.setValue(fieldName2, (value1 + buffValue) * energyCoefficient);
		}
		
		
		
		// The derived data is passed on only after every field has been updated, then dataRevise
		// is initialised again.
		syncRealData();
 
		dataRevise.init();


    }
	
	
	/// <summary>
	/// Goes through every buff in allBuffWrappers_, not just negative ones. The loop runs backwards
	/// because removeBuff takes each entry out of the list being walked.
	/// </summary>
	public void removeAllDebuffs()
	{
        for (int i = allBuffWrappers_.Count - 1; i >= 0; i--)
		{
			removeBuff(allBuffWrappers_[i]);
		}
	}

	/// <summary>
	/// Takes buffs out of both collections without undoing their effect on data and without a sync,
	/// so stats keep their buffed values.
	/// </summary>
	public void removeAllBuffs()
	{
		for (int i = allBuffWrappers_.Count - 1; i >= 0; i--)
		{
			var buff = allBuffWrappers_[i];
			buffDic_[buff.buff.cardPropertyName].Remove(buff);
			allBuffWrappers_.Remove(buff);
		}
	}
	
	/// <summary>
	/// Mirrors addBuff. Here the difference is after minus before, so it is usually negative and
	/// lowers the stats it had raised. The property's list must already exist in buffDic_, or the
	/// lookup throws.
	/// </summary>
	public void removeBuff(BUFFWrapper buffWrapper)
	{
		if(buffWrapper == null || buffWrapper.buff == null)
			return;
		
		List<BUFFWrapper> list = buffDic_[buffWrapper.buff.cardPropertyName];
		float lastValue = getBuffValue(buffWrapper.buff.cardPropertyName);
		list.Remove(buffWrapper);
		allBuffWrappers_.Remove(buffWrapper);
		float currentBuffWrapperValue = getBuffValue(buffWrapper.buff.cardPropertyName);
		float buffValue = currentBuffWrapperValue - lastValue;
		if (buffWrapper.buff.cardPropertyId >= 101 && buffWrapper.buff.cardPropertyId <= 112)
		{
			buffValue = currentBuffWrapperValue - lastValue;
		}
		
		float value = data.getValue<float>(buffWrapper.buff.cardPropertyName);
		data.setValue(buffWrapper.buff.cardPropertyName, (value + buffValue) * energyCoefficient);

		if (buffWrapper.buff.cardPropertyId >= 101 && buffWrapper.buff.cardPropertyId <= 112)
		{
			int index = buffWrapper.buff.cardPropertyName.IndexOf("Percentage");
			string fieldName = buffWrapper.buff.cardPropertyName.Substring(0, index);
			buffValue = baseData.getValue<float>(fieldName) * (currentBuffWrapperValue - lastValue) / 100;
			float value2 = data.getValue<float>(fieldName);
			data.setValue(fieldName, (value2 + buffValue) * energyCoefficient);

		}
		if (buffWrapper.buff.cardPropertyId == 67)
		{
			string fieldName = "shoot";

			// Id 67 takes back half of base shoot without checking other copies, which matches the
			// fixed half added per addBuff.
			buffValue = baseData.getValue<float>(fieldName) * -0.5f;
			float value1 = data.getValue<float>(fieldName);
			data.setValue(fieldName, (value1 + buffValue) * energyCoefficient);
		}
		if (buffWrapper.buff.cardPropertyId == 68)
		{
			string fieldName2 = "skillSpeedAdditionPer";

			float currentAdditionPer = data.getValue<float>(fieldName2);
			// Id 68 always puts skillSpeedAdditionPer back to 0, even if the -60 roll never
			// happened.
			data.setValue(fieldName2, 0);
		}
		if (buffWrapper.buff.cardPropertyId == 77)
		{
			string fieldName3 = "kickOff";

			
			float currentKickOff = data.getValue<float>(fieldName3);
			// When buffValue is negative this subtraction raises kickOff again. No 50 cap is
			// applied on removal.
			float currentKickOffBuffValue = baseData.getValue<float>(fieldName3) * (buffValue / 100f);
			data.setValue(fieldName3, currentKickOff - currentKickOffBuffValue);
		}
		
		if (buffWrapper.buff.cardPropertyId == 87)
		{//空中赶路，跳起头球加强
			string fieldName1 = "shoot";
			string fieldName2 = "header";
			
			// On removal, header changes by base shoot × change / 100, which uses the change
			// rather than the total that addBuff used.
			buffValue = baseData.getValue<float>(fieldName1) * (buffValue / 100f);
			float value1 = data.getValue<float>(fieldName2);
			data.setValue(fieldName2, (value1 + buffValue) * energyCoefficient);
		}
		syncRealData();
 
		dataRevise.init();
	}
	
	/// <summary>
	/// Plain buffs are summed. Max-type buffs add only the largest positive value, and max-type
	/// minus buffs add only the smallest negative one. For example, 5 and 3 plain, 4 and 7 max, and
	/// -2 and -6 minus give 8+7-6 = 9. The key must exist, or the dictionary throws.
	/// </summary>
	private float getBuffValue(string propName)
	{
		List<BUFFWrapper> list = buffDic_[propName];
        
		float bonusTotal = 0;
		float bonusMax = 0;
		float bonusMin = 0;
		
		for (int i = 0; i < list.Count; i++)
		{
			BUFFWrapper wrapper = list[i];
			
			if (wrapper.buff.isMaxValue)
			{
				if (wrapper.buff.isMinus)
				{
					if (wrapper.realValue < bonusMin)
					{
						bonusMin = wrapper.realValue;
					}
				}
				else
				{
					if (wrapper.realValue > bonusMax)
					{
						bonusMax = wrapper.realValue;
					}
				}
			}
			else
			{
				bonusTotal += wrapper.realValue;
			}
		}
        
		float finalValue =  bonusTotal + bonusMax + bonusMin;
		// A matching property scales the result using the level of the first wrapper in the list.
		// With extra 1, a level 3 skill on a level 6 baller halves the value; extra 2 uses the
		// inverse ratio; extra 3 picks a random value between -0.5 and 1 times the value.
		var matchProperty = getCardMatchProperty(propName);
		if (matchProperty != null && list.Count > 0)
		{
			if (matchProperty.extra.Equals(1))
			{
				float SkillcLevel = list[0].level;
				var ballerLevel = data.level;
				// When the baller has no positive level, the floored skill level is used instead,
				// which makes the ratio about 1.
				if (ballerLevel <= 0)
				{
					ballerLevel = Mathf.FloorToInt(SkillcLevel);
				}
				finalValue = finalValue * SkillcLevel / ballerLevel;
			}
			else if (matchProperty.extra.Equals(2))
			{
				float skillsLevel = list[0].level;
				var ballerLevel = data.level;
				if (ballerLevel <= 0)
				{
					ballerLevel = Mathf.FloorToInt(skillsLevel);
				}
				finalValue = finalValue * ballerLevel / skillsLevel;
			}
			else if (matchProperty.extra.Equals(3))
			{
				finalValue = UnityEngine.Random.Range(-0.5f * finalValue, finalValue);
			}
		}

		return finalValue;
	}

	/// <summary>
	/// Same rules as getBuffValue, but read from preBuffDic_.
	/// </summary>
	private float getPreBuffValue(string propName)
	{
		List<BUFFWrapper> list = preBuffDic_[propName];
        
		float bonusTotal = 0;
		float bonusMax = 0;
		float bonusMin = 0;
		
		for (int i = 0; i < list.Count; i++)
		{
			BUFFWrapper wrapper = list[i];
			
			if (wrapper.buff.isMaxValue)
			{
				if (wrapper.buff.isMinus)
				{
					if (wrapper.realValue < bonusMin)
					{
						bonusMin = wrapper.realValue;
					}
				}
				else
				{
					if (wrapper.realValue > bonusMax)
					{
						bonusMax = wrapper.realValue;
					}
				}
			}
			else
			{
				bonusTotal += wrapper.realValue;
			}
		}
        
		float finalValue =  bonusTotal + bonusMax + bonusMin;
		var matchProperty = getCardMatchProperty(propName);
		if (matchProperty != null && list.Count > 0)
		{
			if (matchProperty.extra.Equals(1))
			{
				float SkillcLevel = list[0].level;
				var ballerLevel = data.level;
				if (ballerLevel <= 0)
				{
					ballerLevel = Mathf.FloorToInt(SkillcLevel);
				}
				finalValue = finalValue * SkillcLevel / ballerLevel;
			}
			else if (matchProperty.extra.Equals(2))
			{
				float skillsLevel = list[0].level;
				var ballerLevel = data.level;
				if (ballerLevel <= 0)
				{
					ballerLevel = Mathf.FloorToInt(skillsLevel);
				}
				finalValue = finalValue * ballerLevel / skillsLevel;
			}
			else if (matchProperty.extra.Equals(3))
			{
				finalValue = UnityEngine.Random.Range(-0.5f * finalValue, finalValue);
			}
		}

		return finalValue;
	}
	
	/// <summary>
	/// Times accumulate per wrapper. A buff is removed only once elapsedTime is strictly greater
	/// than its duration. i is stepped back because removeBuff shifts the next wrapper into the
	/// current slot.
	/// </summary>
	private void updateBuffs(float t) {
		for (int i = 0; i < allBuffWrappers_.Count; i++)
		{
			BUFFWrapper wrapper = allBuffWrappers_[i];
			wrapper.elapsedTime += t;
			
			if (wrapper.elapsedTime > wrapper.buff.duration) {
				removeBuff(wrapper);
				i--;
			}
		}
	}

	private void LateUpdate()
	{
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			// Buff timers advance with the game manager's deltaTime.
			updateBuffs(GM.current.deltaTime);
		}
		
		// When running as a client, once showball_again is set the held-ball avatar is hidden 1.6
		// s after showball_time.
		if(GM.current.playerClub.pvpState == "runasclient" && showball_again && Time.time - showball_time >= 1.6f){
			hideFootballAvatar ();
		}
	}
	
	private CardMatchProperty getCardMatchProperty(string propertyName)
	{
		// Builds the source collection and searches it on every call. It returns the first
		// property whose name matches, or null.
		return CCEntityFactory.createBySource<CardMatchProperty>().FirstOrDefault(a => a.name.Equals(propertyName));
	}
	
	public UnityEngine.Vector3 thinkingBallPosition(float detalTime = 0)
	{
		Football ball = CoreGameManager.current.football;
		return ball.transform.position;
	}
	
	public SingleAI currentExeAI
	{
		get { return currentExeAI_; }
		// Setting the AI also records its full type name, or an empty string for null, in
		// currentExeAIString.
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
	
	public UnityEngine.Vector3 footballAvatarPosition
	{
		get { return footballAvatar_.transform.position; }
	}

	/// <summary>
	/// Moves the real ball to the held avatar, stops it, switches off its rigidbody and hides it,
	/// then shows the avatar. After this isHoldBallByHand is true.
	/// </summary>
	public void displayFootballAvatar()
	{
		Football football = CoreGameManager.current.football;

		football.transform.position = footballAvatar_.transform.position;

		
		football.setColliderEnabled(true);
		football.StopRigibodyMove();
		football.setRigiboadyfalse();
		football.transform.gameObject.SetActive(false);
		footballAvatar_.gameObject.SetActive(true);
	}

	/// <summary>
	/// Does the reverse of displayFootballAvatar: the ball reappears where the avatar was and the
	/// avatar is hidden.
	/// </summary>
	public void hideFootballAvatar()
	{
		Football football = CoreGameManager.current.football;
		football.transform.position = footballAvatar_.transform.position;

		football.transform.gameObject.SetActive(true);
		football.setRigiboadyfalse();
		football.setHideThing();
		footballAvatar_.gameObject.SetActive(false);
	}
	
	public bool isPossessingBaller()
	{
		return this == CoreGameManager.current.possessingBaller;
	}
	
	public bool isCornerBaller()
	{
		// Clients never count as the corner taker. Otherwise only the two corner ballers of the
		// team qualify, and only while the match is in CornerKickNext.
		if (GM.current.playerClub.pvpState == "runasclient") {
			return false;
		}
		if (CoreGameManager.current.matchState == MatchState.CornerKickNext)
		{
			return this == team.rightCornerBaller || this == team.leftCornerBaller;
		}
		
		return false;
	}

	public bool isHoldBallByHand
	{
		get { return footballAvatar_.gameObject.activeSelf; }
	}

	/// <summary>
	/// This is true whenever this baller is not the last one who kicked, including when no one has
	/// kicked.
	/// </summary>
	public bool isKickFirstly()
	{
		return this != CoreGameManager.current.lastKickedBaller;
	}

	public void rangeColliderLieDown()
	{
	}

	public void rangeColliderStandUp()
	{
	}
	
	public void consumeEnergy(float value, bool showFlyingText = true)
	{
		// The drain is raised by OtherHPCutPer percent and then lowered by ourHPCutPer percent.
		// With both at 0 the value passes through unchanged.
		var energy = value * (1 + data.OtherHPCutPer / 100);
		energy *= 1 - data.ourHPCutPer / 100;
		cutBallerHp(BloodChangeType.DECREASE, energy, energy, this, showFlyingText);
	}

	public void consumeEnergyForGK(float value, bool showFlyingText = true)
	{
		var energy = value * (1 + data.OtherHPCutPer / 100);
		energy *= 1 - data.ourHPCutPer / 100;

		// A nonzero singleShootScoreLimit caps one drain at that percent of hpMaxValue. Zero turns
		// the cap off.
		if (data.singleShootScoreLimit != 0)
		{
			float per = data.singleShootScoreLimit / 100;
			float hp = hpMaxValue * per;
			if (energy > hp)
			{
				energy = hp;
			}
		}
		// In this case the drain is multiplied by one factor picked at random from
		// randomEnergyPers.
		if (isShiZiHouNew()) {
            int perIndex = UnityEngine.Random.Range(0, randomEnergyPers.Length);
            energy *= randomEnergyPers[perIndex];
		}
		cutBallerHp(BloodChangeType.DECREASE, energy, energy, this, showFlyingText);
	}
	/// <summary>
	/// The value is passed through as it is, with neither percent adjustment.
	/// </summary>
	public void consumeEnergyForAddOurTeamSkillPoint(float value, bool showFlyingText = true) {
		cutBallerHp(BloodChangeType.DECREASE, value, value, this, showFlyingText);
	}

	public void recoveryEnergy(float value, bool showFlyingText = true)
	{
		cutBallerHp(BloodChangeType.ADD, value, value, this, showFlyingText);
	}
	
	public void modifyEnergy(BloodChangeType bloodChangeType, float value, bool showFlyingText = true)
	{
		var energy = value;
		// Only decreases get the percent adjustments. Additions go through as given.
		if (bloodChangeType == BloodChangeType.DECREASE)
		{
			energy = value * (1 + data.OtherHPCutPer / 100);
			energy *= 1 - data.ourHPCutPer / 100;
		}
		cutBallerHp(bloodChangeType, energy, energy, this, showFlyingText);
	}

	public void modifyMaxEnergy(float value)
	{
		// A negative value lowers the maximum. Current energy is not changed here.
		hpMaxValue += value;
	}

	public bool isInCameraRange()
	{
		Vector3 viewportPoint = CoreGameManager.current.switchCameras.current.WorldToViewportPoint(transform.position);
		// The test uses viewport coordinates with strict bounds. The lower bound on y is 0.1 below
		// the minimum, so a baller slightly under the bottom edge still counts.
		if (viewportPoint.x > GM.current.configData.viewportLimitMin
		    && viewportPoint.y > GM.current.configData.viewportLimitMin - 0.1f
		    && viewportPoint.x < GM.current.configData.viewportLimitMax
		    && viewportPoint.y < GM.current.configData.viewportLimitMax)
		{
			return true;
		}
		return false;
	}

	public UnityEngine.Vector3 bodyHeight
	{
		// The height scales with the x component of the local scale, so a scale of 1 gives (0,
		// 1.76, 0).
		get { return 1.76f * UnityEngine.Vector3.up * transform.localScale.x; }
	}

	public void setTableFormationPosition(UnityEngine.Vector3 pos)
	{
		tableFormationPosition = pos;
	}

	public float sqrDistanceFromBall
	{
		get { return (transform.position - CoreGameManager.current.football.transform.position).sqrMagnitude; }
	}

	public UnityEngine.Transform leftFootTransform { get; private set; }
	public UnityEngine.Transform leftHandTransform { get; private set; }
	public UnityEngine.Transform leftLowLegTranform { get; private set; }
	public UnityEngine.Transform rightHandTransform { get; private set; }
	public UnityEngine.Transform rightFootTransform { get; private set; }
	public UnityEngine.Transform rightLowLegTranform { get; private set; }
	public UnityEngine.Transform headTranform { get; private set; }
	public UnityEngine.Transform bodyTranform { get; private set; }
	public UnityEngine.Transform pelvis { get; private set; }
	public UnityEngine.Transform rightShoulderTranform { get; private set; }
    
    
	public float minDistanceFromLimbs(UnityEngine.Vector3 pos)
	{
		// Compares squared distances to both hands and both feet and takes one square root, for
		// the nearest limb only.
		return Mathf.Sqrt(Mathf.Min(new float[]
		{
			(leftFootTransform.position - pos).sqrMagnitude,
			(leftHandTransform.position - pos).sqrMagnitude,
			(rightHandTransform.position - pos).sqrMagnitude,
			(rightFootTransform.position - pos).sqrMagnitude
		}));
	}

	public Transform currentFrontFoot()
	{ 
		Vector3 local_pos_left  = transform.InverseTransformPoint(leftFootTransform.position);
		Vector3 local_pos_right = transform.InverseTransformPoint(rightFootTransform.position);
		
		// The foot further forward along the baller's local z wins. On a tie, the right foot is
		// returned.
		return local_pos_left.z > local_pos_right.z ? leftFootTransform : rightFootTransform;
	}
	
	public Transform currentFrontFootCollider()
	{
		return currentFrontFoot() == leftFootTransform? leftFootTransform : rightFootTransform;
	}

	public float currentFrontFootFactor()
	{
		// The factor is -1 when the left foot is in front and 1 when the right foot is.
		return (currentFrontFoot() == leftFootTransform? -1f : 1f);
	}

	/// <summary>
	/// 训练赛加成: the kind of drill buff the training games put on this baller, and the values
	/// they raise and clear. The "mother" value holds the attack buff, "he" the pass/short-pass
	/// buffs and "she" the miss/control buffs.
	/// </summary>
	public BuffType trainBuffType;
	public float motherBuffValue;
	public float heBuffValue;
	public float sheBuffValue;

	public void setBuffType(BuffType type)
	{
		trainBuffType = type;
	}

	public void resetMotherBuffValueForTrainGame()
	{
		motherBuffValue = 0f;
	}

	/// <summary>
	/// Repeated calls add up until resetMotherBuffValueForTrainGame sets the value back to zero.
	/// The he and she pairs below work the same way.
	/// </summary>
	public void makeBuffMotherCallback(float value)
	{
		motherBuffValue += value;
	}

	public void resetHeBuffValue()
	{
		heBuffValue = 0f;
	}

	public void makeHeBuffCallback(float value)
	{
		heBuffValue += value;
	}

	public void resetSheBuffValue()
	{
		sheBuffValue = 0f;
	}

	public void makeSheBuffCallback(float value)
	{
		sheBuffValue += value;
	}

	/// <summary>
	/// Clears the drill buff from the two-person training game: its kind and all three values.
	/// </summary>
	public void resetTrainGame2PersonHeartbeatBuffEffect()
	{
		// The kind goes back to the enum's default value, which is its zero member.
		trainBuffType = default(BuffType);
		motherBuffValue = 0f;
		heBuffValue = 0f;
		sheBuffValue = 0f;
	}

	/// <summary>
	/// The shot strength of the card, the value the attack drill buff is raised by.
	/// </summary>
	public float attackPower()
	{
		return data.shootStrength;
	}

	/// <summary>
	/// Starts the match copy of the card data again from the card, as syncData does, so buffs
	/// added to it during a drill are gone.
	/// </summary>
	public void resetSkillDataCopy()
	{
		// dataTemp is rebuilt from data, so anything preAddBuff wrote into it is replaced. A new
		// revise object is bound to this baller.
		dataTemp = data.clone<CardData>();
		dataTempRevise = new CardDataTempRevise(this);
	}
}
