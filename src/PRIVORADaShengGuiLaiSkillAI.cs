/*
 * Drives a dribbling skill for the ball holder. The baller runs toward a point on the attacking
 * end line, and that point's x is randomized for LM and RM. On AI-controlled sides the baller may
 * instead stop to shoot or pass. Each pass may also decide to cut in, which retargets the run to
 * the goal centre just behind the end line. The four bool fields are reset at the start of each
 * run and record which one-time decisions have already been taken. The loop lasts while
 * isSkillDaShengGuiLai holds, and every exit calls stopThisAi.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 大圣归来技能
/// </summary>
public class PRIVORADaShengGuiLaiSkillAI : PRIVORADribblingAI {
    private bool isCutIn;
    private bool isExe8m;
    private bool isExeThinkCutIn;
    private bool isDribblingInGoal;
    public PRIVORADaShengGuiLaiSkillAI() {
        ratio = 0.539f;
        priority = DFCAIPriority.Low;
        level += 1;
        param = PRIVORAAnimatorParam.Dribbling;
        type = DFCAIType.Initiative;

        priority = DFCAIPriority.HighesetHigher;
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
            stopThisAi(currentBaller);
            yield break;
        }

        if (PRIVORACoreGameManager.current.isFlying()) {
            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
            stopThisAi(currentBaller);
            yield break;
        }
        currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
        this.isCutIn = false;
        this.isExe8m = false;
        this.isExeThinkCutIn = false;
        this.isDribblingInGoal = false;

        //带球员的目标位置
        float halfFieldLength = DFCGM.current.field.Length * 0.5f;
        // Reduces the goal's z to its sign. A goal at z 52.5 gives 1, and a goal at z -52.5 gives
        // -1.
        float targetZ = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        Vector3 tempVec3 = new Vector3(0, 0, (halfFieldLength + 0.5f) * targetZ);
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        float forwardZ = currentBaller.team.attackForward.z;
        //默认就是笔直向前
        float myPosX = currentBaller.transform.position.x;
        float newPosX = 0;
        // With forwardZ 1, LM picks x between -33 and -26 and RM picks x between 26 and 33. A
        // forwardZ of -1 mirrors both ranges. Other positions keep the baller's current x.
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM) {
            float intervalX = -26f * forwardZ;
            newPosX = -33f * forwardZ;
            myPosX = UnityEngine.Random.Range(intervalX, newPosX);
        } else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM) {
            float intervalX = 26f * forwardZ;
            newPosX = 33f * forwardZ;
            myPosX = UnityEngine.Random.Range(intervalX, newPosX);
        }
        Vector3 targetPos = new Vector3(myPosX, 0f, currentBaller.team.attackForward.z * 52.5f);
        tempVec3 = targetPos;


        currentBaller.TurnToAtOnce(targetPos);
        PRIVORACoreGameManager.current.stopKinetic();

        currentBaller.removeFaLaoZuZhouBuff();
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());

        // playDaiQiu writes dribblingTimeLimit through its out parameter.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        float dribblingTime = 0f;
        // This budget shrinks only on passes where canPass is true. A pass is chosen once it drops
        // below zero, which takes about 0.5 seconds of time in total during which a pass was
        // possible.
        float DribblingThinkPassTime = 0.5f;//pass的时间

        // The maximum velocity is captured once and then used for every ForwardTo call in the
        // loop.
        float maxVelocitySaved = currentBaller.getMaxVelocity();
        while (currentBaller.isSkillDaShengGuiLai()) {
            if (!isMatchNormal()) {
                currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                stopThisAi(currentBaller);
                yield break;
            }
            // Shooting and passing decisions are made only in auto play or for team B. Otherwise
            // the baller just keeps dribbling.
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB) {
                //思考射门
                bool isCanShootFlag = canShoot(currentBaller);
                //思考传球
                bool isCanPassFlag = canPass(currentBaller);
                if (isCanPassFlag) {
                    DribblingThinkPassTime -= CMM.current.deltaTime;
                    // LM and RM give up a shot whenever a pass is available, so wide players
                    // prefer the pass.
                    if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM
                        || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM) {
                        isCanShootFlag = false;
                    }
                }
                if (isCanShootFlag) {
                    stopThisAi(currentBaller);
                    yield break;
                } else {
                    if (isCanPassFlag && DribblingThinkPassTime < 0) {
                        stopThisAi(currentBaller);
                        // Both pass flags are set after stopThisAi, which leaves them untouched.
                        currentBaller.isDribblingThinkPassOK = true;
                        currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = true;
                        yield break;
                    }
                }
            }

            // Once a cut-in is decided it is never reconsidered, and the target stays on the goal
            // centre.
            if (!isCutIn) {
                float myPosZ = currentBaller.transform.position.z;
                float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, targetZ * 52.5f));
                myPosZ = Mathf.Abs(myPosZ);
                // Within 4 of the end line the baller always cuts in. For example, with a half
                // length of 52.5 and |z| = 49 the gap is 3.5. Within 8, a single roll of
                // Randaom1_101 above 50 decides, and isExe8m keeps that roll to one per run.
                if (halfFieldLength - myPosZ <= 4f) {
                    isCutIn = true;
                } else if (halfFieldLength - myPosZ <= 8f && !isExe8m) {
                    isExe8m = true;
                    if (PRIVORAMath.Randaom1_101() > 50) {
                        isCutIn = true;
                    }
                } else if (distance <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null) {
                    float defenderDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
                    Vector3 toGoal = new Vector3(0.0f, 0.0f, targetZ * 52.5f) - this.transform.position;
                    Vector3 toDefender = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - this.transform.position;
                    float angle = Vector3.Angle(toGoal.normalized, toDefender.normalized);
                    if (defenderDistance > 5f && angle > 60f) {
                        this.isCutIn = true;
                    }
                }
                // On the first pass of each run there is also a 50 in 100 roll that can force a
                // cut-in on its own.
                if (!this.isExeThinkCutIn) {
                    this.isExeThinkCutIn = true;
                    if (UnityEngine.Random.Range(0, 100) < 50f) {
                        this.isCutIn = true;
                    }
                }
                if (this.isCutIn) {
                    // The cut-in target sits 0.5 beyond the half length on the goal side, on the
                    // centre line x = 0.
                    tempVec3 = new Vector3(0.0f, 0.0f, (halfFieldLength + 0.5f) * targetZ);
                    currentBaller.TurnToAtOnce(tempVec3);
                }
            }
            // Runs once per run, when the baller is at least 35 along the attack direction and at
            // least 20 from the centre line.
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !this.isDribblingInGoal) {
                this.isDribblingInGoal = true;
                currentBaller.checkDribblingBall(tempVec3);
            }
            // Once the ball reaches the end line, goal checking is opened. If the ball is also at
            // least 4 wide, the skill ends with this baller recorded as last holder and the ball's
            // collider on.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f) {
                football.openGoalCheck();
            }
            if (Mathf.Abs(football.transform.position.z) >= 52.5f && Mathf.Abs(football.transform.position.x) >= 4f) {
                currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(tempVec3, maxVelocitySaved, tempVec3);
            dribblingTime += CMM.current.deltaTime;
            yield return mms;
        }

        //被打断
        stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// Restores root motion, steal protection and head IK, stops the dribble ball animator and
    /// releases stopTickMoveTo. The pass flags are left for execute to set.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;

        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        if (currentBaller.stopTickMoveTo) { currentBaller.stopTickMoveTo = false; }

    }
}
