/*
 * Runs the block-tackle exchange between a dribbler and a defender, plus the breakthrough and
 * auto-steal AIs. BlockTackleAI starts after DribblingAI has stopped and left isDribblingThinkOK
 * and a blockTackleRandomNumber on the baller. It places the ball in front of the dribbler and
 * rolls a chance built from attribute ratios. On success the defender plays one of the
 * BlockTackleUnionReceiveAI variants, which differ only in level, ratio, animation state and hold
 * time; on failure the defender's BreakThroughGrabAI is marked ready. BreakThroughAI fires when
 * the attacker stands in front of an opponent, within 30 degrees of its facing, and sends the ball
 * diagonally past that side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockTackleAI : DribblingAI
{
    [SerializeField]
    protected const string stringL = "L";
    [SerializeField]
    protected const string stringR = "R";
    [SerializeField]
    protected const float distanseLimit1 = 5f;
    [SerializeField]
    protected const float distanseLimit2 = 3.5f;
    [SerializeField]
    protected const float distanseLimit3 = 0.5f;
    [SerializeField]
    protected const float distanseLimit4 = 5f;
    [SerializeField]
    protected const float distanseLimit5 = 2f;
    [SerializeField]
    protected const float distanseLimit20 = 20f;
    [SerializeField]
    protected const float angleLimit = 60f;

    /// <summary>
    /// Holds the baller's blockTackleNum as it was on entry, before the increment;
    /// DribblingSuccessRate uses it to pick the attempt factor.
    /// </summary>
    [SerializeField]
    protected int loopNum;
    [SerializeField]
    protected Baller defenderBaller;
    [SerializeField]
    protected Baller corePersionBaller;
    [SerializeField]
    protected string stateName;
    [SerializeField]
    protected string ballStateName;
    [SerializeField]
    protected float delayTime;
    [SerializeField]
    protected bool isLastPlayLeftAnimation;

    /// <summary>
    /// Runs after the DribblingAI constructor, so ratio becomes 0.132 + 0.1 = 0.232, while level
    /// keeps DribblingAI's increment.
    /// </summary>
    public BlockTackleAI()
    {
        this.ratio = this.ratio + 0.1f;
    }

    /// <summary>
    /// Matches the hand-off that DribblingAI leaves when it stops for a block tackle:
    /// isDribblingThinkOK set and the random number equal to 1. DribblingAI draws that number with
    /// Random.Range(1, 7), so it lies between 1 and 6.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 1;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        this.resetPrams();
        // The number is read before the flags are cleared just below, because clearing sets
        // blockTackleRandomNumber to 0 and the choice of receive AI later depends on it.
        int number = currentBaller.blockTackleRandomNumber;
        if (currentBaller.isDribblingThinkOK == true)
        {
            currentBaller.isDribblingThinkOK = false;
            currentBaller.blockTackleRandomNumber = 0;
        }

        // The defender and the optional supporting baller come from the dribbler's last recorded
        // defense. With no defender there is nothing to block, so the coroutine ends before any
        // counter changes.
        this.defenderBaller = currentBaller.lastDefenseBaller;
        this.corePersionBaller = currentBaller.lastCorePersionBaller;
        if (this.defenderBaller == null)
        {
            yield break;
        }

        // Both z positions are multiplied by the attack direction so the test works for either
        // team. Example: attackForward.z = -1, dribbler z = -30, defender z = -25 gives 30 > 25,
        // so the block is skipped.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > defenderBaller.transform.position.z * currentBaller.team.attackForward.z)
        {
            // 已经超过后卫了
            yield break;
        }

        // The first block on a defender sees 0 here. DribblingAI resets blockTackleNum to 0 when a
        // different defender engages, and canBlockTackle refuses once the count is above 1 against
        // the same remembered defender.
        this.loopNum = currentBaller.blockTackleNum;
        currentBaller.blockTackleNum++;

        // Can trigger the single-pole passive skill when no opponent other than their goalkeeper
        // is ahead of the dribbler.
        this.exePassive(currentBaller);
        Football football = CoreGameManager.current.football;
        this.targetPos = this.getTarget(currentBaller);
        bool kickBall = false;
        // The roll happens before any animation plays, so the outcome is fixed for the whole
        // exchange. kickBall true lets the defender play an obstruct reaction; false queues the
        // defender's grab after the wait.
        float successRate = this.DribblingSuccessRate(currentBaller, this.defenderBaller, this.corePersionBaller, this.loopNum);
        if (CCMath.Randaom100Percent() < successRate)
        {
            kickBall = true;
        }

        // The ball is placed before setParams turns the dribbler, so its 0.8 unit offset follows
        // the facing the dribbler had on entry.
        this.setFootballPosition(currentBaller, football);
        this.setParams(currentBaller, this.defenderBaller);

        // On a successful roll, the captured number 1 to 6 picks which receive variant the
        // defender tries to run. Any other value, or a failed roll, starts no receive AI here.
        if (currentBaller.isShowBlockTackleUnionReceiveAI(this.defenderBaller) && kickBall)
        {
            if (number == 1)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackleUnionReceiveAI>(null);
            }
            else if (number == 2)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackle2UnionReceiveAI>(null);
            }
            else if (number == 3)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackle3UnionReceiveAI>(null);
            }
            else if (number == 4)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackle4UnionReceiveAI>(null);
            }
            else if (number == 5)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackle5UnionReceiveAI>(null);
            }
            else if (number == 6)
            {
                this.defenderBaller.tryInvokingReceiveAI<BlockTackle6UnionReceiveAI>(null);
            }
        }

        // Velocity is zeroed before the flick state plays. Update(0) evaluates the animator at
        // once, so the new state applies in this frame.
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(this.stateName, 0, 0);
        currentBaller.animator.Update(0);
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, this.ballStateName);
        float timePass = 0;
        // Waits for delayTime, the hit time plus the ending wait from setParams. Losing
        // possession, stopAI or a non-normal game aborts the wait. The dribbler is then forced
        // into Run6ForWaiting, because this class's stopThisAi does not reset the animator, and
        // neither the energy charge nor the grab is applied.
        while (timePass < this.delayTime)
        {
            timePass = timePass + GM.current.deltaTime;
            if (currentBaller.stopAI == true || currentBaller != CoreGameManager.current.possessingBaller || CoreGameManager.current.notNormalGame() == true)
            {
                currentBaller.animator.Play("Run6ForWaiting");
                currentBaller.animator.Update(0);
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Energy for the clash is charged only when the full wait completes.
        this.ConsumeEnergyConflict(currentBaller);
        this.delayTime = 0f;

        // A failed roll hands the contest to the defender through exeGrab, which subclasses can
        // override.
        if (kickBall == false)
        {
            this.exeGrab(currentBaller, defenderBaller);
        }

        this.stopThisAi(currentBaller);

        // Tutorial hook. When every condition in the chain holds, it closes one guide step,
        // freezes the game with setTimeScale(0) and opens the follow-up guide dialog. The && chain
        // checks the defender for null before reading its data.
        if (CoreGameManager.current.yongCupGuideState == true &&
            CoreGameManager.current.playMode == PlayMode.HalfAutoPlay &&
            GM.current.playerClub.cupYoung == 1 &&
            GM.current.playerClub.needGuide(608) == false &&
            (this.defenderBaller != null && this.defenderBaller.data.id == 210) &&
            this.defenderBaller.data.skills[0].skillType == 3 &&
            this.defenderBaller.data.activeSkillPoints <= this.defenderBaller.team.data.points &&
            CoreGameManager.current.joystickButtons.isSkillButtonOK() == true &&
            this.defenderBaller.data.skills[0].tapAICondition.ready(this.defenderBaller, this.defenderBaller.findSkillAI(), null) == true)
        {
            GM.current.playerClub.closeGuide(608);
            CoreGameManager.current.setTimeScale(0f);
            CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[1] { 609 });
        }
    }

    /// <summary>
    /// Only marks the defender's BreakThroughGrabAI as ReadyForExecuting through exeActionAI, and
    /// leaves it alone if it is already executing; nothing here runs it directly.
    /// </summary>
    protected virtual void exeGrab(Baller currentBaller, Baller defender)
    {
        this.exeActionAI(defender, typeof(BreakThroughGrabAI).ToString());
    }

    protected virtual void setParams(Baller currentBaller, Baller defender)
    {
        // Turns the dribbler at once toward a point on the opponent goal line at the dribbler's
        // own x, so the dribbler faces straight along the pitch. The side test below is taken
        // after this turn.
        Vector3 pos = new Vector3(currentBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentBaller.TurnToAtOnce(pos);
        // A positive local x, meaning the defender is on the dribbler's right after the turn,
        // selects the L suffix and FlickBallL; zero or negative selects R.
        bool isLeft = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0;
        float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defender.transform.position);
        param = AnimatorParam.BlockTacleFlickBall;
        this.stateName = isLeft ? (param.stateName + stringL) : (param.stateName + stringR);

        // delayTime is how long execute waits before it resolves the clash. Example: hitTime 0.5
        // and waitingTimeWhenEnding 0.3 give a hold of 0.8.
        this.delayTime = this.param.hitTime + this.param.waitingTimeWhenEnding;
        this.ballStateName = isLeft ? "FlickBallL" : "FlickBallR";
    }

    private void setFootballPosition(Baller currentBaller, Football football)
    {
        Vector3 pos = currentBaller.transform.TransformPoint(Vector3.forward * 0.8f);
        // Only the height is replaced, so the ball sits at 0.11 whatever the dribbler's y is.
        pos = new Vector3(pos.x, 0.11f, pos.z);
        football.transform.position = pos; ;
    }

    /// <summary>
    /// Returns the rate that execute compares with its random roll to set kickBall. The rate is
    /// (0.25 + SkillCorrectionRate) times an attempt factor, scaled up by the dribbler's
    /// skillPassPer and down by the defender's skillStealsPer, both read as percentages. number 1
    /// uses 0.15, number 2 uses 0.4, and every other value, including 0 on a first block, uses 1.
    /// Example: correction 0, skillPassPer 20, skillStealsPer 0, number 2 gives 0.25 × 0.4 × 1.2 =
    /// 0.12.
    /// </summary>
    protected float DribblingSuccessRate(Baller currentBaller, Baller defender, Baller corePersionBaller, int number)
    {
        float baseRate = 0.25f;
        float firstAttemptFactor = 0.15f;
        float secondAttemptFactor = 0.4f;
        float laterAttemptFactor = 1f;

        float skillPassPer = currentBaller.data.skillPassPer / 100f;
        float skillCorrectionRate = this.SkillCorrectionRate(currentBaller, defender, corePersionBaller);
        float skillStealsPer = defender.data.skillStealsPer / 100f;

        float rate = 0;
        if (number == 1)
        {
            rate = (baseRate + skillCorrectionRate) * firstAttemptFactor * (1 + skillPassPer) / (1 + skillStealsPer);
        }
        else if (number == 2)
        {
            rate = (baseRate + skillCorrectionRate) * secondAttemptFactor * (1 + skillPassPer) / (1 + skillStealsPer);
        }
        else
        {
            rate = (baseRate + skillCorrectionRate) * laterAttemptFactor * (1 + skillPassPer) / (1 + skillStealsPer);
        }

        // Negative results become 0; no upper clamp is applied.
        rate = Mathf.Max(rate, 0);
        return rate;
    }

    /// <summary>
    /// Turns the ratio of the dribbler's dribbling to the defender's tackle into a correction
    /// between -0.75 and 0.75: the ratio is capped at 4, shifted by 1 and scaled by 0.25. A
    /// supporting baller adds 15% of its own tackle to the defender's side of the ratio, but the
    /// branch choice still compares dribbling with the defender's tackle alone. A null defender
    /// gives 0.
    /// </summary>
    protected float SkillCorrectionRate(Baller currentBaller, Baller defender, Baller corePersionBaller)
    {
        float limit = 4f;
        float rate = 0.25f;
        if (defender == null)
        {
            return 0;
        }
        else
        {
            float ballerSteal = defender.dataRevise.tackle;
            if (corePersionBaller != null)
            {
                float coefficientTackle = 0.15f;
                float tackle = corePersionBaller.dataRevise.tackle * coefficientTackle;
                // Example with support: a supporting tackle of 40 adds 6, so dribbling 90 against
                // tackle 29 gives (min(90 / 36, 4) - 1) × 0.25 = 0.375.
                return (currentBaller.dataRevise.dribbling < ballerSteal) ? (Mathf.Max((ballerSteal + tackle) / (currentBaller.dataRevise.dribbling + 1) * -1f, limit * -1f) + 1) * rate : (Mathf.Min(currentBaller.dataRevise.dribbling / (ballerSteal + tackle + 1), limit) - 1) * rate;
            }
            else
            {
                // Example without support: dribbling 50 against tackle 80 gives (max(-80 / 51, -4)
                // + 1) × 0.25 ≈ -0.14, and dribbling 90 against tackle 29 gives (min(90 / 30, 4) -
                // 1) × 0.25 = 0.5.
                return (currentBaller.dataRevise.dribbling < ballerSteal) ? (Mathf.Max(ballerSteal / (currentBaller.dataRevise.dribbling + 1) * -1f, limit * -1f) + 1) * rate : (Mathf.Min(currentBaller.dataRevise.dribbling / (ballerSteal + 1), limit) - 1) * rate;
            }
        }
    }

    /// <summary>
    /// Clears root motion and the temporary velocity and stops the ball animator. It replaces
    /// DribblingAI's cleanup, so the dribbling timers and lastExitDribblingAITime are not touched
    /// when this AI stops.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
    }

    /// <summary>
    /// Clears the defender and the count left by a previous run. corePersionBaller, the state names
    /// and delayTime are assigned again later in execute.
    /// </summary>
    void resetPrams()
    {
        this.defenderBaller = null;
        this.loopNum = 0;
    }
}

/// <summary>
/// Each variant's constructor runs BlockTackleUnionReceiveAI's constructor first. Level therefore
/// ends two above UnionReceiveAI's, and the ratio, state and hold time set there are overwritten.
/// Variant 2 plays Obstruct3ForBlockTackle for 0.767.
/// </summary>
public class BlockTackle2UnionReceiveAI : BlockTackleUnionReceiveAI
{
    public BlockTackle2UnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6792f;
        this.stateName = "Obstruct3ForBlockTackle";
        this.hitTime = 0.767f;
    }
}
/// <summary>
/// Matches variant 2 except for the ratio.
/// </summary>
public class BlockTackle3UnionReceiveAI : BlockTackleUnionReceiveAI
{
    public BlockTackle3UnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6793f;
        this.stateName = "Obstruct3ForBlockTackle";
        this.hitTime = 0.767f;
    }
}
public class BlockTackle4UnionReceiveAI : BlockTackleUnionReceiveAI
{
    public BlockTackle4UnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6794f;
        this.stateName = "Obstruct4ForBlockTackle";
        this.hitTime = 0.9f;
    }
}
public class BlockTackle5UnionReceiveAI : BlockTackleUnionReceiveAI
{
    public BlockTackle5UnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6795f;
        this.stateName = "Obstruct1ForBlockTackle";
        this.hitTime = 0.533f;
    }
}
public class BlockTackle6UnionReceiveAI : BlockTackleUnionReceiveAI
{
    public BlockTackle6UnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6796f;
        this.stateName = "Obstruct2ForBlockTackle";
        this.hitTime = 0.5f;
    }
}
/// <summary>
/// Defender-side reaction to a successful block. It turns to face the ball, plays stateName with an
/// L or R suffix for hitTime, then returns to the waiting run state. This class handles
/// blockTackleRandomNumber 1 and is the parent of variants 2 to 6.
/// </summary>
public class BlockTackleUnionReceiveAI : UnionReceiveAI
{
    protected string stateName;
    /// <summary>
    /// hitTime is the whole length of the hold in execute, not a moment inside it.
    /// </summary>
    protected float hitTime;

    public BlockTackleUnionReceiveAI()
    {
        this.level = this.level + 1;
        this.ratio = 0.6791f;
        this.stateName = "Obstruct4ForBlockTackle";
        this.hitTime = 0.9f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0f);
        // Here the sign is the reverse of setParams: a negative x means the ball is on the
        // defender's left. It is taken before the turn, which puts the ball straight ahead.
        bool isLeft = currentBaller.transform.InverseTransformPoint(football.transform.position).x < 0;
        currentBaller.TurnToAtOnce(football.transform.position);
        currentBaller.useRootMotionBySkill = true;
        string str = isLeft ? (this.stateName + "L") : (this.stateName + "R");
        currentBaller.animator.Play(str, 0, 0);
        currentBaller.animator.Update(0);

        float timePass = 0;
        float timeTohit = this.hitTime;
        // Uses <=, so the loop yields once more when timePass lands exactly on hitTime. Unlike the
        // dribbler's loop it does not check possession; it checks only stopAI and a non-normal
        // game.
        while (timePass <= timeTohit)
        {
            timePass = timePass + GM.current.deltaTime;
            if (currentBaller.stopAI == true || CoreGameManager.current.notNormalGame() == true)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        this.stopThisAi(currentBaller);
    }

    /// <summary>
    /// Always forces Run6ForWaiting, so the early exit and normal completion leave the defender in
    /// the same state.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
    }
}
public class BreakThroughAI : DribblingAI
{
    const float sqr_min_distance = 500f;
    private float kickDir_;

    /// <summary>
    /// level++ adds to DribblingAI's increment, and ratio 0.6 replaces the dribbling value of
    /// 0.132.
    /// </summary>
    public BreakThroughAI()
    {
        this.level++;
        this.ratio = 0.6f;
        this.type = AIType.Joystick;
        this.priority = AIPriority.HighesetHigher;
        this.param = AnimatorParam.BreakThrough;
        this.colorButton = 3;
    }

    /// <summary>
    /// The attacker must be attacking directly and findNearbyBallers must return at least one
    /// opponent for the 0 to sqr_min_distance range.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        if (!currentBaller.isAttackDirect())
            return false;
        var baller = currentBaller.theOtherTeam.findNearbyBallers(currentBaller.transform.position, 0f, sqr_min_distance);
        if (baller.Count == 0)
            return false;
        foreach (var b in baller)
        {
            var phereDis = currentBaller.transform.position;
            // The attacker's position in the opponent's local frame. atan2(x, z) is its bearing
            // from the opponent's facing and is negative when the attacker is on the opponent's
            // left.
            var localDir = b.transform.InverseTransformPoint(phereDis);
            var tmpkickDir_ = Mathf.Atan2(localDir.x, localDir.z);
            // kickDir_ is overwritten for every opponent checked. After a true return it belongs
            // to the opponent that matched; after false it holds the last opponent's side.
            kickDir_ = tmpkickDir_ < 0 ? 1 : -1f;// kickDir_参数只有两种情况。
            tmpkickDir_ = Mathf.Abs(tmpkickDir_);
            // Requires the attacker to be in front of the opponent and within 30 degrees of its
            // facing. Example: local (-1, 0, 3) gives atan2 ≈ -0.32 rad, so kickDir_ = 1, and 0.32
            // < 0.52 returns true.
            if (localDir.z > 0 && tmpkickDir_ < Mathf.PI / 6) return true;
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        // Moves toward the ball every physics step until the squared distance is within
        // sqrDitanceOfExecutingAnimation. It ends quietly if the team stops attacking or another
        // baller last held the ball.
        while ((football.transform.position - currentBaller.transform.position).sqrMagnitude > this.sqrDitanceOfExecutingAnimation)
        {
            if (CoreGameManager.current.currentAttackingTeam != currentBaller.team || currentBaller != CoreGameManager.current.lastHoldingBaller)
            {
                yield break;
            }

            currentBaller.ForwardTo(football.transform.position);
            yield return new WaitForFixedUpdate();
        }

        this.isKickWhenExecute = true;
        this.onBeforeRealExecute(currentBaller, null);
        currentBaller.isHeadIKEnabled = false;
        Transform frontFoot = currentBaller.currentFrontFootCollider();
        // Sets the OPLeg parameter to -1 when the current front foot is the left foot, otherwise
        // to 1.
        currentBaller.animator.SetFloat("OPLeg", frontFoot == currentBaller.leftFootTransform ? -1f : 1f);
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        // Waits hitTime seconds of scaled time before the contact step. No abort condition is
        // checked during this wait.
        yield return new WaitForSeconds(param.hitTime);

        this.onAnimationExecuting(currentBaller);
        // The redirect happens only if the attacker still holds the ball after the wait. The body
        // collider is turned off while the attacker turns to the new ball point and turned back on
        // 0.2 s later, even when this branch was skipped.
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
        {
            Vector3 newBallPosition = GenerateBallNewPosition(currentBaller, football);
            currentBaller.setBodyColliderEnabled(false);
            currentBaller.transform.LookAt(newBallPosition);
        }

        yield return new WaitForSeconds(0.2f);
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.ForwardTo(football.transform.position);

        yield return new WaitForSeconds(0.2f);
        currentBaller.isHeadIKEnabled = true;
        // Puts the animator parameter back to its end value 0.4 s after contact.
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.ForwardTo(football.transform.position);
    }

    /// <summary>
    /// Aims the ball one second of travel ahead. The attacker's |velocity.z| is clamped by
    /// breakBallVelocityFactor, laid along the attack direction, scaled by moveSpeedMultiplier and
    /// rotated by 30 × kickDir_ degrees through CCMath.RotateYByCW. Example: |vz| 6 kept by the
    /// clamp, attackForward (0, 0, 1) and multiplier 1 give a point 6 units away, 30 degrees off
    /// straight.
    /// </summary>
    protected override Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        float tmpdis = Mathf.Abs(baller.GetComponent<Rigidbody>().velocity.z);
        tmpdis = baller.realData.breakBallVelocityFactor.clamp(tmpdis);
        Vector3 velocity = baller.team.attackForward * tmpdis;
        velocity *= CoreGameManager.current.moveSpeedMultiplier;
        velocity = CCMath.RotateYByCW(velocity, 30f * kickDir_);
        return baller.transform.position + velocity;
    }

    /// <summary>
    /// Left empty, so none of DribblingAI.stopThisAi's resets run when this AI stops, such as
    /// clearing dribbling time or stopping the dribble ball animator.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {

    }
}
public class BreakThroughAutoStealAI : BreakThroughStealAI
{
    public BreakThroughAutoStealAI()
    {
        this.level = 12;
        this.ratio = 0.632f;
        this.type = AIType.Basis;
        this.LastThinkTimeLimit = 1f;
    }

    protected override bool think(Baller currentBaller)
    {
        // Only the defending team's best defender qualifies, and outside AutoPlay only when it
        // belongs to teamB.
        if (CoreGameManager.current.currentDefensingTeam != currentBaller.team || currentBaller.team.myTeamBestDefender != currentBaller || (CoreGameManager.current.playMode != PlayMode.AutoPlay && CoreGameManager.current.teamB != currentBaller.team))
            return false;

        // 球在射门中，应该拔不起来！
        if (CoreGameManager.current.football.shootStarting)
            return false;

        // Succeeds when the ball holder is within aiThinkStealScope of this defender and
        // aiThinkTimeLimit allows another think. lastThinkTime is updated only on success.
        Baller targetBaller = CoreGameManager.current.possessingBaller;
        if (targetBaller != null && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, targetBaller.transform.position) <= currentBaller.aiThinkStealScope(this) && currentBaller.aiThinkTimeLimit(this))
        {
            lastThinkTime = Time.time;
            return true;
        }

        return false;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        base.stopThisAi(currentBaller);
    }
}
public class BreakThroughAutoStealAIForDownPassCenter : BreakThroughAutoStealAI
{
    public BreakThroughAutoStealAIForDownPassCenter()
    {
        this.LastThinkTimeLimit = 1f;
    }
}
public class BreakThroughBigGrabAI : BreakThroughGrabAI
{
    /// <summary>
    /// Adds 0.03 to BreakThroughGrabAI's ratio and swaps in the BigGrab animator parameter and L/R
    /// state names.
    /// </summary>
    public BreakThroughBigGrabAI()
    {
        this.ratio += 0.03f;
        this.param = AnimatorParam.BigGrab;
        this.L = "BigGrabL";
        this.R = "BigGrabR";
    }
}
