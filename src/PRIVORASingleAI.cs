/*
 * Defines the per-player AI base class, one concrete interception behavior, a team-level AI base,
 * and a comparer for ordering AIs. The flow runs through tick. It picks a gating rule from the
 * AI's type and its executeState, and when the AI may run, starts yieldExecute as a coroutine on
 * the player. yieldExecute marks the player busy, may spawn a skill effect, waits for execute,
 * then clears the busy flags and calls OnYieldExecuteEnd and onAfterRealExecute in that order. The
 * AI and the player share state through executeState, AIBusy, stopAI and currentExeAI.
 * PRIVORAAntiChestingReceiveAI.execute runs the last defender to the ball's landing point, rolls
 * for an interception and plays the matching animations, calling stopThisAi on every exit path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 单人AI行为
/// </summary>
public abstract class PRIVORASingleAI: DFCAI<PRIVORABaller> {

    /// <summary>
    /// 如果距离的平方小于该数值，就禁止碰撞标志。
    /// </summary>
    protected readonly float sqr_magnitude_of_disable_collision = 0.25f;
    /// <summary>
    /// 等待结束，一段时间，到下一帧。
    /// </summary>
    protected WaitForEndOfFrame mms = new WaitForEndOfFrame();
    /// <summary>
    /// Squared-distance threshold used by getMovingVFactor; below it the moving factor scales
    /// linearly, e.g. sqrDetal 1 gives 1/2 = 0.5.
    /// </summary>
    protected readonly float sqr_magnitude_min_run_range=2;
    /// <summary>
    /// Factor getMovingVFactor returns when the player is within its velocity range of the ball and
    /// not within sqr_magnitude_min_run_range of its target.
    /// </summary>
    protected float defaultMovingFactor=1;
    /// <summary>
    /// 参数
    /// </summary>
    protected PRIVORAAnimatorParam param;
    /// <summary>
    /// Last state written by OnAnimationEvent; waitForState resets it to NotSet and then polls it
    /// every frame.
    /// </summary>
    private PRIVORAAnimationEventState animationEventState_;

    /// <summary>
    /// colorButton 3 is the index into DFCAIColorButton.Colors that yieldExecute uses to tint
    /// particles, and level is raised by one over what the base constructor set, which
    /// DFCAIOrderComparer uses as its second sort key.
    /// </summary>
    public PRIVORASingleAI() {
        colorButton = 3;
        type = DFCAIType.Basis;
        level++;
    }


    /// <summary>
    /// Empty hook called when an execute run ends or aborts; PRIVORAAntiChestingReceiveAI overrides
    /// it to reset root motion, velocity and the animator parameter.
    /// </summary>
    protected virtual void stopThisAi(PRIVORABaller currentBaller)
    {

    }

    /// <summary>
    /// 在执行前
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="nextBaller"></param>
    protected override void onBeforeRealExecute(PRIVORABaller currentBaller,PRIVORABaller nextBaller) {
        
    }

    protected override void onAfterRealExecute(PRIVORABaller currentBaller)
    {

    }

    /// <summary>
    /// 半场自由模式，所有队员行为都不做出来。
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool ready(PRIVORABaller currentBaller) {
        // Short-circuit order means base.ready is only evaluated for active players, and a player
        // in the air never passes.
        return currentBaller.gameObject.activeSelf && base.ready(currentBaller)&& currentBaller.onGround;
    }

    public override bool isTargetBusy(PRIVORABaller currentBaller)
    {
        // AIBusy is true from the start of yieldExecute until execute finishes, so this reports
        // whether any AI is currently running on the player.
        return currentBaller.AIBusy; 
    }

    /// <summary>
    /// Returns true only when this call started a yieldExecute coroutine; every other path returns
    /// false, including the waits for a busy player.
    /// </summary>
    public override bool tick(PRIVORABaller currentBaller) {
        
        //被动技能在球员行动时每一步都判断要不要执行被动技能。
        if (type == DFCAIType.Basis) {
            // Basis runs as soon as ready and think pass and leaves executeState unchanged, so
            // yieldExecute neither plays the skill effect nor moves the state to AllOver for this
            // path.
            if (this.ready(currentBaller) && this.think(currentBaller)) {
                currentBaller.StartCoroutine(yieldExecute(currentBaller));
                return true;
            }
        }
        else if (type == DFCAIType.Passive) {
            // Passive skips ready and is gated by the skill's trigger condition instead; a missing
            // skillData or condition means it never starts.
            if (this.skillData != null && this.skillData.triggerAICondition != null && this.skillData.triggerAICondition.ready(currentBaller, this, null) && this.think(currentBaller)) {
                currentBaller.StartCoroutine(yieldExecute(currentBaller));
                return true;
            }
        }else  if(type ==  DFCAIType.Extend)
        {
            // Extend uses the same immediate gate as Basis.
            if (this.ready(currentBaller) &&this.think(currentBaller))
            {
                currentBaller.StartCoroutine(yieldExecute(currentBaller));
                return true;
            }
        } else if (type == DFCAIType.HalfJoystick)
        {

           
            //全自动模式
            if (PRIVORACoreGameManager.current.playMode== PRIVORAPlayMode.PRIVORAAutoPlay|| PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HalfAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                // In auto or half-auto play, or for teamB, HalfJoystick behaves like Basis and
                // starts immediately.
                if (this.ready(currentBaller) && this.think(currentBaller))
                {
                    currentBaller.StartCoroutine(yieldExecute(currentBaller));
                    return true;
                }
            }
            else
            {
                // Otherwise this branch never arms itself; it acts only once executeState has been
                // set to ReadyForExecuting.
                if (this.executeState == DFCAIExecuteState.ReadyForExecuting)
                {
                    //当前踢球者如果忙，转换状态。
                    if (currentBaller.AIBusy)
                    {
                        // Setting stopAI tells the running execute loops to abort; executeState
                        // stays ReadyForExecuting, so the start is retried on a later tick.
                        currentBaller.stopAI = true;
                        return false;
                    }
                    if (currentBaller.flowLight != null)
                    {
                        currentBaller.flowLight.setEnable(true);
                    }
                    // stopAI must be cleared before starting, or the new execute loops would abort
                    // at once. Executing is set before the coroutine so yieldExecute plays the
                    // effect and later moves to AllOver.
                    currentBaller.stopAI = false;
                    this.executeState = DFCAIExecuteState.Executing;
                    currentBaller.StartCoroutine(this.yieldExecute(currentBaller));
                    return true;
                }else if (this.executeState == DFCAIExecuteState.AllOver)
                {
                    // AllOver is turned back into Waiting one tick later, which re-arms the state
                    // machine.
                    this.executeState = DFCAIExecuteState.Waiting;
                }
            }
        }else if (type == DFCAIType.ActivateExe)
        {
            // ActivateExe uses the same manual-arming sequence as the player-controlled
            // HalfJoystick path.
            if (this.executeState == DFCAIExecuteState.ReadyForExecuting)
            {
                //当前踢球者如果忙，转换状态。
                if (currentBaller.AIBusy)
                {
                    currentBaller.stopAI = true;
                    return false;
                }
                if (currentBaller.flowLight!=null) {
                    currentBaller.flowLight.setEnable(true);
                }
                currentBaller.stopAI = false;
                this.executeState = DFCAIExecuteState.Executing;
                currentBaller.StartCoroutine(this.yieldExecute(currentBaller));
                return true;
            }
            else if (this.executeState == DFCAIExecuteState.AllOver)
            {
                this.executeState = DFCAIExecuteState.Waiting;
            }
        }
        else{//普通智能行为。
             // In Waiting, think is re-run on each tick for this player. Every other state goes to
             // the else branch, which either starts a pending execution or resets AllOver.
             if (this.executeState == DFCAIExecuteState.Waiting)//如果上一次尝试失败，那么每次轮到该球员行动的时候，都会重新做出判断
            {
                // Initiative AIs are never armed from Waiting by tick.
                if (type == DFCAIType.Initiative) {
                    //主动触发类型直接返回，不会自动触发
                    return false;
                }
                // True in full auto play, for teamB, or for a Joystick AI of teamA while teamA is
                // the defending team and playerDefense is set.
                bool isDisplay = PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB || (currentBaller.team == PRIVORACoreGameManager.current.teamA && currentBaller.team == PRIVORACoreGameManager.current.currentDefensingTeam && PRIVORACoreGameManager.current.playerDefense && this.type == DFCAIType.Joystick);
                //针对赏金赛pvp特殊处理
                if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasserver")
                {
                    // When the club's pvpState is "runasserver", display is forced off, so this
                    // branch never arms anything.
                    isDisplay = false;
                }
                if (isDisplay && this.ready(currentBaller) && this.think(currentBaller))//思考出AI行为
                {
                    this.executeState = DFCAIExecuteState.ReadyForDisplay;
                    // Example: activeSkillPoints 30 against 25 team points gives false. The value
                    // is only consulted when isConsumeGamePoint is true.
                    bool hasEnoughPoints = currentBaller.data.activeSkillPoints <= currentBaller.team.data.points;
                    if (this.isConsumeGamePoint == true)//是否消耗氮气
                    {
                        if (hasEnoughPoints)//氮气足够，进入执行阶段
                        {
                            this.executeState = DFCAIExecuteState.ReadyForExecuting;
                        }
                        else//氮气不足，就只显示，不执行
                        {
                            // Not enough points leaves the state at AllOver; the next tick resets
                            // it to Waiting and the tick after that re-evaluates think.
                            this.executeState = DFCAIExecuteState.AllOver;
                        }
                    }
                    else
                    {
                        this.executeState = DFCAIExecuteState.ReadyForExecuting;
                    }
                    // If the player is busy, the state stays ReadyForExecuting and the else branch
                    // below retries the start on later ticks.
                    if (this.executeState == DFCAIExecuteState.ReadyForExecuting)
                    {
                        //当前踢球者如果忙，转换状态。
                        if (currentBaller.AIBusy)
                        {
                            currentBaller.stopAI = true;
                            return false;
                        }
                        if (currentBaller.flowLight != null)
                        {
                            currentBaller.flowLight.setEnable(true);
                        }
                        currentBaller.stopAI = false;
                        this.executeState = DFCAIExecuteState.Executing;
                        currentBaller.StartCoroutine(this.yieldExecute(currentBaller));
                        return true;
                    }
                }
            }
             else//进入这一阶段说明玩家在等待爆球符显示后点击使用氮气，或者等待系统全自动释放氮气爆球符
            {
                // States other than ReadyForExecuting and AllOver, such as Executing, fall through
                // and return false.
                if (this.executeState == DFCAIExecuteState.ReadyForExecuting)
                {
                    //当前踢球者如果忙，转换状态。
                    if (currentBaller.AIBusy)
                    {
                        currentBaller.stopAI = true;
                        return false;
                    }
                    if (currentBaller.flowLight != null)
                    {
                        currentBaller.flowLight.setEnable(true);
                    }
                    currentBaller.stopAI = false;
                    this.executeState = DFCAIExecuteState.Executing;
                    currentBaller.StartCoroutine(this.yieldExecute(currentBaller));
                    return true;
                }else if (this.executeState == DFCAIExecuteState.AllOver)
                {
                    this.executeState = DFCAIExecuteState.Waiting;
                }
            }
        }



        return false;
    }




    /// <summary>
    /// 这是不可编辑区域，不要修改，重写流程。
    /// </summary>
    /// <param name="currentBaller"></param>
    protected override bool think(PRIVORABaller currentBaller)
    { 
        // Always permits execution; subclasses override it with their own conditions.
        return true;
    }




    protected override void onAnimationExecuting(PRIVORABaller currentBaller)
    {

    }

    /// <summary>
    /// 被动技能
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="className"></param>
    protected override void passiveSkill(PRIVORABaller currentBaller, string className) {
        // Forwards only the class name; the player resolves and runs the passive skill.
        currentBaller.tryInvokingPassiveSkill(className);
    }

    protected IEnumerator yieldExecute(PRIVORABaller currentBaller)
    {
        // Reset so that a previous run's kick result cannot carry into this one; execute sets it
        // again.
        isKickWhenExecute = false;
        currentBaller.AIBusy = true;
        currentBaller.currentExeAI = this;
        // The skill effect needs all three conditions: the state is Executing, the type is
        // Initiative or Joystick, and DFCGM.current.showSkill is set.
        if (this.executeState == DFCAIExecuteState.Executing)//只有主动技能才会在第一次执行的时候播放特效    
        {
            if (this.type == DFCAIType.Initiative || this.type == DFCAIType.Joystick) {

                if (DFCGM.current.showSkill) {
                    GameObject skillFx = GameObject.Instantiate<GameObject>(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillFX"));
                    skillFx.transform.SetParent(currentBaller.footsteps, false);
                    skillFx.transform.localPosition = Vector3.zero;

                    DFCFXAutoTime afxat = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(skillFx.transform);

                    // Tints every ParticleSystem under footsteps, including any effects already
                    // parented there, not only the one just created.
                    foreach (ParticleSystem pstemp in currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>()) {
                        pstemp.startColor = DFCAIColorButton.Colors[this.colorButton];
                    }

                    if (afxat != null) {
                        afxat.Init_Start();
                    }
                }
            }
        }
        // Control returns here only after execute has finished or hit a yield break.
        yield return currentBaller.StartCoroutine(this.execute(currentBaller));//Execute段是游戏大过场，可以涉及进行一段近似于交互的行为
        // Only runs that tick marked Executing advance to AllOver; Basis-style runs keep whatever
        // state they had.
        if (this.executeState == DFCAIExecuteState.Executing)
        {
            this.executeState = DFCAIExecuteState.AllOver;
        }
        currentBaller.AIBusy = false;
        currentBaller.currentExeAI = null;
        
        // Checked in the order skillData, bookSkillData, teamSkillData. Any match on this type's
        // full name clears isExeActiveSkill, so the first match decides and the outcome is the
        // same.
        if(this.skillData!=null && this.skillData.currentExeBehavior!=null && this.skillData.currentExeBehavior.behavior.className.Equals(this.GetType().FullName))//如果执行过主动技能强制清除球员状态
        {
            currentBaller.isExeActiveSkill=false;
        }
        else if (this.bookSkillData != null && this.bookSkillData.currentExeBehavior != null && this.bookSkillData.currentExeBehavior.behavior.className.Equals(this.GetType().FullName))//如果执行过主动技能强制清除球员状态
        {
            currentBaller.isExeActiveSkill = false;
        }
        else if (this.teamSkillData != null && this.teamSkillData.currentExeBehavior != null && this.teamSkillData.currentExeBehavior.behavior.className.Equals(this.GetType().FullName))//如果执行过主动技能强制清除球员状态
        {
            currentBaller.isExeActiveSkill = false;
        }
        if(currentBaller.flowLight!=null){
			currentBaller.flowLight.setEnable(false);
		}
		// Joystick state is reset after every run, whatever the AI type.
		PRIVORACoreGameManager.current.aiJoystickManager.resetJoyState();
		// OnYieldExecuteEnd runs before onAfterRealExecute.
		OnYieldExecuteEnd();
        onAfterRealExecute(currentBaller);
    }


    /// <summary>
    /// 在结束
    /// </summary>
    protected virtual void OnYieldExecuteEnd()
    {

    }



    /// <summary>
    /// 单人智能的AI行为=========================================================
    /// </summary>
    protected virtual float getMovingVFactor(PRIVORABaller baller,float sqrDetal)
    {
		//0距离
		float defaultMovingFactorTmp =defaultMovingFactor;
		// Squared distance to the ball. Beyond sqrVelocityFactorRange the factor is the ratio of
		// squared distances, clamped at 0.5: with a range of 16, 20 gives 0.8 and 64 gives 0.25,
		// raised to 0.5.
		float sqrRadius = (baller.transform.position - PRIVORACoreGameManager.current.football.transform.position).sqrMagnitude;
        if (sqrRadius > baller.realData.sqrVelocityFactorRange)//如果和小球的距离大于当前球员的速度范围
        {
			defaultMovingFactorTmp = Mathf.Max(0.5f,(baller.realData.sqrVelocityFactorRange / sqrRadius) );//那么就乘以1/d或者最低降到0.5
        }
		//1、防止冲过头
        else if (sqrDetal < this.sqr_magnitude_min_run_range)
		{
			//防止小值，
			defaultMovingFactorTmp = sqrDetal/this.sqr_magnitude_min_run_range;
		}
		

	  
		// Only when the ball is within range is the second case considered: sqrDetal 0.5 gives
		// 0.5/2 = 0.25, which slows the player near its target.
		return defaultMovingFactorTmp;
    }

    /// <summary>
    /// Runs the player toward dynamicFormationPosition until the squared gap is 0.1 or less (about
    /// 0.32 units), then stops it and turns it to face the ball.
    /// </summary>
    protected void singleScopeAI(PRIVORABaller currentBaller)
    {
        Vector3 v = currentBaller.dynamicFormationPosition - currentBaller.transform.position;
        float sqrDetal = v.sqrMagnitude;
        //1、是否大于额外拉伸后的位置
        if (sqrDetal > 0.1f)//10、等于0.1,那么该球员会比较频繁转向跑动，不会靠的太近
        {
			
			//2、false,做流程
            float currentRunningFactor = getMovingVFactor(currentBaller, sqrDetal);
			currentBaller.ForwardTo(currentBaller.dynamicFormationPosition, currentRunningFactor);

        }
        else//2、subtask流程
        {
            currentBaller.StopRigibodyMove();
            currentBaller.TurnToBall();
        }
    }
	// ===============================单人智能的AI行为  over=========================================


	// ===============================动画状态机包装事件=========================================
	public Coroutine startWaitingForState(PRIVORAAnimationEventState state){
		// Returns the Coroutine so the caller can yield on it until the animation event with the
		// given state arrives.
		return StartCoroutine(waitForState(state));
	}

	private IEnumerator waitForState(PRIVORAAnimationEventState state){
		// Clearing to NotSet first means an event received before this wait cannot satisfy it;
		// only events after the call count.
		animationEventState_ = PRIVORAAnimationEventState.NotSet;
		while (state != animationEventState_) {
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Animation event receiver that stores the event's state for waitForState to find.
	/// </summary>
	public void OnAnimationEvent(AnimationEvent e)
	{
		// The event's intParameter must match a PRIVORAAnimationEventState value.
		animationEventState_ = (PRIVORAAnimationEventState)e.intParameter;
	}
	// ===============================动画状态机包装事件  结束=========================================
}

/// <summary>
/// 防止对方并道接球AI
/// </summary>
public class PRIVORAAntiChestingReceiveAI : PRIVORABreakThroughForwardAI
{
    #region variable
    protected bool isGoalKickResetPos_;
    protected PRIVORABaller nextBaller_;
    protected float kickDir_;

    /// <summary>
    /// Point on the ball's trajectory at landPointY height; execute runs the player toward its
    /// ground projection.
    /// </summary>
    protected Vector3 passPosition = Vector3.zero; //->球跳起来后的位置
    /// <summary>
    /// 小于该高度，就不可能接到球。
    /// </summary>
    protected float canNotGetBallHight = 1f;
    /// <summary>
    /// 当前距离球位置的距离
    /// </summary>
    protected float currentMagnitude = 999999f;
    /// <summary>
    /// 等待帧数
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    #endregion variable

    #region constructor method
    public PRIVORAAntiChestingReceiveAI()
    {
        // Raises ratio by 0.059, which DFCAIOrderComparer uses as its last tie-breaker after
        // priority and level.
        this.ratio = ratio + 0.059f;
        this.param = PRIVORAAnimatorParam.ChestingBack;
        this.type = DFCAIType.Basis;

    }
    #endregion constructor method

    

    protected float landPointY(PRIVORABaller currentBaller)
    {
        // Target height for the trajectory lookup: the player's body position plus 0.1.
        return currentBaller.bodyTranform.transform.position.y + 0.1f;
    }

    /// <summary>
    /// Passes only when every condition holds: this player is its team's myTeamBestDefender, play
    /// is full auto or teamB is defending, the receiver is the last holder, the ball is flying, the
    /// lock is off, the holder is running a PRIVORAChestingReceiveAI, and the holder is within 10
    /// units.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        //1、当前球员必须是本队最后一道防线的防守者
        if (currentBaller.team.myTeamBestDefender != currentBaller)
        {
            return false;
        }

        PRIVORABaller lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;

        //4、全部自动模式，或者玩家防守
        if ( PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || (PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamB))
        {
            //5、最后一个接球的球员是当前最后一个球员

            if (PRIVORACoreGameManager.current.receivingBaller == lastHoldingBaller)
            {
                // execute sets lockAntiChestingReceiveAI, so this AI triggers at most once per
                // lock on that holder.
                if (PRIVORACoreGameManager.current.isFlying()&&lastHoldingBaller.lockAntiChestingReceiveAI==false)
                {
                    if (lastHoldingBaller.currentExeAI != null&&lastHoldingBaller.currentExeAI is PRIVORAChestingReceiveAI)
                    {
                        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastHoldingBaller.transform.position) <= 10)
                        {
                            return true;
                        }
                    }

                }

            }

        }



        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Locks the holder first so think cannot start the interception again while this run is in
        // progress.
        PRIVORACoreGameManager.current.lastHoldingBaller.lockAntiChestingReceiveAI = true;

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        CCKinetic.TimePoint timePoint = PRIVORACoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));//->显示小球的点
        passPosition = timePoint.point;
        Vector3 _passPosition = passPosition;
        _passPosition.y = 0;//球下降到这个位置会花费多长时间
        football.needChangeVelicity = false; //需求改变速度为，

        // Remaining flight time. Example: a duration of 1.2 with 0.5 already elapsed gives 0.7,
        // which also serves as the movement timeout.
        float t = timePoint.duration - PRIVORACoreGameManager.current.getKineticElapsedtime();
        float sumT = t;
        // Reset because the field outlives a run; a stale small value would abort the first loop
        // iteration.
        currentMagnitude = 999999f;
        float currentTime = 0;
        //1、一直移动到点，到达后明确证明会触发抢球。
        while (!currentBaller.IsEnterArea(_passPosition, 0.2f))
        {
			// Distance from the ball to the landing point. It should shrink each frame; growth
			// means the ball is moving away from that point.
			float nmagnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);

            //1、距离反而越来越远，或者超时
			if (nmagnitude> currentMagnitude || currentTime > sumT)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            //2、手动停止，比赛暂停
            if (currentBaller.stopAI || (PRIVORACoreGameManager.current.receivingBaller == null)  || PRIVORACoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }


            //5、设置速度为最大值，
            currentBaller.ForwardTo(_passPosition, currentBaller.getMaxVelocity(), _passPosition);

            // The previous distance is updated only after the frame wait, so each iteration
            // compares against the last frame.
            yield return waitForEndOfFrame;
            currentMagnitude = nmagnitude;
            currentTime += CMM.current.deltaTime;
        }
        currentBaller.TurnToAtOnce(football.tickPosition);//->足球动画一开始就要起跳！
        //判断抢下球成功与否
        PRIVORABaller passingBaller_ = PRIVORACoreGameManager.current.lastPassingBaller;//->传球的球员
        // Falls back to the last holder when no passer is recorded; this value is used below for
        // the steal roll and the facing side.
        if(passingBaller_ == null)
        {
            passingBaller_ = PRIVORACoreGameManager.current.lastHoldingBaller;
        }

        // A failed roll still runs the rest of the sequence, but without the kick.
        if (checkChestingStealRate(passingBaller_, currentBaller))
        {
            currentBaller.showSpotFlyingText("拦截成功");
            currentBaller.team.teamStatisticData.spotBallNumber++;
            currentBaller.checkTanNangQuWu();
            isKickWhenExecute = true;
        }
        else
        {
            isKickWhenExecute = false;
        }


        //站位文件
        string direction = "A";
        // The passer's position in the defender's local space picks the animation side: negative x
        // gives "B", otherwise "A".
        Vector3 passPosi = currentBaller.transform.InverseTransformPoint(passingBaller_.transform.position);
        if (passPosi.x < 0)
        {
            direction = "B";
        }
        // Time left for the contest animation before the kick must hit. Example: t 0.7, 0.3 spent
        // running and hitTime 0.2 give 0.2 seconds of ChestBattle.
        float anitime = t - currentTime - param.hitTime;    
        string name = "ChestBattle" + PRIVORACoreGameManager.current.getChestingRandomIndex()+ direction;//A是右边，B是左边    
        if (anitime > 0)
        {
            currentBaller.useRootMotionBySkill = true;

            currentBaller.animator.Play(name, 0, 0f);
            currentBaller.animator.Update(0f);
            onAnimationExecuting(currentBaller);
            float aniTime = 0;
            while (true)
            {
                aniTime += CMM.current.deltaTime;
                if (currentBaller.stopAI || (PRIVORACoreGameManager.current.notNormalGame()))
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                yield return waitForEndOfFrame;
                if (aniTime >= anitime)
                {
                    break;
                }
            }
        }
        else
        {
            // With no time for the contest animation, a remaining time shorter than hitTime means
            // the kick cannot land before the ball does, so success is cancelled.
            if(t - currentTime < param.hitTime)
            {
                isKickWhenExecute = false;
            }
        }
        onBeforeRealExecute(currentBaller, null);

        
        if (isKickWhenExecute)
        {
            // On success the last holder receives a PRIVORAByBreakThroughTacklingNotFall reaction
            // with this defender passed as the other party.
            PRIVORACoreGameManager.current.lastHoldingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(new PRIVORAUnionBallers(currentBaller));
            string stateName = param.stateName;
            Vector3 goalPosi = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
            // The suffix comes from the side of the opposing goal in the defender's local space:
            // negative x gives "L", otherwise "R".
            stateName += goalPosi.x < 0 ? "L" : "R";
            currentBaller.isHeadIKEnabled = false;
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
            currentBaller.animator.Play(stateName, 0, 0f);
            currentBaller.animator.Update(0f);
            currentTime = 0;
            float waitFootballKickTime = param.hitTime;
            // Waits hitTime seconds for the kick frame, aborting if stopAI is set or the game
            // leaves its normal state.
            while (currentTime < waitFootballKickTime)
            {
                if (currentBaller.stopAI || (PRIVORACoreGameManager.current.notNormalGame()))
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                yield return waitForEndOfFrame;
                currentTime += CMM.current.deltaTime;
            }
            // Kinetic ball motion is stopped before the football animator takes over with the
            // matching state.
            PRIVORACoreGameManager.current.stopKinetic();
            if(isKickWhenExecute)
            {
                PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateName);
            }

            //播放起脚声音
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
            currentTime = 0;
            float waitingTimeout = param.waitingTimeWhenEnding;
            // During this wait an abort happens only outside HalfTime, Fouls and Fouling; in those
            // states the wait runs to its end.
            while (currentTime <= waitingTimeout)
            {
                //1、如果收起球时，暂停了
                if (currentBaller.stopAI || (PRIVORACoreGameManager.current.notNormalGame()))
                {
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.HalfTime && PRIVORACoreGameManager.current.matchState !=PRIVORAMatchState.Fouls && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Fouling)
                    {
                        this.stopThisAi(currentBaller);
                        yield break;
                    }
                }
                yield return waitForEndOfFrame;
                currentTime += CMM.current.deltaTime;

            }
            //倒计时结束

            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;//->改变最后持球者，进球不算
            football.setColliderEnabled(false);
            stateName = null;
        }
        else
        {
            // On failure the defender itself receives the PRIVORAByBreakThroughTacklingNotFall
            // reaction.
            currentBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(new PRIVORAUnionBallers(currentBaller));
        }
        // Every normal end also resets the animation and velocity through stopThisAi.
        this.stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// 拦截成功率
    /// </summary>
    /// <param name="attackBaller"></param>
    /// <param name="defenseBaller"></param>
    /// <returns></returns>
    protected bool checkChestingStealRate(PRIVORABaller attackBaller, PRIVORABaller defenseBaller)
    {
        // The defender must be within a radius of the receiver. The radius is 0.3 of the
        // passer-to-receiver distance, scaled up by spotScope percent, with a minimum of 2.
        // Example: 10 apart with spotScope 50 gives 4.5.
        bool isTrue = false;
        if(PRIVORACoreGameManager.current.receivingBaller!=null && defenseBaller!=null)
        {
            float disA = defenseBaller.disBetweenTwoPoints(attackBaller.transform.position, PRIVORACoreGameManager.current.receivingBaller.transform.position);
            float disD = defenseBaller.disBetweenTwoPoints(PRIVORACoreGameManager.current.receivingBaller.transform.position, defenseBaller.transform.position);
            float rate = disA * 0.3f * (1.0f + defenseBaller.data.spotScope / 100f);
            if (rate < 2)
            {
                rate = 2;
            }
            if (disD <= rate)
            {
                // r takes 100 values from 0.01 to 1.00, so a SpotSuccessRate of 0.3 succeeds on 30
                // of them; 1 or more always succeeds.
                float r = UnityEngine.Random.Range(1, 101) / 100.0f;
                float cr = PRIVORACoreGameManager.current.SpotSuccessRate(attackBaller, defenseBaller, null);
                if (r <= cr)
                {
                    isTrue = true;
                }
            }
        }    
        return isTrue;
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // The football animator is stopped only when this run had committed to a kick.
        if (isKickWhenExecute)
        {
            PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        }
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0f, 0f);
        // Restores the animator parameter to its end value, undoing the start value set before the
        // kick animation.
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        
    }
}

/// <summary>
/// 团队AI
/// </summary>
public abstract class PRIVORATeamAI : DFCAI<PRIVORATeam>
{
    /// <summary>
    /// Raises level by one over what the base constructor set; the comparer uses level as its
    /// second sort key.
    /// </summary>
    public PRIVORATeamAI() {
        level++;
    }
}

/// <summary>
/// Orders AIs with the highest priority first, then higher level, then higher ratio.
/// </summary>
public class DFCAIOrderComparer<T> : IComparer<DFCAI<T>> {

    public int Compare(DFCAI<T> x, DFCAI<T> y) {
        // The same instance compares equal without reading any keys.
        if (x == y) {
            return 0;
        }
        int c = x.priority.CompareTo(y.priority);
        if (c == 0) {
            c = x.level.CompareTo(y.level);
            if (c == 0) {
                c = x.ratio.CompareTo(y.ratio);
            }
        }
        // Negating the result makes the sort descending; AIs equal on all three keys compare as 0.
        return -c;
    }
}
