/*
 * Applies card-skill buffs to ballers and drives the visual effects around them. addBuffs sends
 * property id 20 to addBuffsMoreBuffWrappers, which expands the buff into ten single-property
 * copies, and every other id to addBuffsOneBuffWrapper. Both paths ask getBuffBallers for targets,
 * play skill and buff effects, and then, unless preInit is set, attach the buff and adjust energy.
 * getBuffBallers decodes the wrapper's target code into teammates or opponents, and it also
 * re-syncs the caster's hp fields to its energy. The other methods pool and hide effect objects,
 * toggle child effects on ballers and the ball, run a delayed ball flight, and answer positional
 * questions about ballers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
    /// <summary>
    /// The caster's skill effect plays only when needFoundSkillEffect, foundSkill and showEffect
    /// are all true. addBuffEffect runs for every target whatever showEffect is, and it also runs
    /// during preInit. Attaching the buff and changing energy happen only when preInit is false.
    /// </summary>
    public void addBuffsOneBuffWrapper(Baller currentBaller, Baller nextBaller, BUFFWrapper buffWrapper, CardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		Baller[] buffBallers = this.getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
		if (buffBallers != null)
		{
			bool skillFound = false;
			if (needFoundSkillEffect)
			{
				skillFound = currentBaller.foundSkill(cardSkill);
			}
			if (skillFound)
			{
				if (showEffect)
				{
					// int.Parse throws a FormatException when fxId is not an integer string, so a
					// bad fxId ends the call before any target is buffed.
					int fxId = int.Parse(cardSkill.fxId);
					currentBaller.addSkillEffect(currentBaller, cardSkill);
				}
			}
			foreach (Baller baller in buffBallers)
			{
				if (baller == currentBaller)
				{
					// The preInit flag is passed through here, so buff effects are prepared even
					// on the pre-init pass that attaches no buff.
					baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
				}
				else
				{
					baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
				}
				if (!preInit)
				{
					// Buff id 11611 is skipped for targets where isSkillKuangFeng or isSkillFlyMan
					// returns true. Every other buff id goes on to be attached.
					if (buffWrapper.buff.id != 11611 || (!baller.isSkillKuangFeng() && !baller.isSkillFlyMan()))
					{
						// Each target receives buffWrapper.clone() instead of the shared wrapper
						// object.
						baller.addBuff(buffWrapper.clone());
						baller.showBuffFlyingText(buffWrapper);
						// The energy side effect depends on the property id. 21 adds energyAdd
						// with its direction set by isMinus. 28 changes both energy and max energy
						// by scoreExtraDemand. 64 applies a percentage of current energy. 40 and
						// all other ids attach the buff with no energy change.
						int cardPropertyId = buffWrapper.buff.cardPropertyId;
						if (cardPropertyId != 21)
						{
							if (cardPropertyId != 28)
							{
								if (cardPropertyId != 40)
								{
									if (cardPropertyId == 64)
									{
										// A forbit value strictly between 0 and 1.5 only logs and
										// blocks the gain. Otherwise the gain is
										// normalEnergyAddPer percent of energy; for example 20 and
										// 50 give 10 with ADD, and -20 gives -10 with DECREASE.
										if (baller.data.forbitNormalEnergyAddPer > 0f && baller.data.forbitNormalEnergyAddPer < 1.5f)
										{
											Debug.Log(currentBaller.data.name + " add to " + baller.data.name + " forbit ");
										}
										else
										{
											float energyGain = baller.data.normalEnergyAddPer / 100f * baller.data.energy;
											BloodChangeType bloodChangeType = BloodChangeType.ADD;
											if (energyGain < 0f)
											{
												bloodChangeType = BloodChangeType.DECREASE;
											}
											baller.modifyEnergy(bloodChangeType, energyGain, false);
										}
									}
								}
							}
							else
							{
								float extraDemand = baller.data.scoreExtraDemand;
								BloodChangeType bloodChangeType = BloodChangeType.ADD;
								if (extraDemand < 0f)
								{
									bloodChangeType = BloodChangeType.DECREASE;
								}
								// The same signed value goes to both calls. For example, a
								// scoreExtraDemand of -5 passes -5 with DECREASE to modifyEnergy
								// and -5 to modifyMaxEnergy.
								baller.modifyEnergy(bloodChangeType, extraDemand, false);
								baller.modifyMaxEnergy(extraDemand);
							}
						}
						else
						{
							float energyAdd = baller.data.energyAdd;
							BloodChangeType bloodChangeType = BloodChangeType.ADD;
							// Here the change type comes from buff.isMinus rather than from the
							// sign of the amount, unlike the 28 and 64 branches.
							if (buffWrapper.buff.isMinus)
							{
								bloodChangeType = BloodChangeType.DECREASE;
							}
							baller.modifyEnergy(bloodChangeType, energyAdd, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// When the property id is not 20, the expansion list stays empty, so only effects are shown
	/// and no buff is attached. On the caster, addBuffEffect runs only if the skill effect was not
	/// already shown. Every target needs showEffect to get the buff effect.
	/// </summary>
	public void addBuffsMoreBuffWrappers(Baller currentBaller, Baller nextBaller, BUFFWrapper buffWrapper, CardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		List<BUFFWrapper> list = new List<BUFFWrapper>();
		int cardPropertyId = buffWrapper.buff.cardPropertyId;
		if (cardPropertyId == 20)
		{
			// Property 20 fans out into ten buffs with property ids 1 to 10, each on its own copy
			// of the buff row.
			for (int i = 1; i <= 10; i++)
			{
				Buff buff = buffWrapper.buff.ShallowCopy();
				buff.cardPropertyId = i;
				BUFFWrapper buffwrapper = buffWrapper.clone();
				buffwrapper.buff = buff;
				list.Add(buffwrapper);
			}
		}
		Baller[] buffBallers = this.getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
		if (buffBallers != null)
		{
			bool skillFound = false;
			if (needFoundSkillEffect)
			{
				skillFound = currentBaller.foundSkill(cardSkill);
			}
			if (skillFound)
			{
				if (showEffect)
				{
					currentBaller.addSkillEffect(currentBaller, cardSkill);
				}
			}
			foreach (Baller baller in buffBallers)
			{
				if (baller == currentBaller)
				{
					if (!skillFound)
					{
						if (showEffect)
						{
							baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
						}
					}
				}
				else if (showEffect)
				{
					baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
				}
				if (!preInit)
				{
					// Each of the ten expanded wrappers is cloned onto the target. The flying text
					// uses the original wrapper, so the same text is shown once per expanded buff.
					BUFFWrapper[] expandedWrappers = list.ToArray();
					for (int j = 0; j < expandedWrappers.Length; j++)
					{
						BUFFWrapper expandedWrapper = expandedWrappers[j];
						baller.addBuff(expandedWrapper.clone());
						baller.showBuffFlyingText(buffWrapper);
						// The energy switch reads the original wrapper, whose id stays 20. This
						// switch also runs once per expanded buff.
						int originalPropertyId = buffWrapper.buff.cardPropertyId;
						if (originalPropertyId != 21)
						{
							if (originalPropertyId == 64)
							{
								float energyGain = baller.data.normalEnergyAddPer / 100f * baller.data.energy;
								BloodChangeType bloodChangeType = BloodChangeType.ADD;
								if (energyGain < 0f)
								{
									bloodChangeType = BloodChangeType.DECREASE;
								}
								// This path passes true as the third modifyEnergy argument, where
								// the single-wrapper path passes false.
								baller.modifyEnergy(bloodChangeType, energyGain, true);
							}
						}
						else
						{
							float energyAdd = baller.data.energyAdd;
							BloodChangeType bloodChangeType = BloodChangeType.ADD;
							// Unlike the single-wrapper branch for 21, the change type here
							// follows the sign of energyAdd and not buff.isMinus.
							if (energyAdd < 0f)
							{
								bloodChangeType = BloodChangeType.DECREASE;
							}
							baller.modifyEnergy(bloodChangeType, energyAdd, true);
						}
					}
				}
			}
		}
	}

	public void addBuffs(Baller currentBaller, Baller nextBaller, BUFFWrapper buffWrapper, CardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		int cardPropertyId = buffWrapper.buff.cardPropertyId;
		// Equals(20) on an int behaves the same as comparing with == 20.
		if (cardPropertyId.Equals(20))
		{
			this.addBuffsMoreBuffWrappers(currentBaller, nextBaller, buffWrapper, cardSkill, showEffect, preInit, needFoundSkillEffect);
		}
		else
		{
			this.addBuffsOneBuffWrapper(currentBaller, nextBaller, buffWrapper, cardSkill, showEffect, preInit, needFoundSkillEffect);
		}
	}

	/// <summary>
	/// The nextBaller argument is replaced by the current receivingBaller. Target 0 is the caster
	/// and 1 is the ball holder. Any other target is read as four digits: side (1 own team, 2 other
	/// team), then a group digit, then a two-digit selector. For example, 1203 gives side 1, group
	/// 2 and selector 3, which are the own team's midfielders. The result is never null, but it may
	/// be empty.
	/// </summary>
	private Baller[] getBuffBallers(Baller currentBaller, Baller nextBaller, BUFFWrapper buffWrapper, CardSkill cardSkill)
	{
		nextBaller = CoreGameManager.current.receivingBaller;
		Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
		List<Baller> list = new List<Baller>();
		if (buffWrapper.target == 0)
		{
			list.Add(currentBaller);
		}
		else if (buffWrapper.target == 1)
		{
			if (this.possessingBaller != null)
			{
				// As a side effect, tempLastPossessingBaller is updated whenever target 1 finds a
				// current possessor.
				this.tempLastPossessingBaller = this.possessingBaller;
				list.Add(this.tempLastPossessingBaller);
			}
			else
			{
				// this.lastHoldingBaller is added without a null check, so the result can contain
				// null.
				list.Add(this.lastHoldingBaller);
			}
		}
		else
		{
			// An out-of-range code is only logged and then still decoded. For example, 12345 gives
			// side 12, which reaches the final else, logs again and returns no targets.
			if (buffWrapper.target < 1000 || buffWrapper.target > 9999)
			{
				Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
			}
			int side = buffWrapper.target / 1000;
			int selectorGroup = buffWrapper.target % 1000 / 100;
			int selector = buffWrapper.target % 1000 % 100;
			if (side == 1)
			{
				if (selectorGroup == 1)
				{
					if (selector == 1)
					{
						if (nextBaller != null)
						{
							list.Add(nextBaller);
						}
					}
					else if (selector == 2)
					{
						if (lastHoldingBaller != null)
						{
							List<Baller> nearbyTeammates = currentBaller.team.findNearbyBallers(lastHoldingBaller.transform.position);
							// Index 1 is the second entry of the nearby list. Fewer than two
							// entries throws ArgumentOutOfRangeException.
							list.Add(nearbyTeammates[1]);
						}
					}
					else if (selector == 3)
					{
						list.AddRange(currentBaller.team.ballers);
					}
					else if (selector == 4)
					{
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType != CardPostionMini.GK
						select a);
					}
					else if (selector == 5)
					{
						// Selector 5 works like selector 4, but it also drops ballers whose
						// skillId1 is 1156.
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType != CardPostionMini.GK && a.data.skillId1 != 1156
						select a);
					}
					else if (selector == 6)
					{
						if (currentBaller.team.myTeamBestDefender != null)
						{
							list.Add(currentBaller.team.myTeamBestDefender);
						}
					}
					else if (selector == 7)
					{
						// If the caster is itself a striker, it appears twice and is buffed twice.
						list.Add(currentBaller);
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType == CardPostionMini.ST
						select a);
					}
				}
				else if (selectorGroup == 2)
				{
					if (selector == 1)
					{
						// GKBaller is added without a null check.
						list.Add(currentBaller.team.GKBaller);
					}
					else if (selector == 2)
					{
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType == CardPostionMini.B
						select a);
					}
					else if (selector == 3)
					{
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType == CardPostionMini.M
						select a);
					}
					else if (selector == 4)
					{
						list.AddRange(from a in currentBaller.team.ballers
						where a.positionType == CardPostionMini.ST
						select a);
					}
					else
					{
						Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
					}
				}
				else if (selectorGroup == 3)
				{
					if (selector < 1 || selector > 12)
					{
						Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
					}
					// The selector is compared with footballerPosition1 cast to int. An
					// out-of-range selector still filters after the log and usually matches no
					// one.
					list.AddRange(from a in currentBaller.team.ballers
					where (int)a.data.footballerPosition1 == selector
					select a);
				}
				else if (selectorGroup == 4)
				{
					// The query passes 0 and the selector squared. For example, target 1406 passes
					// 36.
					List<Baller> teammatesInRadius = currentBaller.team.findNearbyBallers(currentBaller.transform.position, 0f, selector * selector);
					list.AddRange(teammatesInRadius);
				}
			}
			else if (side == 2)
			{
				if (selectorGroup == 1)
				{
					if (selector == 1)
					{
						// Opponent selector 1 looks first for an opposing possessor, then for an
						// opposing last holder.
						if (this.possessingBaller != null && this.possessingBaller.team == currentBaller.theOtherTeam)
						{
							list.Add(this.possessingBaller);
						}
						else if (this.lastHoldingBaller != null && this.lastHoldingBaller.team == currentBaller.theOtherTeam)
						{
							list.Add(this.lastHoldingBaller);
						}
						else
						{
							// If neither the possessor nor the last holder belongs to the other
							// team, it falls back to the receiver, if any, which may be a
							// teammate.
							if (nextBaller != null)
							{
								list.Add(nextBaller);
							}
						}
					}
					else if (selector == 2)
					{
						if (lastHoldingBaller != null)
						{
							List<Baller> nearbyOpponents = currentBaller.theOtherTeam.findNearbyBallers(lastHoldingBaller.transform.position);
							list.Add(nearbyOpponents[1]);
						}
					}
					else if (selector == 3)
					{
						// The opponent branch has no selector 7. That code adds no one and logs
						// nothing.
						list.AddRange(currentBaller.theOtherTeam.ballers);
					}
					else if (selector == 4)
					{
						list.AddRange(from a in currentBaller.theOtherTeam.ballers
						where a.positionType != CardPostionMini.GK
						select a);
					}
					else if (selector == 5)
					{
						list.AddRange(from a in currentBaller.theOtherTeam.ballers
						where a.positionType != CardPostionMini.GK && a.data.skillId1 != 1156
						select a);
					}
					else if (selector == 6)
					{
						if (currentBaller.theOtherTeam.myTeamBestDefender != null)
						{
							list.Add(currentBaller.theOtherTeam.myTeamBestDefender);
						}
					}
				}
				else if (selectorGroup == 2)
				{
					if (selector == 1)
					{
						list.Add(currentBaller.theOtherTeam.GKBaller);
					}
					else if (selector == 2)
					{
						list.AddRange(from a in currentBaller.theOtherTeam.ballers
						where a.positionType == CardPostionMini.B
						select a);
					}
					else if (selector == 3)
					{
						list.AddRange(from a in currentBaller.theOtherTeam.ballers
						where a.positionType == CardPostionMini.M
						select a);
					}
					else if (selector == 4)
					{
						list.AddRange(from a in currentBaller.theOtherTeam.ballers
						where a.positionType == CardPostionMini.ST
						select a);
					}
					else
					{
						Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
					}
				}
				else if (selectorGroup == 3)
				{
					if (selector < 1 || selector > 12)
					{
						Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
					}
					list.AddRange(from a in currentBaller.theOtherTeam.ballers
					where (int)a.data.footballerPosition1 == selector
					select a);
				}
				else if (selectorGroup == 4)
				{
					List<Baller> opponentsInRadius = currentBaller.theOtherTeam.findNearbyBallers(currentBaller.transform.position, 0f, selector * selector);
					list.AddRange(opponentsInRadius);
				}
			}
			else
			{
				Debug.LogError(string.Format("CoreGameManager::getBuffBallers: buff({0}) in SkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
			}
		}
		// This runs for the caster on every call, whatever the target. For example, with hpMax
		// 100, hp 80 and energy 120, hp rises by 20 to 100 and max becomes 120. If energy is 70
		// instead, max becomes 70 and hp 80 is clamped to 70.
		if (currentBaller.hpMaxValue != currentBaller.data.energy)
		{
			float energy = currentBaller.data.energy;
			currentBaller.lastHpValue = currentBaller.hpValue;
			currentBaller.hpValue += Mathf.Max(currentBaller.data.energy - currentBaller.hpMaxValue, 0f);
			currentBaller.hpMaxValue = currentBaller.data.energy;
			currentBaller.hpValue = Mathf.Min(currentBaller.hpMaxValue, currentBaller.hpValue);
		}
		return list.ToArray();
	}
	
    /// <summary>
    /// Pooled objects are grouped by key in an ArrayList. The first object for a key creates the
    /// list.
    /// </summary>
    public void AddGameObject(string key, GameObject pooledObject)
    {
        if (this.gameObjectPool.ContainsKey(key))
        {
            this.gameObjectPool[key].Add(pooledObject);
        }
        else
        {
            this.gameObjectPool[key] = new ArrayList
            {
                pooledObject
            };
        }
    }

    /// <summary>
    /// Pooled objects are deactivated but stay in the dictionary. Destroyed entries are skipped
    /// through Unity's null comparison. Objects carrying CCFXAutoTime or
    /// OtherTeamShootScoreFlyingText are left as they are.
    /// </summary>
    public void clearGameObject()
    {
        foreach (KeyValuePair<string, ArrayList> keyValuePair in this.gameObjectPool)
        {
            foreach (object entry in keyValuePair.Value)
            {
                GameObject pooledObject = (GameObject)entry;
                if (!(pooledObject == null))
                {
                    if (!pooledObject.gameObject.GetComponent<CCFXAutoTime>())
                    {
                        if (!pooledObject.gameObject.GetComponent<OtherTeamShootScoreFlyingText>())
                        {
                            if (pooledObject.gameObject.activeSelf)
                            {
                                pooledObject.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public GameObject showSkillEffect(Transform parent, int fxId)
	{
		// The prefab path ends in the fxId, and the pool key is that id followed by "(Clone)".
		GameObject prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Active_Skill/" + fxId);
		GameObject effect = GM.current.objectPool.pop(fxId + "(Clone)", prefab, parent);
		CCFXAutoTime autoTime = effect.transform.GetAnyComponent<CCFXAutoTime>();
		// A reused effect has its timer reset to zero and Init_Start called again, so it plays
		// from the start.
		if (autoTime != null)
		{
			autoTime.currentElapsedTime = 0f;
			autoTime.Init_Start();
		}
		return effect;
	}

	/// <summary>
	/// Matching children are deactivated, not destroyed, so they stay under parent. Children with
	/// any other tag are left untouched.
	/// </summary>
	public void removeSkillEffect(Transform parent)
	{
		string tag = "Buff_Skill_Tag";
		for (int i = 0; i < parent.childCount; i++)
		{
			if (i < parent.childCount)
			{
				Transform child = parent.GetChild(i);
				if (child != null && child.CompareTag(tag))
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Every direct child of the ball whose name matches exactly is toggled, not just the first one
	/// found.
	/// </summary>
	public void showOrHideBallFx(bool enbale, string name)
	{
		Football football = CoreGameManager.current.football;
		for (int i = 0; i < football.transform.childCount; i++)
		{
			Transform child = football.transform.GetChild(i);
			if (child != null && child.name.Equals(name))
			{
				child.gameObject.SetActive(enbale);
			}
		}
	}

	public void hideBallAllFx()
	{
		Football football = CoreGameManager.current.football;
		for (int i = 0; i < football.transform.childCount; i++)
		{
			Transform child = football.transform.GetChild(i);
			if (child != null)
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	public void showOrHideMessiFx(Transform trans, bool enbale)
	{
		if (enbale)
		{
			// AddComponent adds a new instance each time it is called, so enabling twice leaves
			// two components. Disabling destroys only one of them.
			trans.gameObject.AddComponent<CanYing>();
		}
		else
		{
			// Object.Destroy takes effect after the current frame's update, so the component still
			// exists for the rest of this frame.
			UnityEngine.Object.Destroy(trans.gameObject.GetComponent<CanYing>());
		}
	}

	public void showOrHideXiaoFeiXiaFx(Transform trans, bool enbale)
	{
		if (enbale)
		{
			trans.gameObject.AddComponent<XiaoFeiXiaCanYing>();
		}
		else
		{
			UnityEngine.Object.Destroy(trans.gameObject.GetComponent<XiaoFeiXiaCanYing>());
		}
	}

	public void showOrHideBallerFx(Transform trans, bool enbale, string name)
	{
		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			if (child != null && child.name.Equals(name))
			{
				child.gameObject.SetActive(enbale);
			}
		}
	}

	public void hideBallerAllFx(Transform trans)
	{
		string tag = "Buff_Skill_Tag";
		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			if (child != null && child.CompareTag(tag))
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	public void showOrHideEffect(GameObject gameobject, bool enable)
	{
		// Unity's bool conversion treats a destroyed object as false. Only the direct children are
		// toggled, not the object itself.
		if (gameobject)
		{
			for (int i = 0; i < gameobject.transform.childCount; i++)
			{
				gameobject.transform.GetChild(i).gameObject.SetActive(enable);
			}
		}
	}

	public void ballFlyDelayTime(string ballSkillName, float time = 0.2f, float duration = 0.5f)
	{
		// The flight runs as a coroutine on this component, after a delay of time seconds.
		base.StartCoroutine(this.delayTime(ballSkillName, time, duration));
	}
	
    private IEnumerator delayTime(string ballSkillName, float time = 0.2f, float duration = 0.5f)
    {
        yield return new WaitForSeconds(time);
        Transform viaTransform;
        // When the selected (player-controlled) baller holds the ball, the flight goes via its own goalkeeper instead
        // of the holder.
        if (this.possessingBaller == CoreGameManager.current.selectedBaller)
        {
            viaTransform = CoreGameManager.current.selectedBaller.team.GKBaller.transform;
        }
        else
        {
            // This branch needs possessingBaller to be non-null. Otherwise reading its transform
            // throws.
            viaTransform = this.possessingBaller.transform;
        }
        Vector3 direction;
        // The end point lies 500 units along the selected team's attack direction from its
        // goalkeeper. For example, attackForward (0,0,1) with the goalkeeper at z = -50 gives an
        // end z of 450.
        direction = (CoreGameManager.current.selectedBaller.team.attackForward) * 500;
        Vector3 endPoint = direction + CoreGameManager.current.selectedBaller.team.GKBaller.transform.position;
        // The ball flies from its current position through the via point to the end point, lasting
        // duration seconds.
        CCBallFlyWay ccballFlyWay = new CCBallFlyWay(CoreGameManager.current.football.transform.position, viaTransform.position, endPoint, BallParabolaType.KICK, duration, false, true);
        CoreGameManager.current.football.setNumericalAnim(ccballFlyWay);
        // The loop polls once per frame until the animation stops. Tasks and listeners are then
        // cleared only if the ball's animation is still a CCBallFlyWay.
        while (CoreGameManager.current.football.numericalAnim.isRunning)
        {
            yield return null;
        }
        if (CoreGameManager.current.football.numericalAnim is CCBallFlyWay)
        {
            ((CCBallFlyWay)CoreGameManager.current.football.numericalAnim).CancelPreMoveTask();
            ((CCBallFlyWay)CoreGameManager.current.football.numericalAnim).RemoveAllListeners();
        }
        yield break;
    }


    /// <summary>
    /// Each position is projected onto the team's attack axis as z times attackForward.z. A
    /// non-goalkeeper baller is kept if it is in its own half, is not ahead of the ball, or has
    /// fewer than 10 outfield opponents behind it. It must also be no more than 25 behind
    /// ignoreBaller, which must not be null. Results are sorted by ascending holdGrade.
    /// </summary>
    public Baller[] getNoneOffLineBallers(Baller[] ballers, Baller ignoreBaller)
    {
        List<Baller> list = new List<Baller>();
        foreach (Baller baller in ballers)
        {
            if (!(baller == ignoreBaller))
            {
                if (baller.scopeOfActivities.cardPosition != CardPostion.GK)
                {
                    if (baller.transform.position.z * baller.team.attackForward.z <= 0f || baller.transform.position.z * baller.team.attackForward.z <= CoreGameManager.current.football.transform.position.z * baller.team.attackForward.z || baller.theOtherTeam.ballers.Where((Baller a) => a.scopeOfActivities.cardPosition != CardPostion.GK && a.transform.position.z * baller.team.attackForward.z < baller.transform.position.z * baller.team.attackForward.z).ToArray<Baller>().Length < 10)
                    {
                        // For example, with attackForward z = 1 and ignoreBaller at 30, a baller
                        // at 10 is kept because 20 < 25. A baller at 0 is dropped because 30 is
                        // not less than 25.
                        if (ignoreBaller.transform.position.z * ignoreBaller.team.attackForward.z <= baller.transform.position.z * baller.team.attackForward.z || ignoreBaller.transform.position.z * ignoreBaller.team.attackForward.z - baller.transform.position.z * baller.team.attackForward.z < 25f)
                        {
                            list.Add(baller);
                        }
                    }
                }
            }
        }
        return (from a in list
        orderby a.gradeData.holdGrade
        select a).ToArray<Baller>();
    }

    /// <summary>
    /// The result is true only when the baller is on the same z side as the opposing goal and is
    /// closer to that goal than both the deepest outfield defender and the ball. For example, with
    /// the goal at z 50, the baller at 40 (10 away), the defender at 35 (15) and the ball at 20
    /// (30), the result is true.
    /// </summary>
    public bool isBallerOffLine(Baller b)
    {
        if (b == null)
        {
            return false;
        }
        // Sorting is by distance to each opponent's own goal, so defenders[0] is the deepest outfield
        // defender. This needs at least one non-goalkeeper opponent.
        Baller[] defenders = (from a in b.theOtherTeam.ballers
        where a.positionType != CardPostionMini.GK
        orderby Mathf.Abs(a.team.goalmouthCenterPoint.z - a.transform.position.z)
        select a).ToArray<Baller>();
        float ballerToGoal = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - b.transform.position.z);
        float lastDefenderToGoal = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - defenders[0].transform.position.z);
        // These sign values are truncated floats, so z = 0 gives NaN. Only the baller's sign and
        // goalSide are compared.
        int goalSide = (int)(b.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z));
        float ballToGoal = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - this.football.transform.position.z);
        int ballSide = (int)(CoreGameManager.current.football.transform.position.z / Mathf.Abs(CoreGameManager.current.football.transform.position.z));
        int ballerSide = (int)(b.transform.position.z / Mathf.Abs(b.transform.position.z));
        return ballerSide == goalSide && ballerToGoal < lastDefenderToGoal && ballerToGoal < ballToGoal;
    }

    /// <summary>
    /// The direction is scaled by length and then rotated by angle degrees in the xz plane. Its y
    /// is discarded, and initPoint keeps its own y. For example, (1,0,0) with angle 90 and length
    /// 10 gives an offset of (0,0,10).
    /// </summary>
    public Vector3 generatePointByDirection(Vector3 initPoint, Vector3 direction, float angle, float length)
    {
        float radians = angle * Mathf.Deg2Rad;
        direction *= length;
        float x = direction.x * Mathf.Cos(radians) - direction.z * Mathf.Sin(radians);
        float z = direction.x * Mathf.Sin(radians) + direction.z * Mathf.Cos(radians);
        Vector3 offset = new Vector3(x, 0f, z);
        return initPoint + offset;
    }

}
