/*
 * Runs a goalkeeper's release of a ball held in the hands, during a goal throw or normal play. The
 * coroutine first walks the keeper forward, with the ball pinned to the avatar point, until he is
 * inside a randomised depth limit. It then picks a receiver through a weighted position roll with
 * fallbacks, plus an override when the opponent defends in the front court. The receiver's
 * distance selects one of three animator throw types, each with its own timed wait before release.
 * After passBall the match state returns to Normal, and after a short pause the keeper's
 * colliders, head IK and root motion are restored; stopThisAi undoes the same flags if the run is
 * cut short.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoalKeeperThrowBallAI : SingleMatchNoramlAI
{
    /// <summary>
    /// Pre-release waits in seconds, counted in game delta time: this one for throw type 1, the
    /// next for type 3 (the kick) and the last for type 2.
    /// </summary>
    public float slidwayWaitTime = 0.9f;
    public float kickofffrontWaitTime = 0.63f;
    public float groundballWaitTime = 0.37f;

    /// <summary>
    /// Reusable scratch list of teammates matching the rolled position; it is cleared before each
    /// selection.
    /// </summary>
    List<Baller> tempBallers1 = new List<Baller>();
    public GoalKeeperThrowBallAI()
        : base()
    {
        this.priority = AIPriority.Higher;
        ++this.level;
        this.ratio = 0.33f;
    }

    /// <summary>
    /// Runs only during a goal throw or normal play, on top of the base checks.
    /// </summary>
    protected override bool ready(Baller currentBaller)
    {
        return baseReady(currentBaller) &&
            (CoreGameManager.current.matchState == MatchState.GoalThrow ||
            CoreGameManager.current.matchState == MatchState.Normal);
    }

    /// <summary>
    /// Chosen only for a GoalKeeper that currently holds the ball in hand.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        if (goalKeeper != null && goalKeeper.isHoldBallByHand)
        {
            return true;
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        CoreGameManager.current.forceCloseShootCamera();
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        goalKeeper.setKeeperSideMoveAmountBool(false);
        goalKeeper.setBodyColliderEnabled(false);
        Football football = CoreGameManager.current.football;
        // Depth limit = half the field length − goal area width + a roll of 2 to 5, floored at 38.
        // For example, length 100, width 15 and a roll of 3 give 38.
        float holdLimitZ = UnityEngine.Random.Range(2f, 5f);
        holdLimitZ = GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth + holdLimitZ;
        float targetX = UnityEngine.Random.Range(-GM.current.field.GoalAreaLength / 2f, GM.current.field.GoalAreaLength / 2f);
        if (holdLimitZ < 38f)
        {
            holdLimitZ = 38f;
        }
        goalKeeper.isHeadIKEnabled = false;

        // While the keeper is deeper than the limit, the ball stays pinned to the avatar point.
        // Meanwhile the keeper walks at 80 percent of max speed toward a point on the side
        // opposite attackForward, at the random x chosen above.
        while (Mathf.Abs(currentBaller.transform.position.z) > holdLimitZ)
        {
            football.transform.position = goalKeeper.footballAvatarPosition;
            Vector3 target = new Vector3(targetX, 0f, (GM.current.field.Length / 2f - GM.current.field.GoalAreaWidth) * goalKeeper.team.attackForward.z * -1f);
            // Keeps the target at least 36 from the centre line and within 19 of the centre in x,
            // preserving the sign.
            if (Mathf.Abs(target.z) < 36f)
            {
                int sign = (int)(target.z / Mathf.Abs(target.z));
                target.z = 36 * sign;
            }
            if (Mathf.Abs(target.x) > 19f)
            {
                int sign = (int)(target.x / Mathf.Abs(target.x));
                target.x = 19 * sign;
            }
            goalKeeper.ForwardToWithVelocity(target, goalKeeper.getMaxVelocity() * 0.8f, target);
            yield return new WaitForEndOfFrame();
        }

        tempBallers1.Clear();
        // A roll of 0–9 picks strikers (10 percent), 10–49 defenders (40 percent) and 50–99
        // midfielders (50 percent).
        int positionRandom = UnityEngine.Random.Range(0, 100);
        CardPostionMini targetPosition = CardPostionMini.M;
        if (positionRandom < 10)
        {
            targetPosition = CardPostionMini.ST;
        }
        else if (positionRandom < 50)
        {
            targetPosition = CardPostionMini.B;
        }
        else
        {
            targetPosition = CardPostionMini.M;
        }
        // Starts at index 1, so ballers[0] is never a candidate.
        for (int i = 1; i < currentBaller.team.ballers.Length; i++)
        {
            Baller baller = currentBaller.team.ballers[i];
            if (baller.positionType == targetPosition)
            {
                tempBallers1.Add(baller);
            }
        }

        Baller receiver;
        if (tempBallers1.Count > 0)
        {
            Baller[] candidates = tempBallers1.ToArray();
            int index = CCMath.RandaomA_B(0, candidates.Length);
            receiver = candidates[index];
        }
        else
        {
            // Fallback: the midfielder or defender within 50 units with the highest holdGrade;
            // if none qualifies, the nearest teammate.
            receiver = currentBaller.team.ballers
                .Where(b => (b.positionType == CardPostionMini.M || b.positionType == CardPostionMini.B)
                    && b.disBetweenTwoPoints(currentBaller.transform.position, b.transform.position) < 50f)
                .OrderBy(b => b.gradeData.holdGrade)
                .LastOrDefault();
            // Second fallback: the nearest teammate other than the keeper; First needs at least
            // one other baller in the team.
            if (receiver == null)
            {
                receiver = currentBaller.team.ballers
                    .Where(b => b != currentBaller)
                    .OrderBy(b => b.disBetweenTwoPoints(currentBaller.transform.position, b.transform.position))
                    .First();
            }
        }

        // Against front-court defence, a farther pass can replace the choice. The candidates are
        // non-keepers farther from the own goal centre than the keeper and within 50 of him,
        // sorted by that distance; the farthest or second farthest is taken with even odds. With
        // fewer than two candidates, the earlier receiver stays.
        if (currentBaller.theOtherTeam.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt)
        {
            Vector3 teamMouthCenterOnGround = new Vector3(goalKeeper.team.goalmouthCenterPoint.x, 0f, goalKeeper.team.goalmouthCenterPoint.z);
            float distanseKeeperFromCenter = goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, teamMouthCenterOnGround);
            Baller[] farBallers = goalKeeper.team.ballers
                .Where(b => b.positionType != CardPostionMini.GK
                    && b.disBetweenTwoPoints(teamMouthCenterOnGround, b.transform.position) > distanseKeeperFromCenter
                    && b.disBetweenTwoPoints(goalKeeper.transform.position, b.transform.position) < 50f)
                .OrderBy(b => b.disBetweenTwoPoints(teamMouthCenterOnGround, b.transform.position))
                .ToArray();
            if (farBallers.Length >= 2)
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    receiver = farBallers[farBallers.Length - 1];
                }
                else
                {
                    receiver = farBallers[farBallers.Length - 2];
                }
            }
        }

        // A distance of 14 or more gives the kick (3), 7 up to 14 gives type 1 and anything under
        // 7 gives type 2, so 10 gives type 1.
        float distance = goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, receiver.transform.position);
        int throwAmount;
        if (distance >= 14f)
        {
            throwAmount = 3;
        }
        else if (distance >= 7f)
        {
            throwAmount = 1;
        }
        else
        {
            throwAmount = 2;
        }

        // After the throw, the keeper heads back to a spot 3 to goal-area-width units from where
        // he stands, toward the receiver, clamped afterwards.
        goalKeeper.dynamicFormationPosition = goalKeeper.transform.position
            + (receiver.transform.position - goalKeeper.transform.position).normalized * UnityEngine.Random.Range(3f, GM.current.field.GoalAreaWidth);
        goalKeeper.clampDynamicFormationPosition();
        this.isKickWhenExecute = true;
        this.onBeforeRealExecute(currentBaller, null);
        goalKeeper.setBodyColliderEnabled(false);
        goalKeeper.animator.SetLayerWeight(1, 0f);
        goalKeeper.isHeadIKEnabled = false;
        goalKeeper.lookTarget = receiver.transform;
        goalKeeper.setTempVelocity(Vector3.zero, 0f, 0f);
        // The keeper turns to the receiver at once, and root motion moves the body while the throw
        // animation chosen on the next line plays.
        goalKeeper.RotateToAtOnce(receiver.transform.position);
        goalKeeper.useRootMotionBySkill = true;
        goalKeeper.animator.SetInteger("GoalKeeperThrowAmount", throwAmount);
        CoreGameManager.current.stopKinetic();

        // Types 1 and 2 wait, then keep the ball pinned to the hand for 0.27 or 0.2 seconds before
        // hiding the avatar. The kick type hides the avatar first and lets the ball animator play
        // the kick.
        if (throwAmount == 1)
        {
            float waitTime = 0f;
            while (waitTime < slidwayWaitTime)
            {
                waitTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            float holdTime = 0f;
            while (holdTime < 0.27f)
            {
                holdTime += GM.current.deltaTime;
                football.transform.position = goalKeeper.footballAvatarPosition;
                yield return new WaitForEndOfFrame();
            }
            goalKeeper.hideFootballAvatar();
        }
        else if (throwAmount == 2)
        {
            float waitTime = 0f;
            while (waitTime < groundballWaitTime)
            {
                waitTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            float holdTime = 0f;
            while (holdTime < 0.2f)
            {
                holdTime += GM.current.deltaTime;
                football.transform.position = goalKeeper.footballAvatarPosition;
                yield return new WaitForEndOfFrame();
            }
            goalKeeper.hideFootballAvatar();
        }
        else
        {
            goalKeeper.hideFootballAvatar();
            CoreGameManager.current.footBallAnimatorController.playKeeperFootKickOff(currentBaller);
            float waitTime = 0f;
            while (waitTime < kickofffrontWaitTime)
            {
                waitTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // Range(1,3) gives 1 or 2, so each kick sound has an even chance.
            int kickSound = UnityEngine.Random.Range(1, 3);
            CMM.current.soundEffect.volume = 1f;
            if (kickSound == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
        }

        // The target is the receiver's position at release, not where he stood when chosen.
        Vector3 passTarget = receiver.transform.position;
        // Only the kick type started the ball animator, so only that type stops it before
        // passBall.
        if (throwAmount == 3)
        {
            CoreGameManager.current.footBallAnimatorController.stopAnimator();
        }
        goalKeeper.passBall(passTarget, receiver, PassType.Normal);
        // Setting Normal here ends a goal throw as soon as the ball is released.
        CoreGameManager.current.matchState = MatchState.Normal;

        // Restoration waits 0.35 seconds of game time after the pass.
        float afterPassTime = 0f;
        while (afterPassTime < 0.35f)
        {
            afterPassTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        goalKeeper.setBodyColliderEnabled(true);
        // -1 clears the throw type on the animator.
        goalKeeper.animator.SetInteger("GoalKeeperThrowAmount", -1);
        currentBaller.lookTarget = CoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.setBodyColliderEnabled(true);
        goalKeeper.useRootMotionBySkill = false;
        goalKeeper.resetTempVelocity(0f, 0f);
        goalKeeper.ForwardToWithVelocity(goalKeeper.dynamicFormationPosition, goalKeeper.getMaxVelocity() * 0.8f, football.transform.position);
    }

    /// <summary>
    /// Undoes the flags that execute changes if the run is interrupted, hiding the ball avatar
    /// whichever stage was reached.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        currentBaller.lookTarget = CoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;
        goalKeeper.hideFootballAvatar();
        goalKeeper.setBodyColliderEnabled(true);
        goalKeeper.animator.SetInteger("GoalKeeperThrowAmount", -1);
        goalKeeper.useRootMotionBySkill = false;
        goalKeeper.resetTempVelocity(0f, 0f);
    }
}
