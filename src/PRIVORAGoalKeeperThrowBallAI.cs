/*
 * Drives a goalkeeper who holds the ball in his hands, during a goal throw or normal play, out
 * toward the edge of his goal area, then picks a teammate, plays one of three release animations
 * and passes the ball to that teammate. ready gates on match state and think gates on the keeper
 * holding the ball. execute runs the whole sequence as a coroutine, and stopThisAi puts back the
 * animator, collider and head-look state if the behaviour is cut off. generateNextBaller sorts
 * outfield teammates into a midfield list and a back list, and those lists are shared instance
 * fields that each call clears before refilling.
 */
using UnityEngine;
using System.Collections;
using UniLinq;
using System.Collections.Generic;

public class PRIVORAGoalKeeperThrowBallAI : PRIVORASingleMatchNoramlAI
{
    /// <summary>
    /// Seconds the animation plays before the ball starts following the hand avatar in the
    /// throwAmount 1 branch, counted with CMM.current.deltaTime.
    /// </summary>
    public float slidwayWaitTime = 0.9f;
    /// <summary>
    /// Seconds waited after the keeper's kick animation starts in the throwAmount 3 branch, before
    /// a kick sound plays and the pass is made.
    /// </summary>
    public float kickofffrontWaitTime = 0.63f;
    /// <summary>
    /// Seconds waited in the throwAmount 2 branch before the ball follows the hand avatar for a
    /// further 0.2 s.
    /// </summary>
    public float groundballWaitTime = 0.37f;

    List<PRIVORABaller> tempBallers1 = new List<PRIVORABaller>();

    /// <summary>
    /// One cached yield instruction is reused by every loop in execute, so no new one is created
    /// each frame.
    /// </summary>
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    /// <summary>
    /// Adds one to the inherited level instead of setting it, and raises the priority to Higher.
    /// </summary>
    public PRIVORAGoalKeeperThrowBallAI()
    {
        priority = DFCAIPriority.Higher;
        level++;
        ratio = 0.33f;
    }

    /// <summary>
    /// The base readiness check must pass, and play must be in either a goal throw or the normal
    /// state.
    /// </summary>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return baseReady(currentBaller) && (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalThrow || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal);
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        // A baller that is not a goalkeeper casts to null, so think returns false for it.
        PRIVORAGoalKeeper gk = currentBaller as PRIVORAGoalKeeper;
        if (gk!=null&&gk.isHoldBallByHand)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Midfield candidates (LM, CM, RM) and back candidates (LB, CB, RB, CDM) for the throw,
    /// refilled on each generateNextBaller call.
    /// </summary>
    List<PRIVORABaller> mBallers = new List<PRIVORABaller>();
    List<PRIVORABaller> bBallers = new List<PRIVORABaller>();

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.forceCloseShootCamera();
        PRIVORAGoalKeeper gk_ = currentBaller as PRIVORAGoalKeeper;
        gk_.setKeeperSideMoveAmountBool(false);
        gk_.setBodyColliderEnabled(false);
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        // The target line is half the field length minus the goal area width plus 2 to 5. For
        // example, a length of 105 and a width of 5.5 with a random 3 give 52.5 - 5.5 + 3 = 50,
        // and any result below 38 is raised to 38.
        var _x = UnityEngine.Random.Range(2f, 5f);
        _x = DFCGM.current.field.Length * 0.5f - DFCGM.current.field.GoalAreaWidth + _x;
        float _z = UnityEngine.Random.Range(-DFCGM.current.field.GoalAreaLength / 2f, DFCGM.current.field.GoalAreaLength / 2f);
        if (_x < 38f)
        {
            _x = 38f;
        }
        gk_.isHeadIKEnabled = false;
        // The keeper walks while his distance from the centre line along z is greater than the
        // target line, and the ball is pinned to his hand avatar on each frame. The walk target
        // sits 2 to 5 units inside the target line, so he crosses it.
        while (Mathf.Abs(currentBaller.transform.position.z) > _x)
        {
            ball.transform.position = gk_.footballAvatarPosition;
            // The random _z becomes the x coordinate, and z is placed on the keeper's own half by
            // negating his team's attack direction.
            Vector3 posT = new Vector3(_z, 0, (DFCGM.current.field.Length / 2f - DFCGM.current.field.GoalAreaWidth) * gk_.team.attackForward.z * -1f);
            // A target closer than 36 to the centre line is pushed out to 36, and the lateral
            // offset is capped at 19 on either side.
            if (Mathf.Abs(posT.z) < 36f)
            {
                int zSign = (int)(posT.z / Mathf.Abs(posT.z));
                posT.z = 36 * zSign;
            }
            if (Mathf.Abs(posT.x) > 19f)
            {
                int xSign = (int)(posT.x / Mathf.Abs(posT.x));
                posT.x = 19 * xSign;
            }
            gk_.ForwardToWithVelocity(posT, gk_.getMaxVelocity() * .8f, posT);
            yield return waitForEndOfFrame;
        }
        // The pass distance picks the animation. At 14 or more it is a kick (3), from 7 up to 14
        // it is 1, and below 7 it is 2. A distance of 10 therefore gives 1.
        var nextBaller = generateNextBaller(gk_);
        var distance = gk_.disBetweenTwoPoints(gk_.transform.position, nextBaller.transform.position);
        int throwAmount;
        if (distance >= 14)
        {
            throwAmount = 3;
        }
        else if (distance >= 7)
        {
            throwAmount = 1;
        }
        else
        {
            throwAmount = 2;
        }
        // After the throw the keeper returns to a point between 3 and GoalAreaWidth along the line
        // toward the receiver, clamped by clampDynamicFormationPosition.
        gk_.dynamicFormationPosition = gk_.transform.position + (nextBaller.transform.position - gk_.transform.position).normalized * UnityEngine.Random.Range(3f, DFCGM.current.field.GoalAreaWidth);
        gk_.clampDynamicFormationPosition();
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, null);
        gk_.setBodyColliderEnabled(false);
        gk_.animator.SetLayerWeight(1, 0f);
        gk_.isHeadIKEnabled = false;
        gk_.lookTarget = nextBaller.transform;

        // Velocity is cleared and the keeper turns instantly, so the root-motion release animation
        // starts facing the receiver.
        gk_.setTempVelocity(Vector3.zero, 0, 0);
        gk_.RotateToAtOnce(nextBaller.transform.position);
        gk_.useRootMotionBySkill = true;
        // This animator value selects the release animation. It is set back to -1 after the pass
        // and in stopThisAi.
        gk_.animator.SetInteger("GoalKeeperThrowAmount", throwAmount);
        PRIVORACoreGameManager.current.stopKinetic();
        // The animation runs for slidwayWaitTime with the ball left where it is, then the ball
        // follows the hand for 0.27 s before the avatar is hidden.
        if (throwAmount == 1)
        {
            float time1 = 0;
            while (time1 < slidwayWaitTime)
            {
                time1 += CMM.current.deltaTime;
                yield return waitForEndOfFrame;
            }
            float time2 = 0;
            while (time2 < 0.27f)
            {
                time2 += CMM.current.deltaTime;
                ball.transform.position = gk_.footballAvatarPosition;
                yield return waitForEndOfFrame;
            }
            gk_.hideFootballAvatar();
        }
        else if (throwAmount == 2)
        {
            float time2 = 0;
            while (time2 < groundballWaitTime)
            {
                time2 += CMM.current.deltaTime;
                yield return waitForEndOfFrame;
            }
            float time1 = 0;
            while (time1 < 0.2f)
            {
                time1 += CMM.current.deltaTime;
                ball.transform.position = gk_.footballAvatarPosition;
                yield return waitForEndOfFrame;
            }
            gk_.hideFootballAvatar();
        }
        else
        {
            // In the kick branch the hand avatar is hidden at once and the football animator plays
            // the kick-off. Random.Range(1, 3) returns 1 or 2, so each kick sound has an equal
            // chance.
            gk_.hideFootballAvatar();
            PRIVORACoreGameManager.current.footBallAnimatorController.playKeeperFootKickOff(currentBaller);

            float time1 = 0;
            while (time1 < kickofffrontWaitTime)
            {
                time1 += CMM.current.deltaTime;
                yield return waitForEndOfFrame;
            }
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
        }
        var nextPoint = nextBaller.transform.position;
        if (throwAmount == 3)
        {
            // The football animator is stopped before passBall, but only in the kick branch,
            // because only that branch started it.
            PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        }
        gk_.passBall(nextPoint, nextBaller, PRIVORAPassType.Normal);
        PRIVORACoreGameManager.current.football.realShootStarting = false;
        // Setting the state to Normal ends the goal throw, so ready keeps accepting this behaviour
        // only while play stays normal.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        // The colliders and animator parameter stay as they are for 0.35 s after the pass before
        // they are restored.
        float time = 0;
        while (time < 0.35f)
        {
            time += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }
        gk_.setBodyColliderEnabled(true);
        gk_.animator.SetInteger("GoalKeeperThrowAmount", -1);
        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.setBodyColliderEnabled(true);
        gk_.useRootMotionBySkill = false;
        gk_.resetTempVelocity();
        // The keeper walks back to the stored return point while facing the ball.
        gk_.ForwardToWithVelocity(gk_.dynamicFormationPosition, gk_.getMaxVelocity() * .8f, ball.transform.position);
    }

    protected PRIVORABaller generateNextBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller result = null;
        tempBallers1.Clear();
        mBallers.Clear();
        bBallers.Clear();
        // Rand_ is the percent chance of passing to midfield. Stance gives 50, FrontCourt 70 and
        // Bus 30, and any other defence tactic keeps 50.
        int Rand_ = 50;
        if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Stance)
        {
            Rand_ = 50;

        }
        if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
        {
            Rand_ = 70;
        }
        if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Bus)
        {
            Rand_ = 30;
        }
        // For left-sided attack tactics the keeper at the negative-z end takes teammates with x <
        // 0 and at the other end those with x > 0. The right-sided block mirrors this, and indices
        // start at 1 so ballers[0] is never considered.
        if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead)
        {
            for (int j = 1; j < currentBaller.team.ballers.Length; j++)
            {
                PRIVORABaller b = currentBaller.team.ballers[j];
                if (currentBaller.transform.position.z < 0)
                {
                    if (b.transform.position.x < 0)
                    {
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LM || b.formationPosInfo.cardPosition == PRIVORACardPostion.CM || b.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                            mBallers.Add(b);
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CB || b.formationPosInfo.cardPosition == PRIVORACardPostion.RB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                            bBallers.Add(b);
                    }
                }
                else
                {
                    if (b.transform.position.x > 0)
                    {
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LM || b.formationPosInfo.cardPosition == PRIVORACardPostion.CM || b.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                            mBallers.Add(b);
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CB || b.formationPosInfo.cardPosition == PRIVORACardPostion.RB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                            bBallers.Add(b);
                    }
                }
            }
        }
        if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
        {
            for (int j = 1; j < currentBaller.team.ballers.Length; j++)
            {
                PRIVORABaller b = currentBaller.team.ballers[j];
                if (currentBaller.transform.position.z < 0)
                {
                    if (b.transform.position.x > 0)
                    {
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LM || b.formationPosInfo.cardPosition == PRIVORACardPostion.CM || b.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                            mBallers.Add(b);
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CB || b.formationPosInfo.cardPosition == PRIVORACardPostion.RB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                            bBallers.Add(b);
                    }
                }
                else
                {
                    if (b.transform.position.x < 0)
                    {
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LM || b.formationPosInfo.cardPosition == PRIVORACardPostion.CM || b.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                            mBallers.Add(b);
                        if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CB || b.formationPosInfo.cardPosition == PRIVORACardPostion.RB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                            bBallers.Add(b);
                    }
                }
            }
        }
        // These tactics consider every teammate from index 1 regardless of side. An attack tactic
        // in none of the three groups leaves both lists empty.
        if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LongPass || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.Middle)
        {
            for (int j = 1; j < currentBaller.team.ballers.Length; j++)
            {
                PRIVORABaller b = currentBaller.team.ballers[j];
                if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LM || b.formationPosInfo.cardPosition == PRIVORACardPostion.CM || b.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                    mBallers.Add(b);
                if (b.formationPosInfo.cardPosition == PRIVORACardPostion.LB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CB || b.formationPosInfo.cardPosition == PRIVORACardPostion.RB || b.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                    bBallers.Add(b);
            }
        }
        if (UnityEngine.Random.Range(0, 100) < Rand_)//概率传中场
        {//传中场
            result = getMaxHPBaller(mBallers);
        }
        else//传后场
        {//后场
            result = getMaxHPBaller(bBallers);
        }
        // If the chosen list was empty, a random teammate is picked. The int Random.Range excludes
        // its maximum, so the index runs from 1 to Length - 1.
        if (result == null)
        {
            int randomInt = UnityEngine.Random.Range(1, currentBaller.team.ballers.Length);
            result = currentBaller.team.ballers[randomInt];
        }
        return result;
    }


    /// <summary>
    /// Sorts the candidates by hpValue, highest first. With two or more it returns the top one 90%
    /// of the time and the second 10% of the time, with one candidate it returns that one, and with
    /// none it returns null.
    /// </summary>
    private PRIVORABaller getMaxHPBaller(List<PRIVORABaller> tBallers)
    {
        PRIVORABaller result = null;
        if (tBallers.Count > 0)
        {
            var tempBallers = tBallers.OrderByDescending(a => a.hpValue).ToArray<PRIVORABaller>();

            if (tempBallers.Length >= 2)
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    result = tempBallers[0];
                }
                else
                {
                    result = tempBallers[1];
                }

            }
            else
            {
                result = tempBallers[0];
            }

        }
        return result;
    }


    /// <summary>
    /// Restores head-look, hand avatar, colliders, the animator parameter, root motion and velocity
    /// when the behaviour is interrupted, the same reset that execute performs after a completed
    /// pass.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        PRIVORAGoalKeeper gk_ = currentBaller as PRIVORAGoalKeeper;

        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;
        gk_.hideFootballAvatar();
        gk_.setBodyColliderEnabled(true);
        gk_.animator.SetInteger("GoalKeeperThrowAmount", -1);
        gk_.useRootMotionBySkill = false;
        gk_.resetTempVelocity();
    }
}
