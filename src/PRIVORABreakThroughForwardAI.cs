/*
 * Makes the team's chosen defender chase whoever last held the ball. think rejects goalkeeper
 * holders and records the holder when this baller is the best defender. execute builds a target
 * point from that holder, this baller's lane and the ball's x, moves toward it, charges energy,
 * and restores the collider and follow flag after the frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class PRIVORABreakThroughForwardAI : PRIVORADefenseAI
{
    /// <summary>
    /// Chase target set by think; execute stops at once if it is null.
    /// </summary>
    protected PRIVORABaller lastDefinder_;
    protected float sqr_min_distance = 500;
    /// <summary>
    /// Gap kept in front of the target along z when this baller is already past it.
    /// </summary>
    protected float twoballers_min_distance = 5f;
    protected float twoballers_max_distance = float.MaxValue;
    protected float mMinDistance_ = 1;//m
    protected float mMaxDistance_ = float.MaxValue;//m

    public PRIVORABreakThroughForwardAI() : base()
    {
        this.level += 10;
        this.ratio = 0.6f;
        this.type = DFCAIType.Basis;
        this.priority = DFCAIPriority.HighesetHigher;
        this.colorButton = 0;
        this.sqrDitanceOfExecutingAnimation = 0.04f;
    }

    protected override bool think(PRIVORABaller currentBaller)
    {

        if (PRIVORACoreGameManager.current.lastHoldingBaller == null)
            return false;
        if (PRIVORACoreGameManager.current.lastHoldingBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
            return false;
        var lastHolding = PRIVORACoreGameManager.current.lastHoldingBaller;
        // With no defender on the holder yet, the team reselects before the best-defender check
        // below.
        if (lastHolding.lastDefenseBaller == null)
            currentBaller.team.reselectDefinder();
        if (currentBaller.team.myTeamBestDefender != currentBaller)
            return false;
        currentBaller.team.selectedDefinder = currentBaller;
        lastDefinder_ = lastHolding;
        return true;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        if (currentBaller.stopTickMoveTo)
            currentBaller.stopTickMoveTo = false;

        // The collider stays off for this frame; both the normal end and stopThisAi turn it back
        // on.
        currentBaller.setBodyColliderEnabled(false);
        var football = PRIVORACoreGameManager.current.football;
        if (lastDefinder_ == null)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        PRIVORABaller defender = lastDefinder_;
        currentBaller.isFollowDefense = true;
        var speed = currentBaller.getMaxVelocity();
        var movePos = lastDefinder_.transform.position;
        var isRecalc = false;// 谁跑的更快的问题
        // Ahead of the target along its attack direction: aim at the target's x,
        // twoballers_min_distance in front of it. E.g. target z 10, own z 20, forward +1: distance
        // 5, z becomes 15.
        if (currentBaller.transform.position.z * defender.team.attackForward.z > defender.transform.position.z * defender.team.attackForward.z)
        {
            var distance = Mathf.Abs(currentBaller.transform.position.z - defender.transform.position.z) - twoballers_min_distance;
            var z = currentBaller.transform.position.z;
            if (distance < 0) distance = 0;
            if (defender.team.attackForward.z > 0)
                z -= distance;
            else
                z += distance;
            movePos = new Vector3(defender.transform.position.x, currentBaller.transform.position.y, z);
            isRecalc = true;
        }
        // 确定X轴
        if (currentBaller.AttackScopeAISameCount == -99)
        {
            // -99 marks an uncomputed lane: count teammates with the same card position, sorted by
            // table x, and store this baller's index among them.
            var list = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();
            currentBaller.AttackScopeAISameCount = list.Length;
            for (int i = 0; i < list.Length; i++)
                if (currentBaller.tableFormationPosition.x == list[i].tableFormationPosition.x)
                {
                    currentBaller.AttackScopeAISortNumber = i;
                    break;
                }
        }
        float Left = 0, Right = 0;
        var length = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / (currentBaller.AttackScopeAISameCount);
        Left = currentBaller.scopeOfActivities.X1 + length * currentBaller.AttackScopeAISortNumber;
        Right = currentBaller.scopeOfActivities.X1 + length * (currentBaller.AttackScopeAISortNumber + 1);
        // Split the activity range into equal lanes and place tableX in this baller's lane by the
        // ball's x across the 68-wide pitch, mirrored by attack direction; ball x 0 gives the lane
        // middle, ball x 34 with forward +1 gives Right.
        var tableX = Left + (Right - Left) * Mathf.Abs(football.transform.position.x + 34f * currentBaller.team.attackForward.z) / (2 * 34);

        tableX = Mathf.Max(tableX, -34);
        tableX = Mathf.Min(tableX, 34);
        var offsetX = 5;
        var newPos = movePos;
        // Keep the target within 5 of tableX on x.
        if (movePos.x > tableX + offsetX)
            newPos.x = tableX + offsetX;
        else if (movePos.x < tableX - offsetX)
            newPos.x = tableX - offsetX;
        else
            newPos.x = movePos.x;
        movePos = newPos;
        // Within 4.2 of the target, drop the lane logic and head straight for it.
        if (lastDefinder_ != null && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinder_.transform.position) < 4.2f)
            movePos = (lastDefinder_.transform).position;
        // Nudge a near-zero move by 1 on x; when recalculated, cap speed at that short distance.
        if (Vector3.Distance(currentBaller.transform.position, movePos) < 0.1f)
        {
            movePos = new Vector3(movePos.x + 1, movePos.y, movePos.z);
            var tempMoveDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, movePos);
            if (isRecalc && tempMoveDistance < speed)
                speed = tempMoveDistance;
        }
        // In the long-pass training state with these two data ids, this baller runs straight to z
        // 46 at its current x.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall&& currentBaller.data.id == 90067&& PRIVORACoreGameManager.current.possessingBaller != null && PRIVORACoreGameManager.current.possessingBaller.data.id == 90041)
        {
            movePos = new Vector3(currentBaller.transform.position.x,0,46f);
        }
        currentBaller.ForwardTo(movePos, speed, movePos);


        ConsumeEnergy(lastDefinder_, currentBaller);

        float timeBrokeAgo = 1f;
        // When chasing from behind and more than 1 s after the last mark, flag this baller as the
        // team's catch-up runner and restamp the time.
        if (!isRecalc && currentBaller.team.lastCantCatchUpTime < Time.time - timeBrokeAgo)
        {
            currentBaller.team.resetCanCatchUp();
            currentBaller.isCanCatchUp = true;
            currentBaller.team.lastCantCatchUpTime = Time.time;
        }
        yield return new WaitForEndOfFrame();
        currentBaller.isFollowDefense = false;
        currentBaller.setBodyColliderEnabled(true);
    }

    /// <summary>
    /// Energy cost per call is a quadratic in speed/10000 times a step factor, scaled by 2700 over
    /// time factor times target frame rate; speed 10000, steps 0, factor 1 and 30 fps give 1.0 ×
    /// 0.33 × 90 = 29.7.
    /// </summary>
    protected virtual void ConsumeEnergy(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        bool isSelectedDefinder = false;
        float a = -0.666f,
         b = 1.499f,
         c = 0.167f,
         d = 0.33f,
        e = 0.007f;
        float currentTime = PRIVORACoreGameManager.current.getTimeDynamicFactor();
        int targetFrame = Application.targetFrameRate;
        var onlySpeed = currentBaller.dataRevise.speed;
        var stepNum = currentBaller.data.steps;
        if (stepNum == -99)
            stepNum = 0;
        float consumePower = (a * Mathf.Pow(onlySpeed / 10000f, 2) + b * (onlySpeed / 10000f) + c) * (d + e * stepNum) * (2700 / (currentTime * targetFrame));
        currentBaller.consumeEnergy(consumePower, isSelectedDefinder);
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.isFollowDefense = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
