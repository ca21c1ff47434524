/*
 * Turns a joystick or button press into an action for the currently selected baller. It caches the
 * baller, the pressed JoyState and the scene's GamePoint from the last accepted press. When the
 * club's pvpState is "runasclient", the press is only forwarded to the synccmd component.
 * Otherwise, a press that repeats the cached baller and state is dropped until resetJoyState
 * clears the state. An accepted press reselects a defender, spends team points to start the
 * baller's skill AI, or picks a pass, shoot, tackle, steal or joystick AI and marks it
 * ReadyForExecuting.
 */
using UnityEngine;
using System;

public class AIJoystickManager : MonoBehaviour {

 
    /// <summary>
    /// gamePoint_, exeBaller_ and currentState_ are refreshed together, and only when changeState
    /// accepts a press. Comparing the next press against them is what suppresses repeats.
    /// </summary>
    GamePoint gamePoint_;

    Baller exeBaller_;

    JoyState currentState_;
    /// <summary>
    /// 发送指令.
    /// </summary>
    public synccmd m_synccmd;

	void Start ()
	{
		// Registers itself so other code reaches this manager through CoreGameManager.current.
		// m_synccmd is looked up on the same GameObject, and changeState sends through it in
		// client mode.
		CoreGameManager.current.aiJoystickManager = this;
        m_synccmd = this.gameObject.GetComponent<synccmd>();

    }
    /// <summary>
    /// 设置-(重置）.
    /// </summary>
    public void resetJoyState()
    {
        // Once the state is Unknow, the next changeState call with any other state passes the
        // repeat check, even for the same baller as before.
        currentState_ = JoyState.Unknow;
    }

    static int cc = 0;
    
    
    /// <summary>
    /// 改变状态(这里是我们引导团队的核心逻辑，这里创建一个指令并发送出去).
    /// </summary>
    /// <param name="state">State.</param>
    public void changeState(JoyState state)
    {
        //state: 传进来一个动作，这个ChangeBaller是第一步点选护准星的，Pass是传球，Shoot是射门等等
        cc++;

        
        // In client mode the press is only relayed: SendMessage calls a method named btnclick on
        // the synccmd component's GameObject with the state. The local cache, cooldown stamps and
        // AIs are left untouched.
        if (GM.current.playerClub.pvpState == "runasclient")
        {
            m_synccmd.SendMessage("btnclick", state);
            return;
        }
        

        //我们注意到exeBaller_和CoreGameManager.current.selectedBaller是球员Baller类，这个if()条件的意思是：
        // 现选定的 球员baller  和  js前一次选择的ballr 不一样 或者   现在click的click类型和前一次的类型不一样等等。
        if (exeBaller_ != CoreGameManager.current.selectedBaller || currentState_ != state)
        {
            // Example: pressing Pass twice with the same selected baller runs the pass logic once.
            // Pressing Shoot next, or Pass after the selection changes, is accepted again.
            // Cooldown stamps below are written only on accepted presses.
            exeBaller_ = CoreGameManager.current.selectedBaller;
            gamePoint_ = CoreGameManager.current.gamePoint;
            currentState_ = state;

            CoreGameManager.current.playerBegainChange = true;

            if (currentState_ == JoyState.ChangeBaller)//change baller
            {
                if (CoreGameManager.current.playerBegainChange == true)
                {
                    CoreGameManager.current.teamA.reselectDefinder(true);
                }
            }
            else if (currentState_ == JoyState.Skill)
            {
                //cd time
                if (CoreGameManager.current.joystickButtons.isSkillButtonOK() && UnityEngine.Time.time - exeBaller_.lastTapSkillTime > exeBaller_.SkillCountDownTime
                    //点击队员前，检查可用技能点.
                    && exeBaller_.data.activeSkillPoints <= exeBaller_.team.data.points)
                {
                    //设置这个球员的上次的技能时间是Time.time.
                    exeBaller_.lastTapSkillTime = Time.time;
                    // Reached only when the skill button reports OK, more than SkillCountDownTime
                    // seconds have passed since the baller's lastTapSkillTime (restamped just
                    // above), and activeSkillPoints does not exceed the team's points. For skill 0
                    // of type 2, 5, 6, 7 or 9, both shoot buttons are disabled and
                    // isClickCountImage is set.
                    if (CoreGameManager.current.selectedBaller.data.skills[0].skillType == 2 || CoreGameManager.current.selectedBaller.data.skills[0].skillType == 5 ||
                        CoreGameManager.current.selectedBaller.data.skills[0].skillType == 6 || CoreGameManager.current.selectedBaller.data.skills[0].skillType == 7 ||
                        CoreGameManager.current.selectedBaller.data.skills[0].skillType == 9)
                    {
                        CoreGameManager.current.canPressShoot = false;
                        CoreGameManager.current.canPressSkillShoot = false;
                        CoreGameManager.current.isClickCountImage = true;
                    }
                    //点击队员前，扣除技能点
                    if (exeBaller_.data.skills[0].consumePoint > 0)
                    {
                        //负技能数字飘点 
                        int points = -exeBaller_.data.activeSkillPoints;
                        // The amount taken is activeSkillPoints, while consumePoint only decides
                        // whether anything is taken. Example: activeSkillPoints 3 and team points
                        // 5 pass the gate and leave the team at 2. The deduction happens even when
                        // the GamePoint is missing or inactive; only the floating "-3" text
                        // depends on it.
                        if (gamePoint_ != null && gamePoint_.gameObject.activeSelf)
                        {
                            StartCoroutine(gamePoint_.floatingTextAnimation(Mathf.Abs(points), "-", 0.5f));
                        }
                        exeBaller_.team.data.points += points;
                    }
                    //点击队员前，检查是否可以执行0技能
                    exeBaller_.tryInvokingSkill0ExAI();
                    //到此真正开始发起一个动作
                    AI<Baller> ai = findSkillAI();
                    // Bodiless skill AIs run at once through executeWithoutBody; others are only
                    // marked ReadyForExecuting and run later.
                    if (ai != null)
                    {
                        if (ai.noBody)
                        {
                            ai.executeWithoutBody(exeBaller_);
                        }
                        else
                            ai.executeState = AIExecuteState.ReadyForExecuting;
                    }

                }
            }
            else if (exeBaller_ != null)//other action
            {
				// Each case below leaves ai null when its cooldown has not elapsed, so the final
				// block then does nothing.
				AI<Baller> ai = null;
				
				switch (currentState_)
				{
				case JoyState.Pass://pass, 教学关
					
					// Pass has no cooldown. In the two training match states, the matching guide
					// is also closed.
					ai = exeBaller_.getPriorityAI("PassAI");
                    if(CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter)
                    {
                        GM.current.playerClub.closeGuide(20004);
                    }
                    if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
                    {
                        GM.current.playerClub.closeGuide(20104);
                    }
                    break;
                    
				case JoyState.Shoot://shoot
                    // Once more than ShootCountDownTime seconds have passed since this baller's
                    // lastTapShootTime, the stamp is renewed and both shoot buttons are disabled
                    // before any AI is chosen.
                    if (Time.time - exeBaller_.lastTapShootTime> CoreGameManager.current.ShootCountDownTime)
				    {
                        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter)
                        {
                            GM.current.playerClub.closeGuide(20005);
                        }
                        if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
                        {
                            GM.current.playerClub.closeGuide(20105);
                        }
                        exeBaller_.lastTapShootTime = Time.time;
                        CoreGameManager.current.canPressShoot = false;
                        CoreGameManager.current.canPressSkillShoot = false;
                        Football be = CoreGameManager.current.football;
                        //如果是飞球状态并且球和射门球员的距离比较远(大于3米)就做头球
                        if (CoreGameManager.current.isFlying() && Vector3.Distance(be.transform.position, exeBaller_.transform.position) > 3 && Mathf.Abs(be.passPosition.z) > 36f)
                        {
                            // The header path unlocks lockAntiHeadShootAI and invokes HeadShootAI
                            // directly through tryInvokingReceiveAI, so ai stays null here. Every
                            // other path selects ShootWhileHoldingAI.
                            exeBaller_.lockAntiHeadShootAI = false;
                            exeBaller_.tryInvokingReceiveAI<HeadShootAI>(null);
                        }
                        else if (UnityEngine.Random.Range(1,101)<=25)
                        {
                            if (Vector3.Distance(be.transform.position, exeBaller_.theOtherTeam.goalmouthCenterPoint) >= (GM.current.field.GoalAreaWidth*2))
                            {
                                ai = exeBaller_.getPriorityAI("ShootWhileHoldingAI");
                            }
                            else
                            {
                                ai = exeBaller_.getPriorityAI("ShootWhileHoldingAI");
                            }
                        }
                        else
                        {
                            ai = exeBaller_.getPriorityAI("ShootWhileHoldingAI");
                        }
                    }
					break;
				case JoyState.Intercept://sidetackle
                    // Intercept and steal both stamp lastTapSideTackleTime and lastTapStealTime,
                    // so either press restarts both cooldowns. Each press is still checked against
                    // its own SideTackleCountDownTime or StealCountDownTime.
                    if (Time.time - exeBaller_.lastTapSideTackleTime > CoreGameManager.current.SideTackleCountDownTime)
				    {
                        exeBaller_.lastTapSideTackleTime = Time.time;
                        exeBaller_.lastTapStealTime = Time.time;
						ai = exeBaller_.findControllerAI<BreakThroughSideTackleAI>();
                    }
					break;
				case JoyState.Steal://steal
					if (Time.time - exeBaller_.lastTapStealTime > CoreGameManager.current.StealCountDownTime)
                    {
						exeBaller_.lastTapStealTime = Time.time;
						exeBaller_.lastTapSideTackleTime = Time.time;
                        Baller b = CoreGameManager.current.lastHoldingBaller;
                        Football be = CoreGameManager.current.football;
                        // The variant depends on the last holder. If that baller is also receiving
                        // a flying ball, a pass with |passPosition.z| under 36 that is being
                        // chest-received, with lockAntiChestingReceiveAI off, picks
                        // BreakThroughStealChestingAI. Over 36, with lockAntiHeadShootAI off and
                        // isSkillAirWithBaller true, it picks BreakThroughStealHeadingAI. Anything
                        // else, including exactly 36, falls to BreakThroughStealAI.
                        if (CoreGameManager.current.receivingBaller == b && CoreGameManager.current.isFlying() && !b.lockAntiChestingReceiveAI &&
                            Mathf.Abs(be.passPosition.z) < 36f &&
                            b.currentExeAI != null && b.currentExeAI is ChestingReceiveAI)

                        {
							ai = exeBaller_.findControllerAI<BreakThroughStealChestingAI>();
                        }
                        else if (CoreGameManager.current.receivingBaller == b && CoreGameManager.current.isFlying() && !b.lockAntiHeadShootAI &&
                            Mathf.Abs(be.passPosition.z) > 36f && b.currentExeAI != null && exeBaller_.isSkillAirWithBaller(b))
                        {
                            ai = exeBaller_.findControllerAI<BreakThroughStealHeadingAI>();
                        }
                        else
                        {
                            //steal,抢断按钮断球的ai.
							ai = exeBaller_.findControllerAI<BreakThroughStealAI>();
                        }
                    }
					break;
				case JoyState.JoystickPass:
                    ai = exeBaller_.getPriorityAI<PassUseJoystickAI>();
                    // Joystick passes and eight-direction moves also clear isJoystickOnDrag.
                    CoreGameManager.current.isJoystickOnDrag = false;
					break;
				case JoyState.EightDirection:
					ai = exeBaller_.getPriorityAI<EightDirectionAI>();
                    CoreGameManager.current.isJoystickOnDrag = false;
					break;
				}
				
				if (ai != null)
				{
					// An AI that is already Executing keeps running untouched; any other state is
					// moved to ReadyForExecuting.
					if (ai.executeState != AIExecuteState.Executing)
					{
						ai.executeState = AIExecuteState.ReadyForExecuting;
					}
				}
			}
		}
	}
    
    /// <summary>
    /// 找到符合的AI.
    /// </summary>
    /// <returns>The skill AI.</returns>
    AI<Baller> findSkillAI()
    {
        // Delegates to the cached baller, so the result follows exeBaller_ as set by the current
        // changeState call.
        return exeBaller_.findSkillAI();
    }
}
