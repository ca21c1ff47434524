/*
 * Decides how a baller's pass is delivered and how the receiver will react to it. passBall sorts
 * the pass into high or ground by target height and distance, and records the receiver as the game
 * manager's lastHoldingBaller and receivingBaller. It then picks a receive AI for the receiver
 * (heading skill, header, chest, foot, line or long-pass), may swap the target for a skill or
 * heading point, and for ground passes may roll an interception. Last it calls one kick method by
 * pass type and, for some passes, a goalkeeper reaction. checkSpot and checkRestrictedAreaSpot
 * size an interception scope from pass length and the defender's spotScope, roll against
 * SpotSuccessRate and store the winner in theOtherTeam.stealGroundBallBaller. The shooting and
 * dribbling checks gate on ball state, distance-based chances and rectangular zones mirrored to
 * the end where the opponent's goal lies.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using System;

#pragma warning disable 660, 661

public partial class PRIVORABaller : PRIVORACharacter
{
    #region 传球

    /// <summary>
    /// nextBaller may be null, and then only receivingBaller is cleared before the kick. targetPos
    /// is a local copy that the receiver logic can overwrite several times, and the kick at the end
    /// uses whatever value it holds last.
    /// </summary>
    public void passBall(Vector3 targetPos, PRIVORABaller nextBaller, PRIVORAPassType passType)
    {
        initPassBall(targetPos);

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // Distance is taken from the ball to the target as passed in, before any rewrite, so the
        // high or ground decision never depends on skill retargeting.
        float distance = Vector3.Distance(targetPos, football.transform.position);
        bool isSpot = false;
        bool isHeightPass = false;
        // A pass is high when the target is 20 or more away, or when it is raised (y of 1 or more)
        // and nearer than 20. For example, y 0.5 at distance 25 is high, y 1.2 at distance 10 is
        // high, and y 0 at distance 10 is ground.
        if (targetPos.y >= 1f && distance < 20f)
        {
            isHeightPass = true;
        }
        else if (distance >= 20f)
        {
            isHeightPass = true;
        }
        // These flags mark that the receiver will start its active skill or its book skill off
        // this pass. They are also read by the HighBall kick branch further down, and they can
        // only become true when nextBaller is not null.
        bool willPlaySkill = false;
        bool willPlayBookSkill = false;
        if (nextBaller != null)
        {
            // The receiver is recorded before any interception roll. The interception branches
            // below set both fields back to null when the roll succeeds.
            PRIVORACoreGameManager.current.lastHoldingBaller = nextBaller;
            PRIVORACoreGameManager.current.receivingBaller = nextBaller;
            nextBaller.lockAntiChestingReceiveAI = false;

            checkJinGongHaoJiao(nextBaller);

            // Skill-driven heading is only considered in auto play or when the passing team is
            // teamB. Otherwise the else branch gives Corner, HighBall and PassToGoalArea passes a
            // plain PRIVORAHeadingReceiveAI.
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || team == PRIVORACoreGameManager.current.teamB)
            {
                //高空球，角球
                if (passType == PRIVORAPassType.Corner || passType == PRIVORAPassType.PassToGoalArea
                    || (((passType == PRIVORAPassType.HighBall || isHeightPass)) && (passType != PRIVORAPassType.FreeKickGround))
                    && nextBaller.team.isInGoalHeadReceiveArea(targetPos))
                {
                    //传球位置在前场禁区
                    if (passType != PRIVORAPassType.RestrictedArea && passType != PRIVORAPassType.PRIVORAScalpelSkillAI
                        && passType != PRIVORAPassType.GodSeeGroundPass && passType != PRIVORAPassType.GodSeeGroundPassInGoalArea)
                    {
                        // Because && binds tighter than ||, Corner and PassToGoalArea passes reach
                        // here without the isInGoalHeadReceiveArea test. Other high passes need
                        // that test to pass and must not be FreeKickGround. Ground through-ball
                        // types are filtered out by the inner check.
                        string bookSkillAi = string.Empty;
                        // The book skill is tried first, and the active skill only when the book
                        // skill is absent or not ready. Only index 0 of bookSkills and skills is
                        // ever examined.
                        DFCAI<PRIVORABaller> bookSkill = nextBaller.findBookSkillAI();
                        if (bookSkill != null)
                        {
                            // Type.FullName includes the namespace, so it equals the bare class
                            // names compared below only for types declared outside any namespace.
                            bookSkillAi = bookSkill.GetType().FullName;
                            // Ready means the skill is a heading skill by name or its first entry
                            // has skillType 5, it costs no more than the team's points, and its
                            // cooldown is below zero. For example, consumePoint 3, team points 5
                            // and bookSkillCDTime -0.1 pass the test.
                            willPlayBookSkill = (bookSkillAi != string.Empty && (nextBaller.isHasHeadSkillAi(bookSkillAi) || nextBaller.data.bookSkills[0].skillType == 5) && nextBaller.data.bookSkills[0].consumePoint <= nextBaller.team.data.points && nextBaller.bookSkillCDTime < 0);
                            if (!willPlayBookSkill)
                            {
                                DFCAI<PRIVORABaller> skill = nextBaller.findSkillAI();
                                if (skill != null)
                                {
                                    bookSkillAi = skill.GetType().FullName;
                                    willPlaySkill = (bookSkillAi != string.Empty && (nextBaller.isHasHeadSkillAi(bookSkillAi) || nextBaller.data.skills[0].skillType == 5) && nextBaller.data.activeSkillPoints <= nextBaller.team.data.points && nextBaller.skillCDTime < 0);
                                }
                            }
                        }
                        else
                        {
                            DFCAI<PRIVORABaller> skill = nextBaller.findSkillAI();
                            if (skill != null)
                            {
                                bookSkillAi = skill.GetType().FullName;
                                willPlaySkill = (bookSkillAi != string.Empty && (nextBaller.isHasHeadSkillAi(bookSkillAi) || nextBaller.data.skills[0].skillType == 5) && nextBaller.data.activeSkillPoints <= nextBaller.team.data.points && nextBaller.skillCDTime < 0);
                            }
                        }

                        if (willPlaySkill || willPlayBookSkill)
                        {
                            // Target flattened to the ground (y = 0). It becomes passPosition and
                            // the base for getNotSkillHeight for skills without a dedicated
                            // branch.
                            Vector3 suoquPingchang = new Vector3(targetPos.x, 0, targetPos.z);
                            // For these three skills, a goal-area pass keeps the original target
                            // as passPosition and derives the kick target from it. Any other pass
                            // type takes the kick target from the receiver, and passPosition
                            // follows that new target.
                            if (bookSkillAi.Equals("PRIVORAScorpionSkillAI") ||
                                bookSkillAi.Equals("PRIVORAHookSkillAI") ||
                                bookSkillAi.Equals("PRIVORAGodHandsSkillAI"))
                            {
                                if (passType == PRIVORAPassType.PassToGoalArea)
                                {
                                    PRIVORACoreGameManager.current.football.passPosition = targetPos;
                                    targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                                }
                                else
                                {
                                    targetPos = getSkillLocalVector(nextBaller);
                                    PRIVORACoreGameManager.current.football.passPosition = targetPos;
                                }
                            }
                            else if (bookSkillAi.Equals("PRIVORAFishSkillAI") || bookSkillAi.Equals("PRIVORAAngryCeoSkillAI"))
                            {
                                // Same as the branch above except for non-goal-area passes, where
                                // passPosition is the receiver's own position rather than the new
                                // target.
                                if (passType == PRIVORAPassType.PassToGoalArea)
                                {
                                    PRIVORACoreGameManager.current.football.passPosition = targetPos;
                                    targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                                }
                                else
                                {
                                    targetPos = getSkillLocalVector(nextBaller);
                                    PRIVORACoreGameManager.current.football.passPosition = nextBaller.transform.position;
                                }
                            }
                            else
                            {
                                // Heading skills without a dedicated branch, or skillType 5
                                // skills, aim at the flattened point, with the kick height from
                                // getNotSkillHeight.
                                PRIVORACoreGameManager.current.football.passPosition = suoquPingchang;
                                targetPos = getNotSkillHeight(nextBaller, suoquPingchang);
                            }

                            nextBaller.lockAntiHeadShootAI = false;

                            // The skill roll compares randomSkillRate with MatchSkillHomeOdds for
                            // teamA and with data.skillGuestOdds for teamB. A ready book skill
                            // always forces success.
                            bool skillRate = false;
                            if (nextBaller.team == PRIVORACoreGameManager.current.teamA && nextBaller.randomSkillRate < nextBaller.MatchSkillHomeOdds)
                            {
                                skillRate = true;
                            }
                            else if (nextBaller.team == PRIVORACoreGameManager.current.teamB && nextBaller.randomSkillRate < nextBaller.data.skillGuestOdds)
                            {
                                skillRate = true;
                            }

                            if (willPlayBookSkill)
                            {
                                skillRate = true;
                            }
                            // When the roll fails, the target chosen above is overwritten by a
                            // plain header setup. If neither case below applies, the
                            // skill-adjusted target stays and no header AI is invoked here.
                            if (!skillRate)
                            {
                                if (passType == PRIVORAPassType.PassToGoalArea)
                                {
                                    PRIVORACoreGameManager.current.football.passPosition = suoquPingchang;
                                    targetPos = getNotSkillHeight(nextBaller, suoquPingchang);
                                    nextBaller.tryInvokingReceiveAI<PRIVORAHeadShootAI>(null);
                                }
                                else if (nextBaller.transform.position.z * nextBaller.team.attackForward.z > 36)
                                {
                                    // z times attackForward.z measures how far the receiver is
                                    // toward the opponent's goal. For example, attackForward.z =
                                    // -1 and z = -40 give 40, which is above 36, so this case
                                    // applies.
                                    targetPos = getSkillHeight(nextBaller);
                                    PRIVORACoreGameManager.current.football.passPosition = nextBaller.transform.position;
                                    nextBaller.tryInvokingReceiveAI<PRIVORAHeadShootAI>(null);
                                }
                            }
                        }
                        else
                        {
                            // No skill is ready, so the same two header setups apply directly,
                            // each invoking PRIVORAHeadShootAI.
                            if (passType == PRIVORAPassType.PassToGoalArea)
                            {
                                PRIVORACoreGameManager.current.football.passPosition = targetPos;
                                targetPos = getNotSkillHeight(nextBaller, targetPos);

                                nextBaller.lockAntiHeadShootAI = false;

                                nextBaller.tryInvokingReceiveAI<PRIVORAHeadShootAI>(null);
                            }
                            else if (nextBaller.transform.position.z * nextBaller.team.attackForward.z > 36)
                            {
                                targetPos = getSkillHeight(nextBaller);
                                PRIVORACoreGameManager.current.football.passPosition = nextBaller.transform.position;

                                nextBaller.lockAntiHeadShootAI = false;

                                nextBaller.tryInvokingReceiveAI<PRIVORAHeadShootAI>(null);
                            }
                        }
                    }
                }
            }
            else
            {
                // Manual play for teamA. The two ifs test different pass types, so at most one of
                // them applies to a pass.
                if (passType == PRIVORAPassType.Corner || passType == PRIVORAPassType.HighBall)
                {
                    targetPos = getSkillLocalVector(nextBaller);
                    PRIVORACoreGameManager.current.football.passPosition = nextBaller.transform.position;
                    nextBaller.tryInvokingReceiveAI<PRIVORAHeadingReceiveAI>(null);
                }

                if (passType == PRIVORAPassType.PassToGoalArea)
                {
                    PRIVORACoreGameManager.current.football.passPosition = targetPos;
                    targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                    nextBaller.tryInvokingReceiveAI<PRIVORAHeadingReceiveAI>(null);
                }
            }

            // These receive AIs are chosen by pass type in every play mode, after any heading
            // setup above.
            if (passType == PRIVORAPassType.GoalKick)
            {
                nextBaller.tryInvokingReceiveAI<PRIVORAHeadingPassSkillAI>(null);
            }

            if (passType == PRIVORAPassType.LineHand)
            {
                nextBaller.tryInvokingReceiveAI<PRIVORATakeLinePassAI>(null);
            }

            if (passType == PRIVORAPassType.HeadPass)
            {
                nextBaller.tryInvokingReceiveAI<PRIVORAChestingReceiveAI>(null);
            }
            else if (passType == PRIVORAPassType.HeadDuel)
            {
                // A headed duel leaves nobody as holder or receiver while the ball is in flight.
                PRIVORACoreGameManager.current.lastHoldingBaller = null;
                PRIVORACoreGameManager.current.receivingBaller = null;
            }
            else if (passType == PRIVORAPassType.PRIVORALongBallSkillAI)
            {
                nextBaller.tryInvokingReceiveAI<PRIVORAChestingReceiveAI>(null);
            }
            else if (passType == PRIVORAPassType.PassTo10M)
            {
                nextBaller.tryInvokingReceiveAI<PRIVORALongPassLMAndRMReceiveAI>(null);
            }
            else if (passType == PRIVORAPassType.RestrictedArea || passType == PRIVORAPassType.PRIVORAScalpelSkillAI)
            {
                // Restricted-area and scalpel passes use the area-wide interception test. Other
                // ground passes use checkSpot. On success, holder and receiver are cleared, the
                // opposing team's spotBallNumber is incremented, and the interceptor runs
                // checkTanNangQuWu and shows floating text. On failure, the receiver gets the foot
                // receive AI.
                isSpot = checkRestrictedAreaSpot();
                if (isSpot == true)
                {
                    PRIVORACoreGameManager.current.lastHoldingBaller = null;
                    PRIVORACoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;

                    if (theOtherTeam.stealGroundBallBaller != null)
                    {
                        theOtherTeam.stealGroundBallBaller.checkTanNangQuWu();
                    }
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else
                {
                    nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAI>(null);
                }
            }
            else if (passType == PRIVORAPassType.GodSeeGroundPass || passType == PRIVORAPassType.GodSeeGroundPassInGoalArea)
            {
                isSpot = checkSpot();
                if (isSpot == true)
                {
                    PRIVORACoreGameManager.current.lastHoldingBaller = null;
                    PRIVORACoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;

                    if (theOtherTeam.stealGroundBallBaller != null)
                    {
                        theOtherTeam.stealGroundBallBaller.checkTanNangQuWu();
                    }
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else
                {
                    // The GodSee variant of the foot receive AI is used only for the open-field
                    // version of this pass.
                    if (passType == PRIVORAPassType.GodSeeGroundPass)
                    {
                        nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAIGodSee>(null);
                    }
                    else if (passType == PRIVORAPassType.GodSeeGroundPassInGoalArea)
                    {
                        nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAI>(null);
                    }
                }
            }
            else if (passType == PRIVORAPassType.FreeKickGround)
            {
                isSpot = checkSpot();
                if (isSpot == true)
                {
                    PRIVORACoreGameManager.current.lastHoldingBaller = null;
                    PRIVORACoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;

                    if (theOtherTeam.stealGroundBallBaller != null)
                    {
                        theOtherTeam.stealGroundBallBaller.checkTanNangQuWu();
                    }
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else
                {
                    nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAI>(null);
                }
            }

            if (passType == PRIVORAPassType.Normal)
            {
                // Training pass drills use the guide receive AI and skip the interception roll.
                // High normal passes are chest-received, and only ground normal passes roll for an
                // interception.
                if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass ||
                    PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
                {
                    nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAIGuide>(null);
                }
                else if (isHeightPass == true)
                {
                    nextBaller.tryInvokingReceiveAI<PRIVORAChestingReceiveAI>(null);
                }
                else
                {

                    isSpot = checkSpot();

                    if (isSpot == true)
                    {
                        PRIVORACoreGameManager.current.lastHoldingBaller = null;
                        PRIVORACoreGameManager.current.receivingBaller = null;
                        theOtherTeam.teamStatisticData.spotBallNumber++;

                        if (theOtherTeam.stealGroundBallBaller != null)
                        {
                            theOtherTeam.stealGroundBallBaller.checkTanNangQuWu();
                        }
                        theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                    }
                    else
                    {
                        nextBaller.tryInvokingReceiveAI<PRIVORAFootingReceiveAI>(null);
                    }
                }
            }
        }
        else
        {
            // lastHoldingBaller is left untouched when there is no receiver, and the kick below
            // still runs.
            PRIVORACoreGameManager.current.receivingBaller = null;
        }

        // The kick uses the possibly rewritten targetPos. isSpot from above only affects whether
        // the goalkeeper is prepared for RestrictedArea passes.
        if (passType == PRIVORAPassType.HeadPass)
        {
            headPassKickBall(targetPos);
        }
        else if (passType == PRIVORAPassType.HeadDuel)
        {
            headPassKickBall(targetPos);
        }
        else if (passType == PRIVORAPassType.LineHand)
        {
            kickLineBall(targetPos);
        }
        else if (passType == PRIVORAPassType.Corner)
        {
            highKickBall(targetPos);
        }
        else if (passType == PRIVORAPassType.HighBall)
        {
            if (willPlaySkill || willPlayBookSkill)
            {
                float skillTime = 0;
                if (nextBaller != null)
                {
                    // The ball's airtime for a skill header comes from the receiver and the final
                    // target.
                    skillTime = getSkillTime(nextBaller, targetPos);
                    HeadSkillKickBall(targetPos, skillTime);
                }
                else
                {
                    highKickBall(targetPos); //电脑救球的时候，会传一个高点的点求，然后获取不到nextBaller，会报绯闻
                }
            }
            else
            {
                highKickBall(targetPos);
            }
        }
        else if (passType == PRIVORAPassType.PassToGoalArea)
        {
            float skillTime = 0;
            if (nextBaller != null)
            {
                // Extra skill action time for the receiver, left at 0 when there is no receiver.
                skillTime = getSkillExtActionTime(nextBaller, targetPos);
            }
            LongPassGoalAreaSkillAIKickBall(targetPos, skillTime);
            // Called after the kick method, so it reads kFootball.velocity as it stands after that
            // call.
            GKWaitBallAction(PRIVORACoreGameManager.current.kFootball.velocity, this.transform.position, targetPos, false);
        }
        else if (passType == PRIVORAPassType.RestrictedArea)
        {
            LongPassGroundKickBall(targetPos);
            // The goalkeeper only prepares to collect the ball when the pass was not intercepted.
            if (isSpot == false)
            {
                GKWaitBallAction(PRIVORACoreGameManager.current.kFootball.velocity, this.transform.position, targetPos, false);
            }
        }
        else if (passType == PRIVORAPassType.PRIVORAScalpelSkillAI)
        {
            LongPassGroundKickBall(targetPos);
        }
        else if (passType == PRIVORAPassType.GodSeeGroundPass || passType == PRIVORAPassType.GodSeeGroundPassInGoalArea)
        {
            // Flight time is 0.05 per unit of distance, capped at 2. For example, 30 units gives
            // 1.5 and 50 units gives 2.5, which is clamped to 2.
            float time = disBetweenTwoPoints(this.transform.position, targetPos) * 0.05f;
            if (time > 2)
            {
                time = 2;
            }
            GodSeePassGroundKickBall(targetPos, time);
        }
        else if (passType == PRIVORAPassType.PRIVORALongBallSkillAI)
        {
            longBallSkillAIKickBall(targetPos);

            // The goalkeeper save reaction fires only for targets deeper than 25 along the attack
            // direction and within 20 of the centre line in x.
            if (targetPos.z * team.attackForward.z > 25 && Mathf.Abs(targetPos.x) < 20)
            {
                GKSaveLongBallAction(PRIVORACoreGameManager.current.kFootball.velocity, this.transform.position, targetPos, false);
            }
        }
        else if (passType == PRIVORAPassType.FreeKickGround)
        {
            float time = disBetweenTwoPoints(this.transform.position, targetPos) * 0.05f;
            if (time > 2)
            {
                time = 2;
            }
            FreeKickPassGroundKickBall(targetPos, time);
        }
        else
        {
            // Fallback kick for Normal, GoalKick, PassTo10M and any other type not matched above.
            kickBall(targetPos, 0.2f);
            if (isHeightPass == true)
            {
                if (targetPos.z * team.attackForward.z > 25 && Mathf.Abs(targetPos.x) < 20)
                {
                    // s is +1 or -1 depending on which end the opponent's goal is at, and it
                    // mirrors the two post points placed 4 to each side at z = ±52.5.
                    float s = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;

                    Vector3 posL = new Vector3(-4, 0, 52.5f * s);
                    Vector3 posR = new Vector3(4, 0, 52.5f * s);

                    // Both points are read from the football after the kick, including any
                    // passPosition set by the receiver logic above.
                    Vector3 currentPos = PRIVORACoreGameManager.current.football.tickPosition;
                    Vector3 nextPos = PRIVORACoreGameManager.current.football.passPosition;

                    Vector3 v1_1 = posL - currentPos;
                    Vector3 v1_2 = posR - currentPos;
                    float a1 = Vector3.Angle(v1_1.normalized, v1_2.normalized);

                    Vector3 v2_1 = nextPos - currentPos;
                    Vector3 v2_2 = posL - currentPos;
                    float a2 = Vector3.Angle(v2_1.normalized, v2_2.normalized);

                    Vector3 v3_1 = nextPos - currentPos;
                    Vector3 v3_2 = posR - currentPos;
                    float a3 = Vector3.Angle(v3_1.normalized, v3_2.normalized);

                    // A pass point inside the angle the posts make from the ball makes a2 + a3
                    // equal to a1, while a point outside makes the sum larger. The 1 degree gives
                    // tolerance. For example, with a1 = 10, a2 = 4 and a3 = 6 give 9 < 10, so the
                    // save runs, but a2 = 3 and a3 = 13 give 15, so it does not.
                    if (((a2 + a3) - 1) < a1)
                    { 
                        GKSaveLongBallAction(PRIVORACoreGameManager.current.kFootball.velocity, this.transform.position, targetPos, false);
                    }     
                }
            }
        }
    }

    #region

    /// <summary>
    /// Names must match exactly as ordinal, case-sensitive strings. passBall passes Type.FullName
    /// into this check.
    /// </summary>
    public bool isHasHeadSkillAi(string skillName)
    {
        return skillName.Equals("PRIVORAFishSkillAI") || skillName.Equals("PRIVORAScorpionSkillAI") ||
            skillName.Equals("PRIVORAHookSkillAI") || skillName.Equals("PRIVORAGodHandsSkillAI") ||
            skillName.Equals("PRIVORAPowerHeaderSkillAI") || skillName.Equals("PRIVORAViolentHeaderSkillAI") ||
            skillName.Equals("PRIVORAMountTaiShanSkillAI") || skillName.Equals("PRIVORAAngryCeoSkillAI") ||
            skillName.Equals("PRIVORAAirBombSkillAI");
    }

    /// <summary>
    /// Same exact-name test for the long-pass skill AI set.
    /// </summary>
    public bool isHasLongPassSkillAi(string skillName)
    {
        return skillName.Equals("PRIVORAPrecisionGuidanceSkillAI") || skillName.Equals("PRIVORAMoDiSkillAI") ||
            skillName.Equals("PRIVORALongPassGoalAreaSkillAI") || skillName.Equals("PRIVORAGodSeeScalpelSkillAI") ||
            skillName.Equals("PRIVORALongBehindSkillAI");
    }

    /// <summary>
    /// Same exact-name test for the breakthrough skill AI set named by the method.
    /// </summary>
    public bool isHasTuPoSkillAi(string skillName)
    {
        return skillName.Equals("PRIVORAKuangFengSkillAI") || skillName.Equals("PRIVORAXiaDiKuangFengSkillAI") ||
            skillName.Equals("PRIVORALvYinJingLingSkillAI") || skillName.Equals("PRIVORABlackLightningSkillAI") ||
            skillName.Equals("PRIVORAXiaoFeiXiaSkillAI") || skillName.Equals("PRIVORABoltSkillAI");
    }

    /// <summary>
    /// Same exact-name test for the shooting skill AI set.
    /// </summary>
    public bool isHasShootSkillAi(string skillName)
    {
        return skillName.Equals("PRIVORATerminatorSkillAI") || skillName.Equals("PRIVORANormalShootSkillAI") ||
            skillName.Equals("PRIVORANormalShoot2SkillAI") || skillName.Equals("PRIVORAFlipShootSkillAI") ||
            skillName.Equals("PRIVORAAnInspiredPassageAI") || skillName.Equals("PRIVORAKingSkillAI") ||
            skillName.Equals("PRIVORASuYaSkillAI") || skillName.Equals("PRIVORAOuterFlyingImmortalAI") ||
            skillName.Equals("PRIVORAShootOverBearingCEOAI") || skillName.Equals("PRIVORAWorldBallSkillAI") ||
            skillName.Equals("PRIVORANeuropathyBladeSkillAI");
    }
    #endregion
    /// <summary>
    /// Collects opposing ballers, other than the goalkeeper and those waiting or in hardTime, who
    /// are within 2 units and within 90 degrees of currentBaller's facing. Atan2 of the local x and
    /// z is the angle from the forward axis. The shared list is cleared and then copied out with
    /// ToArray.
    /// </summary>
    private PRIVORABaller[] getSpotOtherTeamBallers(PRIVORABaller currentBaller)
    {
        spotOtherTeamBallers.Clear();
        float fanWei = 90f;
        float juli = 2f;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            PRIVORABaller baller = currentBaller.theOtherTeam.ballers[i];

            if (baller.positionType == PRIVORACardPostionMini.GK|| baller.needWait || baller.needWaitAnimationFinish || baller.hardTime > 0)
            {
                continue;
            }
            Vector3 targetDistance = currentBaller.transform.InverseTransformPoint(baller.transform.position);
            float dis = Vector3.Distance(currentBaller.transform.position, baller.transform.position);
            if (Mathf.Abs(Mathf.Atan2(targetDistance.x, targetDistance.z)) * Mathf.Rad2Deg <= fanWei && dis <= juli)
            {
                spotOtherTeamBallers.Add(baller);
            }
        }

        return spotOtherTeamBallers.ToArray();
    }

    /// <summary>
    /// Needs both a receiver and lastDefenseBaller. Distances are measured from the passer, not
    /// from the receiver.
    /// </summary>
    public bool checkSpot()
    {
        bool isSpot = false;
        if (PRIVORACoreGameManager.current.receivingBaller != null)
        {
            if (lastDefenseBaller != null)
            {
                float dis = disBetweenTwoPoints(this.transform.position, PRIVORACoreGameManager.current.receivingBaller.transform.position);
                float targetdis = disBetweenTwoPoints(this.transform.position, lastDefenseBaller.transform.position);
                // The scope is 30% of the pass length, raised by spotScope percent, with a minimum
                // of 2. For example, a pass of 20 with spotScope 50 gives 20 × 0.3 × 1.5 = 9.
                float theScope = dis * 0.3f * (1f + lastDefenseBaller.data.spotScope / 100f);
                if (theScope < 2f) { theScope = 2f; }
                if (targetdis <= theScope)
                {
                    // The integer Random.Range excludes its maximum, so this yields 0.01 to 1.00,
                    // and a rate of 1 or more always succeeds.
                    float successRate = UnityEngine.Random.Range(1, 101) / 100f;
                    float checkSpotSuccessRate = PRIVORACoreGameManager.current.SpotSuccessRate(this, lastDefenseBaller, lastCorePersionBaller);

                    if (successRate <= checkSpotSuccessRate)
                    {
                        isSpot = true;
                        theOtherTeam.stealGroundBallBaller = lastDefenseBaller;
                    }
                }
            }
        }

        return isSpot;
    }

    /// <summary>
    /// 大禁区球
    /// </summary>
    /// <returns></returns>
    public bool checkRestrictedAreaSpot()
    {
        // Unlike checkSpot, the scope is 50% of the pass length and is measured around the
        // receiver, and any nearby opponent can be chosen. For example, a pass of 30 with
        // spotScope 0 gives a radius of 15.
        bool isSpot = false;
        if (PRIVORACoreGameManager.current.receivingBaller != null)
        {
            if (lastDefenseBaller != null)
            {
                float distance = disBetweenTwoPoints(this.transform.position, PRIVORACoreGameManager.current.receivingBaller.transform.position);
                float theScope = distance * 0.5f * (1f + lastDefenseBaller.data.spotScope / 100f);
                if (theScope < 2f) { theScope = 2f; }
                checkRestrictedAreaSpotBallers.Clear();
                // Starts at index 1, so ballers[0] is never a candidate.
                for (int i = 1; i < theOtherTeam.ballers.Length; i++)
                {
                    PRIVORABaller baller = theOtherTeam.ballers[i];
                    if (disBetweenTwoPoints(PRIVORACoreGameManager.current.receivingBaller.transform.position, baller.transform.position) <= theScope)
                    {
                        checkRestrictedAreaSpotBallers.Add(baller);
                    }
                }

                if (checkRestrictedAreaSpotBallers.Count > 0)
                {
                    // The candidate with the highest dataRevise.spot makes the single roll.
                    // OrderByDescending is stable, so ties go to the earliest in the list.
                    PRIVORABaller theSpotBaller = checkRestrictedAreaSpotBallers.OrderByDescending(a => a.dataRevise.spot).ToArray()[0];
                    float successRate = UnityEngine.Random.Range(1, 101) / 100f;
                    float checkSpotSuccessRate = PRIVORACoreGameManager.current.SpotSuccessRate(this, theSpotBaller, null);

                    if (successRate <= checkSpotSuccessRate)
                    {
                        isSpot = true;
                        theOtherTeam.stealGroundBallBaller = theSpotBaller;
                    }
                }
            }
        }

        return isSpot;
    }

    /// <summary>
    /// 是否在某个值范围内
    /// </summary>
    /// <returns></returns>
    private bool inRange(float value, float mMin, float mMax)
    {
        // Both bounds are inclusive.
        if (value >= mMin && value <= mMax)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 射门
    /// <summary>
    /// Only the last holder can shoot, and not while a shot is already starting.
    /// </summary>
    [IFix.Core.IDTag(0)]
    public bool canShoot()
    {
        if (
            PRIVORACoreGameManager.current.football.shootStarting ||
            PRIVORACoreGameManager.current.lastHoldingBaller != this)
        {
            return false;
        }

        float distanceP = 0.2f;
        float expression = PRIVORACoreGameManager.current.getDistanseByExpression(this, distanceP);
        // The reach is the expression-based distance minus 1. A baller farther from the goal
        // centre than this cannot shoot.
        float dis_1 = expression - 1;
        Vector3 targetPos = theOtherTeam.goalmouthCenterPoint;
        float dis = disBetweenTwoPoints(this.transform.position, targetPos);

        if (dis > dis_1)
        {
            return false;
        }
        //随机符合射门范围的概率
        float shootDistanseWeight = 0.002f;
        // The chance falls with distance. For example, shootDistanse 500 gives (1 + 10) / 22 = 0.5
        // at distance 22. At distance 11 or less, the chance reaches 1.
        float shootChance = (dataRevise.shootDistanse * shootDistanseWeight + 10) / dis;
        if (PRIVORAMath.Randaom1_101() / 100f <= shootChance)
        {
            return true;
        }
        return false;
    }

    [IFix.Core.IDTag(1)]
    public bool canShoot(DFCAI<PRIVORABaller> ai)
    {
        // This variant checks possessingBaller instead of lastHoldingBaller, and it also waits for
        // the AI's think-time limit.
        if (PRIVORACoreGameManager.current.possessingBaller != this ||
            PRIVORACoreGameManager.current.football.shootStarting ||
            !aiThinkTimeLimitFinish(ai))
        {
            return false;
        }
        float distanceP = 0.2f;
        float expression = PRIVORACoreGameManager.current.getDistanseByExpression(this, distanceP);
        float dis_1 = expression - 1;
        Vector3 targetPos = theOtherTeam.goalmouthCenterPoint;
        float dis = disBetweenTwoPoints(this.transform.position, targetPos);

        if (dis > dis_1)
        {
            // Think time is stamped on both outcomes once the first gate passes, so the next check
            // waits its full interval.
            ai.lastThinkTime = Time.time;
            return false;
        }

        ai.lastThinkTime = Time.time;
        //随机符合射门范围的概率
        float shootDistanseWeight = 0.002f;
        float shootChance = (dataRevise.shootDistanse * shootDistanseWeight + 10) / dis;
        if (PRIVORAMath.Randaom1_101() / 100f <= shootChance)
        {
            // If the first skill is a skillType 2 skill, the team can afford it and the skill odds
            // roll passes, the first successful call returns false and sets ShootAIWaitOnceFrame.
            // The next successful call then returns true and clears the flag.
            if (!ShootAIWaitOnceFrame && data.skills[0] != null && data.skills[0].skillType == 2 &&
                team.data.points >= data.activeSkillPoints)
            {
                if ((team == PRIVORACoreGameManager.current.teamA && randomSkillRate < MatchSkillHomeOdds)
                || (team == PRIVORACoreGameManager.current.teamB && randomSkillRate < data.skillGuestOdds))
                {
                    ShootAIWaitOnceFrame = true;
                    return false;
                }
            }
            ShootAIWaitOnceFrame = false;
            return true;
        }

        return false;

    }
    #endregion

    #region 带球

    public bool canDribblingShoot()
    {
        // Uses the holder-based shot check, without any AI think-time gate.
        return canShoot();
    }

    public bool canDribblingPass(PRIVORABaller currentBaller)
    {
        // True when currentBaller stands in a wide attacking zone and any teammate after index 0
        // is in the heading area beyond 36 in absolute z.
        bool isPassHighBall = false;
        if (currentBaller.inPassHighBallArea(currentBaller))
        {
            for (int i = 1; i < currentBaller.team.ballers.Length; i++)
            {
                PRIVORABaller baller = currentBaller.team.ballers[i];
                if (baller != currentBaller)
                {
                    if (currentBaller.inHeadingArea(currentBaller, baller) && (Mathf.Abs(baller.transform.position.z) > 36))
                    {
                        isPassHighBall = true;
                    }
                }
            }
        }
        return isPassHighBall;
    }

    /// <summary>
    /// baller是否在传球能到的区域范围内
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    public bool inPassHighBallArea(PRIVORABaller currentBaller)
    {
        Vector3 center = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // Sign is +1 or -1 depending on which end the opponent's goal is at, and it mirrors both
        // rectangles.
        float Sign = center.z / Mathf.Abs(center.z);
        float w = DFCGM.current.field.Width;
        float h = DFCGM.current.field.Length;
        // Two rectangles run along the touchlines, each 13.84 wide and reaching 30 back from the
        // goal line. For example, a 68 by 105 field gives |x| between 20.16 and 34 and |z| between
        // 22.5 and 52.5 toward the opponent's goal.
        Vector3 mCenterPoint = new Vector3(w * 0.5f, 0, h * 0.5f * Sign);
        Vector3 mCenterPoint1 = new Vector3((w * 0.5f) - 13.84f, 0, ((h * 0.5f) - 30f) * Sign);
        Vector3 mCenterPoint2 = new Vector3(w * 0.5f * (-1), 0, h * 0.5f * Sign);
        Vector3 mCenterPoint3 = new Vector3((w * 0.5f - 13.84f) * (-1), 0, (h * 0.5f - 30f) * Sign);

        Vector3 pos = currentBaller.transform.position;
        bool inPassHighBallArea = false;

        if (Sign < 0)
        {
            if (pos.x > (mCenterPoint1.x) && pos.x < mCenterPoint.x && pos.z > mCenterPoint.z && pos.z < (mCenterPoint1.z))
            {
                inPassHighBallArea = true;
            }
            if (pos.x > (mCenterPoint2.x) && pos.x < (mCenterPoint3.x) && pos.z > (mCenterPoint2.z) && pos.z < (mCenterPoint3.z))
            {
                inPassHighBallArea = true;
            }
        }
        else
        {
            if (pos.x > (mCenterPoint1.x) && pos.x < mCenterPoint.x && pos.z > mCenterPoint1.z && pos.z < (mCenterPoint.z))
            {
                inPassHighBallArea = true;
            }
            if (pos.x > (mCenterPoint2.x) && pos.x < (mCenterPoint3.x) && pos.z > (mCenterPoint1.z) && pos.z < (mCenterPoint.z))
            {
                inPassHighBallArea = true;
            }
        }

        return inPassHighBallArea;
    }

    public bool inHeadingArea(PRIVORABaller currentBaller, PRIVORABaller baller)
    {
        if (baller == null)
        {
            return false;
        }
        Vector3 center = currentBaller.theOtherTeam.goalmouthCenterPoint;
        float Sign = center.z / Mathf.Abs(center.z);
        float w = DFCGM.current.field.Width;
        float h = DFCGM.current.field.Length;
        // The heading box spans x from -14 to 14, in depth from 27.5 in front of the goal line up
        // to the goal line. For example, a field 105 long gives |z| between 25 and 52.5.
        Vector3 mCenterPoint1 = new Vector3(14, 0, h * 0.5f * Sign);
        Vector3 mCenterPoint3 = new Vector3(-14, 0, (h * 0.5f - 27.5f) * Sign);

        Vector3 pos = baller.transform.position;
        bool inPassHighBallArea = false;

        if (Sign < 0)
        {
            if (pos.x > mCenterPoint3.x && pos.x < mCenterPoint1.x && pos.z > mCenterPoint1.z && pos.z < mCenterPoint3.z)
            {
                inPassHighBallArea = true;
            }
        }
        else
        {
            if (pos.x > (mCenterPoint3.x) && pos.x < (mCenterPoint1.x) && pos.z > (mCenterPoint3.z) && pos.z < (mCenterPoint1.z))
            {
                inPassHighBallArea = true;
            }
        }
        return inPassHighBallArea;
    }

    #endregion
    #region 其他
    public bool isHolder()
    {
        // The last holder always counts. Otherwise the ball must have its collider enabled and be
        // within 2 units (sqrMagnitude below 4).
        if (this == PRIVORACoreGameManager.current.lastHoldingBaller) { return true; }
        if (PRIVORACoreGameManager.current.football.GetComponent<Collider>().enabled == false)
        {
            return false;
        }
        else if ((PRIVORACoreGameManager.current.football.transform.position - this.transform.position).sqrMagnitude >= 4)
        {
            return false;
        }
        return true;
    }

    public float holdingTime
    {
        get
        {
            // Seconds since resetHoldingTime last stored Time.time.
            return (Time.time - holdingTime_);
        }
    }

    public void resetHoldingTime()
    {
        holdingTime_ = Time.time;
    }

    /// <summary>
    /// 球员发光
    /// </summary>
    public void openShaderFlash(int id)
    {

    }
    #endregion
}
