/*
 * A per-baller AI base that decides on each tick whether to start its action, then runs it as a
 * coroutine on the baller. tick picks a path by AIType. Basis, Passive and Extend start at once
 * when their test passes. The skill types instead step executeState through ReadyForExecuting,
 * Executing, AllOver and Waiting. yieldExecute marks the baller busy while execute runs, then
 * releases it, so tick never starts a second action on a busy baller. Helpers cover moving back to
 * the formation position and waiting for an animation event.
 */
using System.Collections;
using UnityEngine;
public abstract class SingleAI : AI<Baller>
{
	/// <summary>
	/// Sets colorButton as an index into AIColorButton.Colors, used for the skill effect tint in
	/// yieldExecute. level++ raises the inherited level by one, which AIOrderComparer uses to break
	/// ties after priority.
	/// </summary>
	protected AnimatorParam param;

	private AnimationEventState animationEventState_;

	/// <summary>
	/// Squared distance: 0.25 corresponds to a distance of 0.5.
	/// </summary>
	protected readonly float sqr_magnitude_of_disable_collision = 0.25f;

	/// <summary>
	/// Squared distance threshold used by getMovingVFactor; 2 corresponds to a distance of about
	/// 1.41.
	/// </summary>
	protected readonly float sqr_magnitude_min_run_range = 2f;

	protected float defaultMovingFactor = 1f;

	public SingleAI()
	{
		colorButton = 3;
		type = AIType.Basis;
		level++;
	}

	protected virtual void stopThisAi(Baller currentBaller)
	{
	}

	protected override void onBeforeRealExecute(Baller currentBaller, Baller nextBaller)
	{
	}

	protected override void onAfterRealExecute(Baller currentBaller)
	{
	}

	protected override bool ready(Baller currentBaller)
	{
		// The checks run in order and short-circuit, so an inactive GameObject never reaches
		// base.ready.
		return currentBaller.gameObject.activeSelf && base.ready(currentBaller) && currentBaller.onGround;
	}

	public override bool isTargetBusy(Baller currentBaller)
	{
		// This is true while yieldExecute is running an action for the baller.
		return currentBaller.AIBusy;
	}

	public override bool tick(Baller currentBaller)
	{
		// The Basis, Passive and Extend paths do not change executeState. They start the coroutine
		// whenever their test passes and the result is true.
		if (type == AIType.Basis)
		{
			if (ready(currentBaller) && think(currentBaller))
			{
				currentBaller.StartCoroutine(yieldExecute(currentBaller));
				return true;
			}
		}
		else if (type == AIType.Passive)
		{
			// Passive AIs are gated by the skill's trigger condition instead of ready(). If
			// skillData or the trigger is missing, the AI never starts.
			if (skillData != null && skillData.triggerAICondition != null && skillData.triggerAICondition.ready(currentBaller, this, null) && think(currentBaller))
			{
				currentBaller.StartCoroutine(yieldExecute(currentBaller));
				return true;
			}
		}
		else if (type == AIType.Extend)
		{
			if (ready(currentBaller) && think(currentBaller))
			{
				currentBaller.StartCoroutine(yieldExecute(currentBaller));
				return true;
			}
		}
		else if (type == AIType.HalfJoystick)
		{
			// Under AutoPlay or HalfAutoPlay, or for teamB, this behaves like Basis. Otherwise it
			// waits for executeState to reach ReadyForExecuting from outside tick.
			if (CoreGameManager.current.playMode == PlayMode.AutoPlay || CoreGameManager.current.playMode == PlayMode.HalfAutoPlay || currentBaller.team == CoreGameManager.current.teamB)
			{
				if (ready(currentBaller) && think(currentBaller))
				{
					currentBaller.StartCoroutine(yieldExecute(currentBaller));
					return true;
				}
			}
			else if (CoreGameManager.current.playMode == PlayMode.HandPlay)
			{
				if (executeState == AIExecuteState.ReadyForExecuting)
				{
					// A busy baller leaves the state at ReadyForExecuting and sets stopAI, so the
					// start is retried on a later tick.
					if (currentBaller.AIBusy)
					{
						currentBaller.stopAI = true;
						return false;
					}
					if (currentBaller.flowLight != null)
					{
						currentBaller.flowLight.setEnable(enable: true);
					}
					currentBaller.stopAI = false;
					executeState = AIExecuteState.Executing;
					currentBaller.StartCoroutine(yieldExecute(currentBaller));
					return true;
				}
				// Executing is left for AllOver by yieldExecute. This resets the state to Waiting
				// so the cycle can run again.
				if (executeState == AIExecuteState.AllOver)
				{
					executeState = AIExecuteState.Waiting;
				}
			}
			else
			{
				// This branch is identical to the HandPlay branch above.
				if (executeState == AIExecuteState.ReadyForExecuting)
				{
					if (currentBaller.AIBusy)
					{
						currentBaller.stopAI = true;
						return false;
					}
					if (currentBaller.flowLight != null)
					{
						currentBaller.flowLight.setEnable(enable: true);
					}
					currentBaller.stopAI = false;
					executeState = AIExecuteState.Executing;
					currentBaller.StartCoroutine(yieldExecute(currentBaller));
					return true;
				}
				if (executeState == AIExecuteState.AllOver)
				{
					executeState = AIExecuteState.Waiting;
				}
			}
		}
		else if (type == AIType.ActivateExe)
		{
			// ActivateExe never checks ready or think here; it only reacts to executeState.
			if (executeState == AIExecuteState.ReadyForExecuting)
			{
				if (currentBaller.AIBusy)
				{
					currentBaller.stopAI = true;
					return false;
				}
				if (currentBaller.flowLight != null)
				{
					currentBaller.flowLight.setEnable(enable: true);
				}
				currentBaller.stopAI = false;
				executeState = AIExecuteState.Executing;
				currentBaller.StartCoroutine(yieldExecute(currentBaller));
				return true;
			}
			if (executeState == AIExecuteState.AllOver)
			{
				executeState = AIExecuteState.Waiting;
			}
		}
		else if (executeState == AIExecuteState.NotSet)
		{
			if (type == AIType.Initiative)
			{
				return false;
			}
			// The AI may run on its own for all ballers in AutoPlay, for teamB, or for a defending
			// teamA Joystick AI when playerDefense is on.
			bool canRun = CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB || (currentBaller.team == CoreGameManager.current.teamA && currentBaller.team == CoreGameManager.current.currentDefensingTeam && CoreGameManager.current.playerDefense && type == AIType.Joystick);
			if (GM.current.playerClub.pvpState == "runasserver")
			{
				canRun = false;
			}
			if (canRun && ready(currentBaller) && think(currentBaller))
			{
				executeState = AIExecuteState.ReadyForDisplay;
				// Example: a cost of 3 against 5 team points is affordable, while 6 against 5 is
				// not and ends as AllOver. Points are not deducted here.
				bool canAfford = currentBaller.data.activeSkillPoints <= currentBaller.team.data.points;
				if (isConsumeGamePoint)
				{
					executeState = ((!canAfford) ? AIExecuteState.AllOver : AIExecuteState.ReadyForExecuting);
				}
				else
				{
					executeState = AIExecuteState.ReadyForExecuting;
				}
				// From here the steps match the other ReadyForExecuting paths; a busy baller keeps
				// the state for a retry.
				if (executeState == AIExecuteState.ReadyForExecuting)
				{
					if (currentBaller.AIBusy)
					{
						currentBaller.stopAI = true;
						return false;
					}
					if (currentBaller.flowLight != null)
					{
						currentBaller.flowLight.setEnable(enable: true);
					}
					currentBaller.stopAI = false;
					executeState = AIExecuteState.Executing;
					currentBaller.StartCoroutine(yieldExecute(currentBaller));
					return true;
				}
			}
		}
		else
		{
			// Handles any type whose state was already set, including Initiative once it has been
			// set from outside.
			if (executeState == AIExecuteState.ReadyForExecuting)
			{
				if (currentBaller.AIBusy)
				{
					currentBaller.stopAI = true;
					return false;
				}
				if (currentBaller.flowLight != null)
				{
					currentBaller.flowLight.setEnable(enable: true);
				}
				currentBaller.stopAI = false;
				executeState = AIExecuteState.Executing;
				currentBaller.StartCoroutine(yieldExecute(currentBaller));
				return true;
			}
			if (executeState == AIExecuteState.AllOver)
			{
				executeState = AIExecuteState.Waiting;
			}
		}
		return false;
	}

	/// <summary>
	/// Always true by default, so only ready() or the trigger condition gates the action unless a
	/// subclass overrides this.
	/// </summary>
	protected override bool think(Baller currentBaller)
	{
		return true;
	}

	protected override void onAnimationExecuting(Baller currentBaller)
	{
	}

	protected override void passiveSkill(Baller currentBaller, string className)
	{
		currentBaller.tryInvokingPassiveSkill(className);
	}

	protected IEnumerator yieldExecute(Baller currentBaller)
	{
		isKickWhenExecute = false;
		// Marks the baller busy so that tick on this or another AI using isTargetBusy sees it as
		// occupied until the cleanup below.
		currentBaller.AIBusy = true;
		currentBaller.currentExeAI = this;
		// The skill effect is shown only on the state-machine path (Executing), only for
		// Initiative or Joystick, and only when showSkill is on.
		if (executeState == AIExecuteState.Executing && (type == AIType.Initiative || type == AIType.Joystick) && GM.current.showSkill)
		{
			string gameObjectName = "SkillFX(Clone)";
			for (int i = 0; i < currentBaller.footsteps.childCount; i++)
			{
				currentBaller.footsteps.GetChild(i).name.Equals(gameObjectName);
			}
			GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/SkillFX");
			CCFXAutoTime anyComponent = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool.pop(gameObjectName, original, currentBaller.footsteps).transform);
			// This tints every ParticleSystem under footsteps, not only the one just taken from
			// the pool.
			ParticleSystem[] componentsInChildren = currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particleSystem in componentsInChildren)
			{
				particleSystem.startColor = AIColorButton.Colors[colorButton];
			}
			if (anyComponent != null)
			{
				anyComponent.Init_Start();
			}
		}
		// Waits for the subclass's execute coroutine to finish before any cleanup.
		yield return currentBaller.StartCoroutine(execute(currentBaller));
		// Only an Executing run moves to AllOver. States on the Basis path stay as they were.
		if (executeState == AIExecuteState.Executing)
		{
			executeState = AIExecuteState.AllOver;
		}
		currentBaller.AIBusy = false;
		currentBaller.currentExeAI = null;
		if (currentBaller.flowLight != null)
		{
			currentBaller.flowLight.setEnable(enable: false);
		}
		// The order matters: the baller is released and the joystick reset before the
		// OnYieldExecuteEnd and onAfterRealExecute hooks run.
		CoreGameManager.current.aiJoystickManager.resetJoyState();
		OnYieldExecuteEnd();
		onAfterRealExecute(currentBaller);
		yield break;
	}

	protected virtual void OnYieldExecuteEnd()
	{
	}

	protected virtual float getMovingVFactor(Baller baller, float sqrDetal)
	{
		// Returns a speed factor. Far from the ball it slows down, floored at 0.5. Near the ball
		// but close to the target it eases in. Otherwise it uses defaultMovingFactor.
		float result = defaultMovingFactor;
		float sqrMagnitude = (baller.transform.position - CoreGameManager.current.football.transform.position).sqrMagnitude;
		if (sqrMagnitude > (float)baller.realData.sqrVelocityFactorRange)
		{
			// Example with sqrVelocityFactorRange 25: a squared ball distance of 40 gives 0.625,
			// while 100 gives 0.25, which is raised to 0.5.
			result = Mathf.Max(0.5f, (float)baller.realData.sqrVelocityFactorRange / sqrMagnitude);
		}
		else if (sqrDetal < sqr_magnitude_min_run_range)
		{
			// Example: sqrDetal 1 gives 1 / 2 = 0.5. Called from singleScopeAI, sqrDetal is above
			// 0.1, so the factor stays above 0.05.
			result = sqrDetal / sqr_magnitude_min_run_range;
		}
		return result;
	}

	protected void singleScopeAI(Baller currentBaller)
	{
		Vector3 toFormation = currentBaller.dynamicFormationPosition - currentBaller.transform.position;
		float sqrMagnitude = toFormation.sqrMagnitude;
		// 0.1 is a squared distance (about 0.32). Inside it the baller stops and faces the ball
		// instead of moving.
		if (sqrMagnitude > 0.1f)
		{
			float movingVFactor = getMovingVFactor(currentBaller, sqrMagnitude);
			currentBaller.ForwardTo(currentBaller.dynamicFormationPosition, movingVFactor);
		}
		else
		{
			currentBaller.StopRigibodyMove();
			currentBaller.TurnToBall();
		}
	}

	public Coroutine startWaitingForState(AnimationEventState state)
	{
		// The coroutine runs on this AI, not on the baller, so it stops if this component stops
		// its coroutines.
		return StartCoroutine(waitForState(state));
	}

	private IEnumerator waitForState(AnimationEventState state)
	{
		// Resets the state first, so an event that arrived before the wait began does not end it
		// at once.
		animationEventState_ = AnimationEventState.NotSet;
		while (state != animationEventState_)
		{
			// Polls once per frame end until OnAnimationEvent records the requested state.
			yield return new WaitForEndOfFrame();
		}
	}

	public void OnAnimationEvent(AnimationEvent e)
	{
		// The event's intParameter is cast straight to AnimationEventState, so the animation clip
		// must send the matching enum value.
		animationEventState_ = (AnimationEventState)e.intParameter;
	}
}
