/*
 * Adds to Baller its lookup tables for save and push animations, yes/no checks for card skills and
 * active buffs, AI think-timing helpers, idle stand animations and the spawning of active-skill
 * effects. Skill checks read float flags on data and treat a value strictly between 0 and 1.5 as
 * on, while buff checks scan allBuffWrappers_ for a buff id. showSkillFX loads an effect prefab
 * and picks one or two attachment transforms from the skill's fxPosition. It then pops pooled
 * instances under them named fxId plus "(Clone)" and records the choice in lastFXPosition.
 * removeFaLaoZuZhouBuff relies on that naming to find and stop the pooled effect of buff 11611.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class Baller : Character
{
	[SerializeField]
	private GradeCounter shootGradeCounter = new GradeCounter();
	[SerializeField]
	private GradeCounter passAndHoldgradeCounter = new GradeCounter();
	public bool isShowMeshRender = true;
	public int blockTackleRandomNumber = 1;
	public bool lockAntiHeadShootAI = true;
	public float SkillCountDownTime = 2f;
	public float MatchSkillHomeOdds = 100f;
	/// <summary>
	/// Name of the method that recoverySkinnedMeshMaterialIe cancels with CancelInvoke before
	/// waiting, so a pending Invoke-based restore of that name does not also fire.
	/// </summary>
	private string invokeMethodName = "recoverySkinnedMeshMaterial";
	public Vector3 lastDribblingBallTargetPosition = new Vector3(-999f, -999f, -999f);
	[SerializeField]
	public float hpRate = 1f;
	public float HardTimerMin = 4f;
	public float HardTimerMax = 6f;
	public float skillDribblingAIForbitStealTime = -1f;
	public float skillShootAIForbitStealTime = -1f;
	public float reductionSpeedRate = 1f;
	public float highAltitudeStandards = 0.5f;
	private float energyCoefficient = 1f;
	public string Buff_Skill_Tag = "Buff_Skill_Tag";
	public FXPositionType lastFXPosition = FXPositionType.NONO;
	private Dictionary<string, List<BUFFWrapper>> buffDic_ = new Dictionary<string, List<BUFFWrapper>>();
	[SerializeField]
	private List<BUFFWrapper> allBuffWrappers_ = new List<BUFFWrapper>();
	private Dictionary<string, List<BUFFWrapper>> preBuffDic_ = new Dictionary<string, List<BUFFWrapper>>();
	public readonly float radiusWidth = 1.2f;
	/// <summary>
	/// Five fractions from 0.1 to 0.5 in steps of 0.1.
	/// </summary>
	private float[] randomEnergyPers = new float[5]
	{
		0.1f,
		0.2f,
		0.3f,
		0.4f,
		0.5f
	};
	private Vector3 moveDelta_ = Vector3.zero;
	private Vector3 moveTarget_ = new Vector3(-999f, -999f, -999f);
	private Vector3 bodyLookTarget_ = Vector3.zero;
	public Vector3 triggerPosition = Vector3.zero;
	public bool aiBreakThrough = true;
	private bool firstYoungCup = true;
	/// <summary>
	/// Nine points; the Right table below is this one with each x negated, and both match the
	/// length of saveAnimatorParamsNormal and saveAnimatorParamsNormalSpeed.
	/// </summary>
	private Vector3[] savePointVectorsNormalLeft = new Vector3[9]
	{
		new Vector3(0f, 0.111f, 0.2f),
		new Vector3(0f, 1.1328f, 0.42f),
		new Vector3(0f, 2.4f, 0.1f),
		new Vector3(-1.116f, 0.111f, 0.446f),
		new Vector3(-0.81f, 1.1f, 0.6f),
		new Vector3(-1.11f, 1.825f, 0.69f),
		new Vector3(-2.089f, 0.306f, 0.789f),
		new Vector3(-2.316f, 0.872f, 0.764f),
		new Vector3(-1.99f, 2.007f, 0.648f)
	};
	private Vector3[] savePointVectorsNormalRight = new Vector3[9]
	{
		new Vector3(0f, 0.111f, 0.2f),
		new Vector3(0f, 1.1328f, 0.42f),
		new Vector3(0f, 2.4f, 0.1f),
		new Vector3(1.116f, 0.111f, 0.446f),
		new Vector3(0.81f, 1.1f, 0.6f),
		new Vector3(1.11f, 1.825f, 0.69f),
		new Vector3(2.089f, 0.306f, 0.789f),
		new Vector3(2.316f, 0.872f, 0.764f),
		new Vector3(1.99f, 2.007f, 0.648f)
	};
	/// <summary>
	/// Equal to the last three rows of savePointVectorsNormalRight, just as
	/// saveAnimatorParamsErrorPostion repeats the last three Far entries of
	/// saveAnimatorParamsNormal.
	/// </summary>
	private Vector3[] savePointVectorsErrorPostionRight = new Vector3[3]
	{
		new Vector3(2.089f, 0.306f, 0.789f),
		new Vector3(2.316f, 0.872f, 0.764f),
		new Vector3(1.99f, 2.007f, 0.648f)
	};
	private Vector3[] savePointVectorsErrorPostionLeft = new Vector3[3]
	{
		new Vector3(-2.089f, 0.306f, 0.789f),
		new Vector3(-2.316f, 0.872f, 0.764f),
		new Vector3(-1.99f, 2.007f, 0.648f)
	};
	/// <summary>
	/// Nine entries grouped Face, MidFar, Far, each as Bottom, Middle, Top;
	/// saveAnimatorParamsNormalSpeed lists the matching Speed params in the same order.
	/// </summary>
	private AnimatorParam[] saveAnimatorParamsNormal = new AnimatorParam[9]
	{
		AnimatorParam.SaveKineticShootBallFaceSaveBallBottom,
		AnimatorParam.SaveKineticShootBallFaceSaveBallMiddle,
		AnimatorParam.SaveKineticShootBallFaceSaveBallTop,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallBottom,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallMiddle,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallTop,
		AnimatorParam.SaveKineticShootBallFarSaveBallBottom,
		AnimatorParam.SaveKineticShootBallFarSaveBallMiddle,
		AnimatorParam.SaveKineticShootBallFarSaveBallTop
	};
	private AnimatorParam[] saveAnimatorParamsNormalSpeed = new AnimatorParam[9]
	{
		AnimatorParam.SaveKineticShootBallFaceSaveBallBottomSpeed,
		AnimatorParam.SaveKineticShootBallFaceSaveBallMiddleSpeed,
		AnimatorParam.SaveKineticShootBallFaceSaveBallTopSpeed,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallBottomSpeed,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallMiddleSpeed,
		AnimatorParam.SaveKineticShootBallMidFarSaveBallTopSpeed,
		AnimatorParam.SaveKineticShootBallFarSaveBallBottomSpeed,
		AnimatorParam.SaveKineticShootBallFarSaveBallMiddleSpeed,
		AnimatorParam.SaveKineticShootBallFarSaveBallTopSpeed
	};
	private AnimatorParam[] saveAnimatorParamsErrorPostion = new AnimatorParam[3]
	{
		AnimatorParam.SaveKineticShootBallFarSaveBallBottom,
		AnimatorParam.SaveKineticShootBallFarSaveBallMiddle,
		AnimatorParam.SaveKineticShootBallFarSaveBallTop
	};
	private AnimatorParam[] saveAnimatorParamsErrorPostionSpeed = new AnimatorParam[3]
	{
		AnimatorParam.SaveKineticShootBallFarSaveBallBottomSpeed,
		AnimatorParam.SaveKineticShootBallFarSaveBallMiddleSpeed,
		AnimatorParam.SaveKineticShootBallFarSaveBallTopSpeed
	};
	/// <summary>
	/// Eight points, mirrored in x by pushPointVectorsNormalRight; the last six rows repeat the
	/// last six save points, while the first two differ from the three face-on save points.
	/// </summary>
	private Vector3[] pushPointVectorsNormalLeft = new Vector3[8]
	{
		new Vector3(-0.05f, 2.115f, 0.442f),
		new Vector3(-0.09f, 2.1f, 0.7f),
		new Vector3(-1.116f, 0.111f, 0.446f),
		new Vector3(-0.81f, 1.1f, 0.6f),
		new Vector3(-1.11f, 1.825f, 0.69f),
		new Vector3(-2.089f, 0.306f, 0.789f),
		new Vector3(-2.316f, 0.872f, 0.764f),
		new Vector3(-1.99f, 2.007f, 0.648f)
	};
	private Vector3[] pushPointVectorsNormalRight = new Vector3[8]
	{
		new Vector3(0.05f, 2.115f, 0.442f),
		new Vector3(0.09f, 2.1f, 0.7f),
		new Vector3(1.116f, 0.111f, 0.446f),
		new Vector3(0.81f, 1.1f, 0.6f),
		new Vector3(1.11f, 1.825f, 0.69f),
		new Vector3(2.089f, 0.306f, 0.789f),
		new Vector3(2.316f, 0.872f, 0.764f),
		new Vector3(1.99f, 2.007f, 0.648f)
	};
	/// <summary>
	/// Same order as the push point tables: two Face entries, then MidFar and Far, each Bottom,
	/// Mid, Top; the Speed array below follows it one for one.
	/// </summary>
	private AnimatorParam[] pushAnimatorParamsNormal = new AnimatorParam[8]
	{
		AnimatorParam.PushKineticShootBallFaceAttackHands,
		AnimatorParam.PushKineticShootBallFaceTop,
		AnimatorParam.PushKineticShootBallMidFarBottom,
		AnimatorParam.PushKineticShootBallMidFarMid,
		AnimatorParam.PushKineticShootBallMidFarTop,
		AnimatorParam.PushKineticShootBallFarBottom,
		AnimatorParam.PushKineticShootBallFarMid,
		AnimatorParam.PushKineticShootBallFarTop
	};
	private AnimatorParam[] pushAnimatorParamsNormalSpeed = new AnimatorParam[8]
	{
		AnimatorParam.PushKineticShootBallFaceAttackHandsSpeed,
		AnimatorParam.PushKineticShootBallFaceTopSpeed,
		AnimatorParam.PushKineticShootBallMidFarBottomSpeed,
		AnimatorParam.PushKineticShootBallMidFarMidSpeed,
		AnimatorParam.PushKineticShootBallMidFarTopSpeed,
		AnimatorParam.PushKineticShootBallFarBottomSpeed,
		AnimatorParam.PushKineticShootBallFarMidSpeed,
		AnimatorParam.PushKineticShootBallFarTopSpeed
	};
	/// <summary>
	/// As with the save tables, the ErrorPostion push points and params repeat the three Far rows
	/// of the normal push tables.
	/// </summary>
	private Vector3[] pushPointVectorsErrorPostionRight = new Vector3[3]
	{
		new Vector3(2.089f, 0.306f, 0.789f),
		new Vector3(2.316f, 0.872f, 0.764f),
		new Vector3(1.99f, 2.007f, 0.648f)
	};
	private Vector3[] pushPointVectorsErrorPostionLeft = new Vector3[3]
	{
		new Vector3(-2.089f, 0.306f, 0.789f),
		new Vector3(-2.316f, 0.872f, 0.764f),
		new Vector3(-1.99f, 2.007f, 0.648f)
	};
	private AnimatorParam[] pushAnimatorParamsErrorPostion = new AnimatorParam[3]
	{
		AnimatorParam.PushKineticShootBallFarBottom,
		AnimatorParam.PushKineticShootBallFarMid,
		AnimatorParam.PushKineticShootBallFarTop
	};
	private AnimatorParam[] pushAnimatorParamsErrorPostionSpeed = new AnimatorParam[3]
	{
		AnimatorParam.PushKineticShootBallFarBottomSpeed,
		AnimatorParam.PushKineticShootBallFarMidSpeed,
		AnimatorParam.PushKineticShootBallFarTopSpeed
	};
	private AnimatorParam[] goalAnimatorParamsNormal = new AnimatorParam[3]
	{
		AnimatorParam.FarSaveBallBottomMiss,
		AnimatorParam.FarSaveBallMiddleMiss,
		AnimatorParam.FarSaveBallTopMiss
	};
	/// <summary>
	/// The three goalAnimatorParamsNormal entries with FaceSaveBallTopMiss in front, four Miss
	/// params in all.
	/// </summary>
	private AnimatorParam[] unSaveAnimatorParamsNormal = new AnimatorParam[4]
	{
		AnimatorParam.FaceSaveBallTopMiss,
		AnimatorParam.FarSaveBallBottomMiss,
		AnimatorParam.FarSaveBallMiddleMiss,
		AnimatorParam.FarSaveBallTopMiss
	};
	public float DribblingTurnTimeLimit = 3f;
	private List<Baller> spotOtherTeamBallers = new List<Baller>();
	public bool isFlash = true;
	private bool isCanCatchUp_ = true;
	public float LastPassBallTimeLimit = 2f;
	public float cutBloodGKBallerPercentage = 0.05f;
	public int cutBloodGKBallerCount = 5;
	private float footIKFactor = 1f;
	private Vector3 onAnimatorMoveV = Vector3.zero;
	private Vector3 onAnimatorMoveV1 = Vector3.zero;
	private Vector3 onAnimatorMoveV2 = Vector3.zero;

	/// <summary>
	/// Skill flags are floats, and a value strictly between 0 and 1.5 counts as on: 1 gives true,
	/// while 0, a negative value, or 1.5 and above give false. The checks on
	/// isLongPassGoalAreaSkill, isMessiLighting and the rest below use the same test.
	/// </summary>
	public bool isSkillTikiTaka()
	{
		bool result = false;
		if (data.isTikiTaka > 0f && data.isTikiTaka < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillLongPassGoalArea()
	{
		bool result = false;
		if (data.isLongPassGoalAreaSkill > 0f && data.isLongPassGoalAreaSkill < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillMessiLighting()
	{
		bool result = false;
		if (data.isMessiLighting > 0f && data.isMessiLighting < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillMessiBaShaZhiWang()
	{
		bool result = false;
		if (data.isMessiBaShaZhiWang > 0f && data.isMessiBaShaZhiWang < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillMoShuShi()
	{
		bool result = false;
		if (data.isMoShuShi > 0f && data.isMoShuShi < 1.5f)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Reads only the first skill slot, so data.skills must hold at least one entry or the index
	/// throws; true when that id is 1194.
	/// </summary>
	public bool isBaShaKing()
	{
		bool result = false;
		if (data.skills[0].id == 1194)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillManHuangPower()
	{
		bool result = false;
		if (data.isManHuangPower > 0f && data.isManHuangPower < 1.5f)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Unlike the other skill checks there is no upper bound: any positive flySecond counts.
	/// </summary>
	public bool isSkillFlyMan()
	{
		bool result = false;
		if (data.flySecond > 0f)
		{
			result = true;
		}
		return result;
	}

	public bool isShiZiHou()
	{
		bool result = false;
		if (data.isShiZiHou > 0f && data.isShiZiHou < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isShiZiHouNew()
	{
		bool result = false;
		if (data.isShiZiHouNew > 0f && data.isShiZiHouNew < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isYueZhanYueYong()
	{
		bool result = false;
		if (data.isYueZhanYueYong > 0f && data.isYueZhanYueYong < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isLuoYeFeiZhan()
	{
		bool result = false;
		if (data.isLuoYeFeiZhan > 0f && data.isLuoYeFeiZhan < 1.5f)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Linear scan of allBuffWrappers_; a null or empty list gives false, and the first wrapper
	/// whose buff id is 11151 ends the loop.
	/// </summary>
	public bool isSkillLianShiFangShou()
	{
		bool result = false;
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			for (int i = 0; i < allBuffWrappers_.Count; i++)
			{
				if (allBuffWrappers_[i].buff.id == 11151)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True if any active buff has id 11201 or 11624; same null and empty handling as above.
	/// </summary>
	public bool isSkillWeiSheAndTianShenXiaFan()
	{
		bool result = false;
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			for (int i = 0; i < allBuffWrappers_.Count; i++)
			{
				BUFFWrapper buffWrapper = allBuffWrappers_[i];
				if (buffWrapper.buff.id == 11201 || buffWrapper.buff.id == 11624)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public bool isMoDiBuff()
	{
		bool result = false;
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			for (int i = 0; i < allBuffWrappers_.Count; i++)
			{
				if (allBuffWrappers_[i].buff.id == 11643)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Acts only on the first wrapper with buff id 11611, then stops the scan.
	/// </summary>
	public void removeFaLaoZuZhouBuff()
	{
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			for (int i = 0; i < allBuffWrappers_.Count; i++)
			{
				BUFFWrapper buffWrapper = allBuffWrappers_[i];
				if (buffWrapper.buff.id == 11611)
				{
					buffWrapper.elapsedTime = 999f;
					// GetComponentsInChildren without includeInactive skips inactive objects, so
					// only effect instances active in the hierarchy are found.
					CCFXAutoTime[] fxTimers = base.transform.GetComponentsInChildren<CCFXAutoTime>();
					if (fxTimers.Length == 0)
					{
						break;
					}
					for (int j = 0; j < fxTimers.Length; j++)
					{
						// showSkillFX pops pooled effects under the name fxId plus "(Clone)",
						// which is how the 11611 effect is recognised. Zeroing exeTime on every
						// match covers effects placed on both hands, feet or lower legs.
						if (fxTimers[j].gameObject.name.Equals("11611(Clone)"))
						{
							fxTimers[j].exeTime = 0f;
						}
					}
					break;
				}
			}
		}
	}

	public float lastPassBallTime
	{
		get
		{
			return lastPassBallTime_;
		}
		set
		{
			lastPassBallTime_ = value;
		}
	}

	/// <summary>
	/// Recomputes and caches inLastPassBallFlag_ on each call, with an inclusive limit. With
	/// lastPassBallTime 10, LastPassBallTimeLimit 2 and Time.time 11.5, 1.5 &lt;= 2 gives true; at
	/// 12.5 it gives false.
	/// </summary>
	public bool inLastPassBallFlag()
	{
		inLastPassBallFlag_ = Time.time - lastPassBallTime_ <= LastPassBallTimeLimit;
		return inLastPassBallFlag_;
	}

	/// <summary>
	/// Plain time-out check with no tackleTimes scaling and no first-call handling, unlike
	/// aiThinkTimeLimit.
	/// </summary>
	public bool aiThinkTimeLimitFinish(AI<Baller> ai)
	{
		return Time.time - ai.lastThinkTime > ai.LastThinkTimeLimit;
	}

	/// <summary>
	/// A lastThinkTime of 0 means never stamped, so the first call stamps it and returns true.
	/// Otherwise the wait shrinks with data.tackleTimes: a limit of 2 with tackleTimes 40 gives 2 *
	/// (1 - 0.2) = 1.6 seconds, 100 halves it, and above 200 the factor turns negative so the check
	/// always passes. No later call restamps lastThinkTime.
	/// </summary>
	public bool aiThinkTimeLimit(AI<Baller> ai)
	{
		if (ai.lastThinkTime == 0f)
		{
			ai.lastThinkTime = Time.time;
			return true;
		}
		return Time.time - ai.lastThinkTime > ai.LastThinkTimeLimit * (1f - 0.5f * data.tackleTimes / 100f);
	}

	/// <summary>
	/// Base radius 3.5 widened by data.tackleScope; for example, a tackleScope of 1.5 gives 5.
	/// </summary>
	public float aiThinkStealScope(AI<Baller> ai)
	{
		return 3.5f + data.tackleScope;
	}

	/// <summary>
	/// Stops movement through setTempVelocity, then plays one of three stand states from normalized
	/// time 0.
	/// </summary>
	public void playWaittingStand()
	{
		setTempVelocity(Vector3.zero, 0f, 0f);
		// Integer Random.Range excludes its upper bound, so standIndex is 1, 2 or 3 with equal
		// odds and the else branch covers 3.
		int standIndex = UnityEngine.Random.Range(1, 4);
		if (standIndex == 1)
		{
			animator.Play("WaittingStand1", 0, 0f);
			// Update(0) evaluates the animator at once, so the new state holds within this frame
			// instead of the next one.
			animator.Update(0f);
		}
		else if (standIndex == 2)
		{
			animator.Play("WaittingStand2", 0, 0f);
			animator.Update(0f);
		}
		else
		{
			animator.Play("WaittingStand3", 0, 0f);
			animator.Update(0f);
		}
	}

	/// <summary>
	/// Undoes playWaittingStand by restoring the temporary velocity and snapping back to the
	/// Waiting state with the same immediate Update(0).
	/// </summary>
	public void exitWaittingStand(Baller baller)
	{
		resetTempVelocity(0f, 0f);
		animator.Play("Waiting", 0, 0f);
		animator.Update(0f);
	}

	public void drawCircle(float radius)
	{
		// Needs a Rigidbody on this object. The normalized velocity passed in is the zero vector
		// when the body is at rest.
		CoreGameManager.current.drawCircle(base.transform.position, base.GetComponent<Rigidbody>().velocity.normalized, radius, 36);
	}

	/// <summary>
	/// Restores oldSkinnedMeshMaterial_ after t seconds of scaled time, once any pending Invoke of
	/// invokeMethodName has been cancelled so only this restore runs.
	/// </summary>
	private IEnumerator recoverySkinnedMeshMaterialIe(float t)
	{
		if (IsInvoking(invokeMethodName))
		{
			CancelInvoke(invokeMethodName);
		}
		yield return new WaitForSeconds(t);
		bodySkinnedMeshRenderer.material = oldSkinnedMeshMaterial_;
	}

	/// <summary>
	/// Runs to the end without yielding between steps. The attachment position comes from
	/// currentBaller.data.skills[0].fxPosition, not from cardSkill, and only cardSkill.fxId names
	/// the prefab. A null currentBaller ends it at once.
	/// </summary>
	private IEnumerator showSkillFX(Baller currentBaller, CardSkill cardSkill)
	{
		if (currentBaller == null)
		{
			yield break;
		}
		string fxId = cardSkill.fxId.ToString();
		FXPositionType fxPosition = (FXPositionType)currentBaller.data.skills[0].fxPosition;
		Transform fxParent = currentBaller.transform;
		Transform secondFxParent = null;
		// The resource path is the active-skill effect folder plus fxId, and the loaded prefab is
		// also kept on currentBaller.SkillFXBigObj.
		currentBaller.SkillFXBigObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Active_Skill/" + fxId);
		GameObject fxPrefab = currentBaller.SkillFXBigObj;
		// Without a prefab only streamerEffects goes on, because that case changes a material
		// instead of spawning an object.
		if (fxPrefab != null || fxPosition == FXPositionType.streamerEffects)
		{
			if (lastFXPosition != FXPositionType.NONO)
			{
				Transform lastParent = null;
				Transform lastSecondParent = null;
				if (lastFXPosition == FXPositionType.bodyTranform)
				{
					lastParent = currentBaller.bodyTranform;
				}
				else if (lastFXPosition == FXPositionType.currentPosition)
				{
					lastParent = currentBaller.transform;
				}
				else if (lastFXPosition == FXPositionType.headTranform)
				{
					lastParent = currentBaller.headTranform;
				}
				else if (lastFXPosition == FXPositionType.leftFootTransform)
				{
					lastParent = currentBaller.leftFootTransform;
				}
				else if (lastFXPosition == FXPositionType.leftHandTransform)
				{
					lastParent = currentBaller.leftHandTransform;
				}
				else if (lastFXPosition == FXPositionType.leftLowLegTranform)
				{
					lastParent = currentBaller.leftLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.pelvis)
				{
					lastParent = currentBaller.pelvis;
				}
				else if (lastFXPosition == FXPositionType.rightFootTransform)
				{
					lastParent = currentBaller.rightFootTransform;
				}
				else if (lastFXPosition == FXPositionType.rightHandTransform)
				{
					lastParent = currentBaller.rightHandTransform;
				}
				else if (lastFXPosition == FXPositionType.mouth)
				{
					lastParent = currentBaller.ballMouthranform;
				}
				else if (lastFXPosition == FXPositionType.rightLowLegTranform)
				{
					lastParent = currentBaller.rightLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.bothHandTransform)
				{
					lastParent = currentBaller.leftHandTransform;
					lastSecondParent = currentBaller.rightHandTransform;
				}
				else if (lastFXPosition == FXPositionType.bothFootTransform)
				{
					lastParent = currentBaller.leftFootTransform;
					lastSecondParent = currentBaller.rightFootTransform;
				}
				else if (lastFXPosition == FXPositionType.bothLowLegTransform)
				{
					lastParent = currentBaller.leftLowLegTranform;
					lastSecondParent = currentBaller.rightLowLegTranform;
				}
				else if (lastFXPosition == FXPositionType.streamerEffects)
				{
					lastParent = null;
					lastSecondParent = null;
				}
				else
				{
					lastParent = currentBaller.transform;
				}
				if (lastParent != null)
				{
					for (int k = 0, count = lastParent.childCount; k < count; k++)
					{
						if (k < lastParent.childCount)
						{
							Transform child = lastParent.GetChild(k);
							if (child != null)
							{
								child.CompareTag(Buff_Skill_Tag);
							}
						}
					}
				}
				if (lastSecondParent != null)
				{
					for (int k = 0, count = lastSecondParent.childCount; k < count; k++)
					{
						if (k < lastSecondParent.childCount)
						{
							Transform child = lastSecondParent.GetChild(k);
							if (child != null)
							{
								child.CompareTag(Buff_Skill_Tag);
							}
						}
					}
				}
			}
			// Maps the position type to an attachment transform. The both* types also set a second
			// parent so one instance goes on each side, and any unlisted type falls back to the
			// root transform.
			if (fxPosition == FXPositionType.bodyTranform)
			{
				fxParent = currentBaller.bodyTranform;
			}
			else if (fxPosition == FXPositionType.currentPosition)
			{
				fxParent = currentBaller.transform;
			}
			else if (fxPosition == FXPositionType.headTranform)
			{
				fxParent = currentBaller.headTranform;
			}
			else if (fxPosition == FXPositionType.leftFootTransform)
			{
				fxParent = currentBaller.leftFootTransform;
			}
			else if (fxPosition == FXPositionType.leftHandTransform)
			{
				fxParent = currentBaller.leftHandTransform;
			}
			else if (fxPosition == FXPositionType.leftLowLegTranform)
			{
				fxParent = currentBaller.leftLowLegTranform;
			}
			else if (fxPosition == FXPositionType.pelvis)
			{
				fxParent = currentBaller.pelvis;
			}
			else if (fxPosition == FXPositionType.rightFootTransform)
			{
				fxParent = currentBaller.rightFootTransform;
			}
			else if (fxPosition == FXPositionType.rightHandTransform)
			{
				fxParent = currentBaller.rightHandTransform;
			}
			else if (fxPosition == FXPositionType.rightLowLegTranform)
			{
				fxParent = currentBaller.rightLowLegTranform;
			}
			else if (fxPosition == FXPositionType.mouth)
			{
				fxParent = currentBaller.ballMouthranform;
			}
			else if (fxPosition == FXPositionType.bothHandTransform)
			{
				fxParent = currentBaller.leftHandTransform;
				secondFxParent = currentBaller.rightHandTransform;
			}
			else if (fxPosition == FXPositionType.bothFootTransform)
			{
				fxParent = currentBaller.leftFootTransform;
				secondFxParent = currentBaller.rightFootTransform;
			}
			else if (fxPosition == FXPositionType.bothLowLegTransform)
			{
				fxParent = currentBaller.leftLowLegTranform;
				secondFxParent = currentBaller.rightLowLegTranform;
			}
			else if (fxPosition == FXPositionType.streamerEffects)
			{
				fxParent = null;
				secondFxParent = null;
				// Nothing is spawned for this type; instead changeSkinnedMeshMaterial is called
				// with fxId and 5.
				currentBaller.changeSkinnedMeshMaterial(fxId, 5f);
			}
			else
			{
				fxParent = currentBaller.transform;
			}
			// Stored on this Baller rather than on currentBaller, and read at the start of the
			// next call.
			lastFXPosition = fxPosition;
			if (fxParent != null)
			{
				// The pool key fxId plus "(Clone)" is the name removeFaLaoZuZhouBuff searches for.
				// Init_Start runs only when a CCFXAutoTime is found on the popped object.
				CCFXAutoTime fxAutoTime = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool.pop(fxId + "(Clone)", fxPrefab, fxParent).transform);
				if (fxAutoTime != null)
				{
					fxAutoTime.Init_Start();
				}
			}
			// Second instance for the both-hands, both-feet and both-lower-legs positions, under
			// the same pool key.
			if (secondFxParent != null)
			{
				CCFXAutoTime secondFxAutoTime = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool.pop(fxId + "(Clone)", fxPrefab, secondFxParent).transform);
				if (secondFxAutoTime != null)
				{
					secondFxAutoTime.Init_Start();
				}
			}
		}
		yield break;
	}
}
