/*
 * Performs a scripted long pass to the striker closest to the opponent goal. execute picks the
 * receiver and landing point, then plays a random left or right kick animation with an effect and
 * sound. It waits for the animation's hit time, passes the ball and waits out the ending time.
 * generateNextBaller writes nextBaller_ and targetPos, execute reads them, and stopThisAi clears
 * nextBaller_, so the receiver is only held during one run. Each wait loop checks stopAI every
 * frame and stops early. setFootballPosition is virtual, so subclasses can place the ball
 * differently before the kick.
 */
using System.Collections;
using UniLinq;
using UnityEngine;

public class PRIVORALongBallSkillAI : PRIVORAShootWhileHoldingAI
{
    protected PRIVORABaller nextBaller_;
    protected PRIVORABaller otherTeamNextBaller_;
    protected Vector3 targetPos;

    /// <summary>
    /// 技能球AI持续时间
    /// </summary>
    public float followTimeLimit = 20;

    /// <summary>
    /// Animator state names; one of the two is picked at random for each kick.
    /// </summary>
    public string L = "LongBallL";
    public string R = "LongBallR";

    public PRIVORALongBallSkillAI() : base()
    {
        level = 200;
        ratio = 0.1117f;
        param = PRIVORAAnimatorParam.SkillLongBall;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return base.ready(currentBaller);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            stopThisAi(currentBaller);
            yield break;
        }

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        // The body collider stays off until stopThisAi, and every exit after this point goes
        // through it.
        currentBaller.setBodyColliderEnabled(false);

        // Must run before TurnToAtOnce, which uses the targetPos it sets.
        generateNextBaller(currentBaller);

        currentBaller.TurnToAtOnce(targetPos);
        currentBaller.setTempVelocity(Vector3.zero);

        var skillAudioId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioId);
        PRIVORACoreGameManager.current.stopKinetic();

        setFootballPosition(currentBaller, football);

        var effect = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 116);
        effect.transform.position = currentBaller.transform.position + new Vector3(0, 4.08f, 0);
        effect.transform.rotation = currentBaller.transform.rotation;

        // Integer Random.Range gives 0 to 99 here, so L and R are equally likely.
        string pattern = Random.Range(0, 100) < 50 ? L : R;
        currentBaller.animator.Play(pattern, layer: 0, normalizedTime: 0);
        // Update(0) applies the new state right away instead of waiting for the next frame.
        currentBaller.animator.Update(0);

        // Slow motion is skipped for offline actions and when the slow camera is off.
        if (!PRIVORACoreGameManager.current.isOffLineAction && DFCGM.current.showSlowCamera)
        {
            PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.5f, 2);
        }

        //have to kick ball at the time of paramer.hitTime
        float startTime = 0;
        while (startTime < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
            startTime += CMM.current.deltaTime;
        }

        // This fires only when the runtime type is PRIVORAMoDiSkillAI, which adds an extra fly effect.
        if (GetType().FullName.Equals(nameof(PRIVORAMoDiSkillAI)))
        {
            PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0, 0.5f);
        }

        PRIVORACoreGameManager.current.addBuffDelay(currentBaller, this.nextBaller_);
        football.isLongBallSkillAI = true;

        PRIVORACoreGameManager.current.ballFlyDelayTime("1034", 0, 0.5f);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;

        //设置碰撞检测
        if (Mathf.Abs(targetPos.z) >= 30)
        {
            // Goal detection is armed only for targets at |z| of 30 or more.
            football.openGoalCheck();
        }


        // In novice matches team A must pass to the receiver's feet, and every baller of that team
        // consumes energy equal to 20% of its hpMaxValue.
        if (currentBaller.team == PRIVORACoreGameManager.current.teamA
        && DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice)
        {
            targetPos = nextBaller_.transform.position;
            Debug.Log("<color=cyan>新手引导必须传给人</color>");
            for (int i = 0; i < currentBaller.team.ballers.Length; i++)
            {
                PRIVORABaller baller = currentBaller.team.ballers[i];
                baller.consumeEnergy(baller.hpMaxValue * 0.2f, true);
            }
        }

        currentBaller.passBall(targetPos, nextBaller_, PRIVORAPassType.PRIVORALongBallSkillAI);
        startTime = 0;
        // The ending wait is split into 0.5 s right after the kick and then the rest of
        // waitingTimeWhenEnding; if that value is 0.5 s or less, the second loop does not run.
        while (startTime < 0.5f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;
            startTime += CMM.current.deltaTime;
        }

        startTime = 0;
        while (startTime < param.waitingTimeWhenEnding - 0.5f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
            startTime += CMM.current.deltaTime;
        }
        stopThisAi(currentBaller);

        yield break;
    }

    /// <summary>
    /// Does not call the base version; it only re-enables the body collider, resets velocity and
    /// drops the receiver.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
    }

    protected virtual void setFootballPosition(PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        // Places the ball 0.35 m ahead of and 0.11 m above the baller, in the baller's local
        // space.
        Vector3 current_ball_new_postion = Vector3.forward * 0.35f + Vector3.up * 0.11f;
        football.transform.position = currentBaller.transform.TransformPoint(current_ball_new_postion);
    }

    /// <summary>
    /// Chooses from non-offline teammates who are strikers and further up the field than the
    /// passer, taking the one closest to the opponent goal center, then computes where to drop the
    /// ball.
    /// </summary>
    void generateNextBaller(PRIVORABaller currentBaller)
    {
        //opponent goal
        var otherTeamGoalKeeper = currentBaller.theOtherTeam.GKBaller;

        var teamBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
        var otherTeamGoalCenter = otherTeamGoalKeeper.team.goalmouthCenterPoint;
        var myStrikerBallers = teamBallers
                         .Where(a => a.positionType == PRIVORACardPostionMini.ST && a.transform.position.z * currentBaller.team.attackForward.z > currentBaller.transform.position.z * currentBaller.team.attackForward.z && currentBaller != a)
                         .OrderBy(a => a.disBetweenTwoPoints(a.transform.position, otherTeamGoalCenter)).ToArray();

        PRIVORABaller nextBaller;

        Vector3 lastBallPoint;

        // If no such striker exists, the passer becomes its own receiver and the target is the
        // origin.
        if (myStrikerBallers.Length == 0)
        {
            nextBaller = currentBaller;
            lastBallPoint = Vector3.zero;
        }
        else
        {
            nextBaller = myStrikerBallers[0];
            // In the long-pass training state, for one card id, the receiver is fixed to team A's
            // eleventh baller.
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && currentBaller.data.id == 90041)
            {
                nextBaller = PRIVORACoreGameManager.current.teamA.ballers[10];
            }
            Vector3 toGoal = new Vector3(0, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
            Vector3 straightAhead = new Vector3(nextBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
            float angle = Vector3.Angle(toGoal, straightAhead);
            float outLineZ = PRIVORACoreGameManager.current.getOutLineZ();
            //目标 //底线附近一点
            float otherTeamLineZ = Mathf.Abs(outLineZ) / outLineZ;
            // exp pushes the target past |outLineZ|: by 2 when the line is beyond 36, otherwise up
            // to 36. For example, outLineZ = -30 gives exp 3 and a target z of -33.
            float exp = 2f;
            if (Mathf.Abs(outLineZ) > 36)
            {
                exp = 2f;

            }
            else
            {
                exp = (36 - Mathf.Abs(outLineZ)) * 0.5f;
            }
            // The z gap is divided by cos(angle) to give the length along toGoal; a wider angle
            // gives a longer pass.
            float distance = Mathf.Abs((Mathf.Abs(outLineZ) + exp) * otherTeamLineZ - nextBaller.transform.position.z) / Mathf.Cos(angle * Mathf.Deg2Rad);
            // Example: a receiver at (15, 0, -10) with the goal at z -52.5 gives an angle of about
            // 19.4°, cos about 0.943 and a z gap of 23, so the distance is about 24.4 along
            // toGoal, landing near z = -33.
            lastBallPoint = nextBaller.transform.position + toGoal.normalized * distance;
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && currentBaller.data.id == 90041)
            {
                // The training override lands the ball 15 m above team B's eighth baller in z.
                lastBallPoint = new Vector3(0, 0, PRIVORACoreGameManager.current.teamB.ballers[7].transform.position.z + 15);
            }

            //当目标点超过门将位置时,直接传到人脚下

            if (Mathf.Abs(lastBallPoint.z) > Mathf.Abs(otherTeamGoalKeeper.transform.position.z))
            {
                lastBallPoint = nextBaller.transform.position;
            }
        }

        nextBaller_ = nextBaller;
        targetPos = lastBallPoint;
    }
}
