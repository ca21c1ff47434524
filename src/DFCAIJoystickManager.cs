/*
 * Turns a PRIVORAJoyState request into action for the currently selected baller. The action is one
 * of three: reselecting team A's defender, firing the baller's first skill, or marking one of the
 * baller's AIs ReadyForExecuting. Start publishes the component on PRIVORACoreGameManager.current,
 * and changeState reads that same manager for the selected baller, game point display, match state
 * and cooldown lengths. The baller and state of the last accepted request are cached, so repeating
 * both does nothing until resetJoyState clears the state. Cooldowns compare Time.time with
 * timestamps stored on the baller, and each accepted action writes its timestamp before its AI is
 * queued.
 */
using UnityEngine;

// 操作摇杆的AI管理类
public class DFCAIJoystickManager : MonoBehaviour
{
    /// <summary>
    /// Refreshed from the core manager on every accepted request and used only to show the floating
    /// cost text when a skill deducts points.
    /// </summary>
    private PRIVORAGamePoint gamePoint_;

    /// <summary>
    /// Together with currentState_, records the last accepted request; a call that matches both is
    /// ignored.
    /// </summary>
    private PRIVORABaller exeBaller_;
    private PRIVORAJoyState currentState_;

    void Start()
    {
        // Publishes this instance on the core manager so other code can reach it through
        // PRIVORACoreGameManager.current.aiJoystickManager.
        PRIVORACoreGameManager.current.aiJoystickManager = this;
    }

    // 切换操作球员/手动球员时，重置摇杆AI的状态
    public void resetJoyState()
    {
        // Unknow no longer matches the cached state, so the next request for the same baller
        // passes the duplicate check whatever its state.
        currentState_ = PRIVORAJoyState.Unknow;
    }

    public void changeState(PRIVORAJoyState state) {

        // With pvpState "runasclient" the call returns before anything is cached, so a later
        // identical call is still evaluated.
        if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")
        {
            return;
        }

        // Only a change of baller or state lets a request through. For example, two Shoot requests
        // in a row for the same baller run this block once, and the second is dropped even after
        // the shoot cooldown ends, until another state, another baller or resetJoyState comes in.
        if (exeBaller_ != PRIVORACoreGameManager.current.selectedBaller || currentState_ != state)
        {
            exeBaller_ = PRIVORACoreGameManager.current.selectedBaller;
            gamePoint_ = PRIVORACoreGameManager.current.gamePoint;
            currentState_ = state;
            // change player if needed
            PRIVORACoreGameManager.current.playerBegainChange = true;
            if (currentState_ == PRIVORAJoyState.ChangeBaller)
            {
                if (PRIVORACoreGameManager.current.playerBegainChange)
                {
                    PRIVORACoreGameManager.current.teamA.reselectDefinder(true);
                }
            }
            else if (currentState_ == PRIVORAJoyState.Skill)
            {
                // A skill fires only if all three checks pass: the skill button reports OK, the
                // baller's own SkillCountDownTime has passed since lastTapSkillTime, and the team
                // holds at least activeSkillPoints. For example, with 3 team points and a cost of
                // 5, nothing happens and no cooldown starts.
                if (PRIVORACoreGameManager.current.joystickButtons.isSkillButtonOK()
                    && (Time.time - exeBaller_.lastTapSkillTime > exeBaller_.SkillCountDownTime)
                    && exeBaller_.data.activeSkillPoints <= exeBaller_.team.data.points)
                {
                    // The cooldown starts as soon as the checks pass, before any points are taken
                    // or AI is run.
                    exeBaller_.lastTapSkillTime = Time.time; //cd
                    // For these skill types of the first skill, both shoot inputs are blocked and
                    // isClickCountImage is set before the skill runs.
                    if (PRIVORACoreGameManager.current.selectedBaller.data.skills[0].skillType == 2
                        || PRIVORACoreGameManager.current.selectedBaller.data.skills[0].skillType == 5
                        || PRIVORACoreGameManager.current.selectedBaller.data.skills[0].skillType == 6
                        || PRIVORACoreGameManager.current.selectedBaller.data.skills[0].skillType == 7
                        || PRIVORACoreGameManager.current.selectedBaller.data.skills[0].skillType == 9)
                    {
                        PRIVORACoreGameManager.current.canPressShoot = false;
                        PRIVORACoreGameManager.current.canPressSkillShoot = false;
                        PRIVORACoreGameManager.current.isClickCountImage = true;
                    }

                    // The gate is consumePoint, but the amount taken is activeSkillPoints,
                    // negated. With activeSkillPoints 4, the text shows "-" with 4 and the team's
                    // points drop by 4.
                    if (exeBaller_.data.skills[0].consumePoint > 0)
                    {
                        //扣积分
                        int score = -exeBaller_.data.activeSkillPoints;
                        // The floating text is skipped when the display is missing or hidden, but
                        // the deduction below still happens.
                        if (gamePoint_ != null && gamePoint_.gameObject.activeSelf)
                        {
                            StartCoroutine(gamePoint_.floatingTextAnimation(Mathf.Abs(score), "-"));
                        }

                        // Change game points
                        exeBaller_.team.data.points += score;
                    }

                    exeBaller_.tryInvokingSkill0ExAI();

                    // A skill AI with noBody runs at once for this baller; any other is only
                    // queued as ReadyForExecuting. A null result queues nothing.
                    var skill1_AI = findSkillAI();

                    if (skill1_AI != null)
                    {
                        if (skill1_AI.noBody)
                        {
                            skill1_AI.executeWithoutBody(exeBaller_);
                        }
                        else
                            skill1_AI.executeState = DFCAIExecuteState.ReadyForExecuting;
                    }
                    
                }
            }
            else if (exeBaller_ != null)
            {
                // ai stays null when a cooldown blocks the action or the state has no case, and
                // then nothing is queued below.
                DFCAI<PRIVORABaller> ai = null;
                switch (currentState_)
                {
                    case PRIVORAJoyState.Pass:
                        ai = exeBaller_.getPriorityAI("PRIVORAPassAI");
                        // Tutorial match states close their pass guide when a pass is requested.
                        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
                        {
                            DFCGM.current.PRIVORAPlayerClub.closeGuide(20004);
                        }
                        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
                        {
                            DFCGM.current.PRIVORAPlayerClub.closeGuide(20104);
                        }
                        break;
                    case PRIVORAJoyState.Shoot:
                        // The interval is the manager-wide ShootCountDownTime, measured from this
                        // baller's lastTapShootTime.
                        if (Time.time - exeBaller_.lastTapShootTime > PRIVORACoreGameManager.current.ShootCountDownTime)
                        {
                            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
                            {
                                DFCGM.current.PRIVORAPlayerClub.closeGuide(20005);
                            }
                            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
                            {
                                DFCGM.current.PRIVORAPlayerClub.closeGuide(20105);
                            }
                            exeBaller_.lastTapShootTime = Time.time; //cd
                            PRIVORACoreGameManager.current.canPressShoot = false;
                            PRIVORACoreGameManager.current.canPressSkillShoot = false;
                            PRIVORAFootball football = PRIVORACoreGameManager.current.football;

                            // If the ball is flying, more than 3 units from the baller, and its
                            // passPosition z is beyond 36 on either side, the receive path for a
                            // header is tried instead and ai stays null.
                            if (PRIVORACoreGameManager.current.isFlying()
                                && Vector3.Distance(football.transform.position, exeBaller_.transform.position) > 3
                                && Mathf.Abs(football.passPosition.z) > 36)
                            {
                                //当有顶球机会时，如果足球离自己球员距离大于3米，则不执行射门AI，直接进行拦截判断
                                exeBaller_.lockAntiHeadShootAI = false;
                                exeBaller_.tryInvokingReceiveAI<PRIVORAHeadShootAI>();   //尝试触发被顶球防御

                                
                            }
                            else
                            {
                                if (Random.Range(1, 101) <= 25)
                                {
                                    if (Vector3.Distance(football.transform.position, exeBaller_.theOtherTeam.goalmouthCenterPoint) >= DFCGM.current.field.GoalAreaWidth * 2)
                                    {
                                        ai = exeBaller_.getPriorityAI("PRIVORAShootWhileHoldingAI");
                                    }
                                    else
                                    {
                                        ai = exeBaller_.getPriorityAI("PRIVORAShootWhileHoldingAI");
                                    }
                                }
                                else
                                {
                                    ai = exeBaller_.getPriorityAI("PRIVORAShootWhileHoldingAI");
                                }


                            }

                        }

                        break;
                    case PRIVORAJoyState.Intercept:
                        // A side tackle also restarts the steal timestamp, so a steal cannot
                        // follow it until StealCountDownTime has passed, and the steal case does
                        // the same in return.
                        if (Time.time - exeBaller_.lastTapSideTackleTime > PRIVORACoreGameManager.current.SideTackleCountDownTime)
                        {
                            exeBaller_.lastTapSideTackleTime = Time.time; //cd
                            exeBaller_.lastTapStealTime = Time.time;
                            ai = exeBaller_.findControllerAI<PRIVORABreakThroughSideTackleAI>();

                        }

                        break;
                    case PRIVORAJoyState.Steal:
                        if (Time.time - exeBaller_.lastTapStealTime > PRIVORACoreGameManager.current.StealCountDownTime)
                        {
                            exeBaller_.lastTapStealTime = Time.time; //cd
                            exeBaller_.lastTapSideTackleTime = Time.time;
                            PRIVORABaller lastBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
                            PRIVORAFootball football = PRIVORACoreGameManager.current.football;
                            // Against a last holder who is also receiving a flying ball, two
                            // special steals apply. A chest receive in progress with |z| below 36
                            // picks the chesting steal. An air duel with |z| above 36 picks the
                            // heading steal. Every other case uses the plain steal.
                            if (PRIVORACoreGameManager.current.receivingBaller == lastBaller
                                && PRIVORACoreGameManager.current.isFlying() 
                                && !lastBaller.lockAntiChestingReceiveAI
                                && Mathf.Abs(football.passPosition.z) < 36 
                                && lastBaller.currentExeAI != null 
                                && lastBaller.currentExeAI is PRIVORAChestingReceiveAI
                                ) {
                                ai = exeBaller_.findControllerAI<PRIVORABreakThroughStealChestingAI>();
                            }
                            else if (PRIVORACoreGameManager.current.receivingBaller == lastBaller 
                                && PRIVORACoreGameManager.current.isFlying() 
                                && !lastBaller.lockAntiHeadShootAI 
                                && Mathf.Abs(football.passPosition.z) > 36
                                && lastBaller.currentExeAI != null
                                && exeBaller_.isSkillAirWithBaller(lastBaller)
                                ) {
                                ai = exeBaller_.findControllerAI<PRIVORABreakThroughStealHeadingAI>();
                            }
                            else
                            {
                                ai = exeBaller_.findControllerAI<PRIVORABreakThroughStealAI>();
                            }
                        }
                        break;
                    case PRIVORAJoyState.JoystickPass:
                        // Both joystick-driven cases clear isJoystickOnDrag once their AI is
                        // picked.
                        ai = exeBaller_.getPriorityAI<PRIVORAPassUseJoystickAI>();
                        PRIVORACoreGameManager.current.isJoystickOnDrag = false;
                        break;
                    case PRIVORAJoyState.PRIVORAEightDirection:
                        ai = exeBaller_.getPriorityAI<PRIVORAEightDirectionAI>();
                        PRIVORACoreGameManager.current.isJoystickOnDrag = false;
                        break;
                }
                // An AI that is already Executing is not reset, so a request cannot restart a
                // running action.
                if (ai != null && ai.executeState != DFCAIExecuteState.Executing)
                {
                    ai.executeState = DFCAIExecuteState.ReadyForExecuting;
                }
            }
        }
    }

    /// <summary>
    /// Relies on exeBaller_, which changeState sets before calling it.
    /// </summary>
    private DFCAI<PRIVORABaller> findSkillAI()
    {
        return exeBaller_.findSkillAI();
    }

}
