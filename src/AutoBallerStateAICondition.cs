/*
 * Defines AI readiness conditions: each class overrides ready(currentBaller, ai, arg) to decide
 * whether a skill or behaviour may fire for a player at this moment. The checks read shared match
 * state from CoreGameManager.current, such as the possessing, last-holding and receiving players,
 * the attacking and defending teams, the match state and the ball. Most of them AND that state
 * with base.ready from TapAICondition, PossingBallAICondition,
 * PossingBallerOrBestDefenseBallerAICondition or ThroughPassAICondition. Field position is often
 * tested by multiplying a z coordinate by team.attackForward.z, so one threshold serves either
 * playing direction. The two long-pass conditions also write a chosen teammate into shared state
 * as a side effect of being evaluated.
 */
using IFix;
using System.Linq;
using UniLinq;//需要引用windows存储服务才能用linq
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using UnityEngine;
using LitJson;
using DG.Tweening;

/// <summary>
/// Ready for the player on the ball, or for any defender once the opponents have lost possession to
/// someone; base.ready is never consulted here.
/// </summary>
public class AutoLanHeiXinYang : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // The second clause needs three things: the player is on the defending team, the last
        // holder belongs to the other team, and some player currently possesses the ball.
        return CoreGameManager.current.possessingBaller == currentBaller || (currentBaller.team == CoreGameManager.current.currentDefensingTeam && CoreGameManager.current.lastHoldingBaller != null && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && CoreGameManager.current.possessingBaller != null);
    }



}

/// <summary>
/// Fires when the team is judged tired, either for the possessor or for the team's best defender.
/// </summary>
public class AutoHPPossingBallerOrBestDefenseBallerAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        Baller[] ballers = currentBaller.team.ballers;
        // Stays false unless the scan below finds the goalkeeper tired, a tired striker, or at
        // least two tired players.
        bool teamTired = false;
        int couts = 0;

        for (int i = 0; i < ballers.Length; i++)
        {

            Baller baller = ballers[i];

            // The HP ratio is rounded to one decimal before the 0.8 test, so a ratio of 0.76
            // rounds to 0.8 and counts as fresh, while 0.74 rounds to 0.7 and counts as tired. A
            // tired keeper alone is enough to end the scan.
            if (baller == currentBaller.team.GKBaller && Math.Round(baller.hpValue / baller.hpMaxValue * 1d, 1) < 0.8d)
            {
                couts = 0;
                teamTired = true;
                break;
            }

            // Counts tired players seen so far in array order, so the count-of-two rule can
            // trigger part way through the roster.
            if (Math.Round(baller.hpValue / baller.hpMaxValue * 1d, 1) < 0.8d)
            {
                couts++;
            }

            // Checked after the increment, so the second tired player found ends the loop at once.
            if ((baller.positionType == CardPostionMini.ST && Math.Round(baller.hpValue / baller.hpMaxValue * 1d, 1) < 0.8d) || couts >= 2)
            {
                couts = 0;
                teamTired = true;
                break;
            }

        }

        // Precedence makes this (base.ready && teamTired) || (bestDefender && teamTired), which
        // lets the best defender qualify without base.ready.
        return base.ready(currentBaller, ai, arg) && teamTired || (currentBaller == currentBaller.team.myTeamBestDefender && teamTired);
    }
}

/// <summary>
/// Ready in any of three cases: the player is on the attacking team and his own team held the ball
/// last, he possesses the ball, or he is the best defender after the opponents held it last.
/// </summary>
public class AutoTikiTakaAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return (currentBaller.team == CoreGameManager.current.currentAttackingTeam && CoreGameManager.current.lastHoldingBaller.team == currentBaller.team) || CoreGameManager.current.possessingBaller == currentBaller || (currentBaller == currentBaller.team.myTeamBestDefender && CoreGameManager.current.lastHoldingBaller != null && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam);
    }
}

/// <summary>
/// Like the tired-team check, but only the goalkeeper's stamina matters; any player whose
/// positionType is GK counts.
/// </summary>
public class AutoGKHPPossingBallerOrBestDefenseBallerAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        Baller[] ballers = currentBaller.team.ballers;
        bool keeperTired = false;

        for (int i = 0; i < ballers.Length; i++)
        {

            Baller baller = ballers[i];

            // The same one-decimal rounding applies, so the keeper is tired only when the rounded
            // ratio is 0.7 or lower.
            if (baller.positionType == CardPostionMini.GK && Math.Round(baller.hpValue / baller.hpMaxValue * 1d, 1) < 0.8d)
            {
                keeperTired = true;
                break;
            }

        }

        return base.ready(currentBaller, ai, arg) && keeperTired || (keeperTired && (currentBaller == currentBaller.team.myTeamBestDefender));
    }
}


/// <summary>
/// Fires for the possessor under pressure, or for the best defender once the opponents have held
/// the ball.
/// </summary>
public class AutoConfrontPossingBallerOrBestDefenseBallerAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        //对方队员是否接近
        Baller[] theOtherAttackBallerNotGk = currentBaller.theOtherTeam.ballers;

        bool opponentClose = false;

        // Scans the opponents' outfield players; the opposing keeper is skipped, so his distance
        // never counts.
        for (int i = 0; i < theOtherAttackBallerNotGk.Length; i++)
        {
            Baller opponent = theOtherAttackBallerNotGk[i];

            if (opponent == currentBaller.theOtherTeam.GKBaller)
            {
                continue;
            }

            // A single opponent nearer than 4 units is enough; the loop stops at the first one
            // found.
            if (currentBaller.disBetweenTwoPoints(opponent.transform.position, currentBaller.transform.position) < 4)
            {
                opponentClose = true;
                break;
            }

        }

        // The best-defender clause ignores both base.ready and the proximity result.
        return base.ready(currentBaller, ai, arg) && opponentClose || (currentBaller == currentBaller.team.myTeamBestDefender && CoreGameManager.current.lastHoldingBaller != null && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam);
    }
}

/// <summary>
/// Requires possession deep in the opponents' half: the same side as their goal and more than 45
/// units from z = 0.
/// </summary>
public class InOtherFieldAsFreeKickBallerAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Sign of the opponents' goal along z; a goal exactly at z = 0 yields -1.
        int sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0 ? 1 : -1;
        // z / |z| is the sign of the player's z. With a goal at positive z, a player at z = 47
        // gives 1 == 1 and passes, while z = -47 gives -1. At z = 0 the division gives NaN and the
        // comparison is false.
        bool per = (currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z)) == sign;

        return base.ready(currentBaller, ai, arg) && per && Mathf.Abs(currentBaller.transform.position.z) > 45;
    }
}

/// <summary>
/// 正在控球且 在Z坐标小于25的位置
/// </summary>
public class HoldingBallAndZLess25AICondition : PossingBallAICondition
{

    /// <summary>
    /// Also demands that the player is the last holder, so possession alone is not enough.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return base.ready(currentBaller, ai, arg) && (currentBaller == CoreGameManager.current.lastHoldingBaller && Mathf.Abs(currentBaller.transform.position.z) < 25);
    }
}

public class HoldingBallAndZLess15AICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Same test as the 25-unit version with a tighter band: |z| must be under 15.
        return base.ready(currentBaller, ai, arg) && (currentBaller == CoreGameManager.current.lastHoldingBaller && Mathf.Abs(currentBaller.transform.position.z) < 15);
    }
}

/// <summary>
/// Same side-of-field and |z| &gt; 45 test as the free-kick-taker condition.
/// </summary>
public class HoldingBallAndZGreat40AsFreeKickBallerAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        int sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0 ? 1 : -1;
        bool per = (currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z)) == sign;

        return base.ready(currentBaller, ai, arg) && per && Mathf.Abs(currentBaller.transform.position.z) > 45;
    }
}

/// <summary>
/// In the opponents' half beyond |z| &gt; 40, and the player must be the intended receiver of a
/// ball in flight.
/// </summary>
public class HoldingBallAndZGreat40AICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        int sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0 ? 1 : -1;
        bool per = (currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z)) == sign;

        // The trajectory must be enabled and its high point above 1.2 in y, so only lofted balls
        // qualify.
        return base.ready(currentBaller, ai, arg) && per && Mathf.Abs(currentBaller.transform.position.z) > 40 && (CoreGameManager.current.receivingBaller == currentBaller && CoreGameManager.current.football.trajectory.enable && CoreGameManager.current.football.trajectory.highPoint.y > 1.2f); //是否开球
    }
}

/// <summary>
/// Triggers a defending skill from the best defender when the attacker's currently running AI is a
/// headed action.
/// </summary>
public class DefendHighBallAICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // The last holder is treated as the player whose action created the ball to defend.
        Baller ballerCreatBaller = CoreGameManager.current.lastHoldingBaller;

        // Requires defence, the best-defender role, no teammate already assigned as
        // currentHeadingDefenseBaller, and a last holder with a running AI.
        if (base.ready(currentBaller, ai, arg) && currentBaller.team == CoreGameManager.current.currentDefensingTeam && currentBaller == currentBaller.team.myTeamBestDefender && currentBaller.team.currentHeadingDefenseBaller == null && ballerCreatBaller != null && ballerCreatBaller.currentExeAI != null)
        {
            // Skips the check when this player is already running the behaviour class of his own
            // first skill, which stops the skill re-triggering on itself.
            if (currentBaller.currentExeAI == null || !((object)(currentBaller.currentExeAI).GetType().FullName).ToString().Equals(currentBaller.data.skills[0].currentExeBehavior.behavior.className))
            {
                // Only players whose first skill has skillType 8 go on to the check of the
                // opponent's action.
                if (currentBaller.data.skills[0].skillType == 8)
                {
                    // The running AI's full type name is compared as a string with the type names
                    // and with the behaviour className from skill data.
                    string type = (((object)(ballerCreatBaller.currentExeAI).GetType().FullName).ToString());

                    // Matches when the attacker runs HeadingPassSkillAI or HeadShootAI, or when
                    // his first skill has skillType 5 and he is running that skill's behaviour.
                    if (type.Equals((typeof(HeadingPassSkillAI)).ToString()) || type.Equals((typeof(HeadShootAI)).ToString()) || (ballerCreatBaller.data.skills[0].skillType == 5 && type.Equals(ballerCreatBaller.data.skills[0].currentExeBehavior.behavior.className)))
                    {
                        return true;
                    }
                }
            }

        }
        return false;
    }
}

public class HoldingBallAndInDribblingAreaAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // The dribbling area here is a symmetric band: |z| < 34 on either half.
        return base.ready(currentBaller, ai, arg) && (Mathf.Abs(currentBaller.transform.position.z) < 34);
    }
}

/// <summary>
/// Needs possession, a position within a forward band, and an opponent within 4 units.
/// </summary>
public class AutoHoldingBallAndInDribblingAreaAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        Baller[] theOtherAttackBallerNotGk = currentBaller.theOtherTeam.ballers;

        bool opponentClose = false;

        // Same scan as the confront condition: the opposing keeper is excluded and the first
        // outfield opponent within 4 units ends it.
        for (int i = 0; i < theOtherAttackBallerNotGk.Length; i++)
        {
            Baller opponent = theOtherAttackBallerNotGk[i];

            if (opponent == currentBaller.theOtherTeam.GKBaller)
            {
                continue;
            }

            if (currentBaller.disBetweenTwoPoints(opponent.transform.position, currentBaller.transform.position) < 4)
            {
                opponentClose = true;
                break;
            }

        }

        // The product projects z onto the attack direction. With attackForward.z = -1 and z = -30
        // the product is 30, which lies inside the open band from 26 to 36.
        return (base.ready(currentBaller, ai, arg) && currentBaller.team.attackForward.z * currentBaller.transform.position.z < 36 && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 26) && opponentClose;
    }
}

public class HoldingBallAndInDribblingAreaWithDefenderAICondition : PossingBallAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Projected z must lie strictly between 12 and 36, and the recorded last defender must
        // exist and stand within 5.0 units.
        return base.ready(currentBaller, ai, arg) && (currentBaller.team.attackForward.z * currentBaller.transform.position.z < 36 && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 12) && (currentBaller.lastDefenseBaller && Vector3.Distance(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position) <= 5.0f);
    }
}

public class AnyPossingBallAICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Unconditionally ready; even base.ready is bypassed.
        return true;
    }
}

public class BeckhamTrajectoryAICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // During a corner kick or the state after it, the last holder qualifies before base.ready
        // or position is checked.
        if (CoreGameManager.current.matchState == MatchState.CornerKick || CoreGameManager.current.matchState == MatchState.CornerKickNext)
        {
            if (CoreGameManager.current.lastHoldingBaller == currentBaller)
            {
                return true;
            }
        }

        bool defAttackBackCourt = false;
        // The open band from 0 to 36 along the attack direction, so the player is in the attacking
        // half but short of 36.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < 36 && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0)
        {
            defAttackBackCourt = true;
        }

        // Outside corners, the player also needs base.ready, the attacking team and a FreeKick
        // match state.
        return base.ready(currentBaller, ai, arg) && (currentBaller.team == CoreGameManager.current.currentAttackingTeam) && defAttackBackCourt && CoreGameManager.current.matchState == MatchState.FreeKick;
    }
}

public class PossingBallAndHPCanAddPointAICondition : PossingBallerOrBestDefenseBallerAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // The HP threshold drops by 2% of max HP per skillLevel1 point. With hpMaxValue 100 and
        // skillLevel1 5 it is 55 - 10 = 45, so hp 45 passes; at level 0 it is 55.
        if (base.ready(currentBaller, ai, arg) && currentBaller.hpValue >= (currentBaller.hpMaxValue * 0.55f) - currentBaller.hpMaxValue * 0.02f * currentBaller.data.skillLevel1)
        {
            return true;
        }
        return false;
    }
}

public class PossingBallAndHPCanRemovePointAICondition : PossingBallerOrBestDefenseBallerAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Same formula as above: 55% of max HP, less 2% of max HP per skillLevel1 point.
        if (base.ready(currentBaller, ai, arg) && currentBaller.hpValue >= (currentBaller.hpMaxValue * 0.55f) - currentBaller.hpMaxValue * 0.02f * currentBaller.data.skillLevel1)
        {
            return true;
        }
        return false;
    }
}

public class PossingBallAndLineHandBall20AICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // Sign of the opponents' end; it stays -1 unless their goal centre has positive z.
        float goalSide = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            goalSide = 1;
        }
        // Half the field length, signed toward the opponents' goal, is compared with the player's
        // z. For Length 100 and goalSide 1 the reference is 50, so z = 35 gives 15 < 20 and
        // passes; the game must be in the LineHandBall state.
        return base.ready(currentBaller, ai, arg) && (CoreGameManager.current.lastHoldingBaller == currentBaller) && CoreGameManager.current.matchState == MatchState.LineHandBall && Mathf.Abs(GM.current.@field.Length * 0.5f * goalSide - currentBaller.transform.position.z) < 20;
    }
}

public class PossingBallAndLineHandBall30AICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        float goalSide = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            goalSide = 1;
        }
        // As the 20-unit version, but the player may be up to 30 units from the signed half-length
        // along z.
        return base.ready(currentBaller, ai, arg) && (CoreGameManager.current.lastHoldingBaller == currentBaller) && CoreGameManager.current.matchState == MatchState.LineHandBall && Mathf.Abs(GM.current.@field.Length * 0.5f * goalSide - currentBaller.transform.position.z) < 30;
    }
}

public class PossingBallAndLineHandBall35AICondition : TapAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        float goalSide = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            goalSide = 1;
        }
        // Widest of the three line-hand-ball bands, at 35 units.
        return base.ready(currentBaller, ai, arg) && (CoreGameManager.current.lastHoldingBaller == currentBaller) && CoreGameManager.current.matchState == MatchState.LineHandBall && Mathf.Abs(GM.current.@field.Length * 0.5f * goalSide - currentBaller.transform.position.z) < 35;
    }
}

/// <summary>
/// 能够长传球前方有地方可跑（禁区）
/// </summary>
public class LongPassGoalAreaAICondition : ThroughPassAICondition
{
    /// <summary>
    /// Picks a striker as the long-pass target and stores him in team.thinkNextBaller; base.ready
    /// is not called.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        bool targetFound = false;

        // Only searches when the passer's projected z is under 30, which includes his own half.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < 30)
        {

            // Candidates are other strikers whose projected z is positive, that is, in the
            // attacking half.
            Baller[] strikers = UniLinq.Enumerable.ToArray<Baller>(
               UniLinq.Enumerable.Where<Baller>(currentBaller.team.ballers,
               (Baller a) => { return a.positionType == CardPostionMini.ST && a != currentBaller && (a.transform.position.z * a.team.attackForward.z) > 0; }));

            if (strikers.Length != 0)
            {
                Baller[] shootSkillStrikers = UniLinq.Enumerable.ToArray<Baller>(UniLinq.Enumerable.Where<Baller>(strikers, (c) =>
                {
                    // A null first skill is filtered out before skillType is read.
                    return c.data.skills[0] != null && c.data.skills[0].skillType == 5;
                }));

                if (shootSkillStrikers.Length != 0)
                {
                    // Strikers whose first skill has skillType 5 are preferred; the index comes
                    // from CCMath.RandaomA_B with 0 and the array length.
                    int pick = CCMath.RandaomA_B(0, shootSkillStrikers.Length);
                    // Written before the possession check at the end, so the target is stored even
                    // when ready returns false.
                    currentBaller.team.thinkNextBaller = shootSkillStrikers[pick];
                    targetFound = true;
                }

                else
                {
                    int pick = CCMath.RandaomA_B(0, strikers.Length);
                    currentBaller.team.thinkNextBaller = strikers[pick];
                    targetFound = true;
                }
            }
        }

        // Both possession and a found target are needed; with no eligible striker the result is
        // false.
        return CoreGameManager.current.possessingBaller == currentBaller && targetFound;
    }
}

/// <summary>
/// 持有LM和RM技能的两个边路应速度传球
/// </summary>
public class LongPassLMAndRMSkillAICondition : ThroughPassAICondition
{
    /// <summary>
    /// Chooses a target in CoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill: the
    /// nearest LM or RM teammate, otherwise a nearby forward-placed outfielder.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        bool targetFound = false;
        // OrderBy sorts ascending, so index 0 is the LM or RM teammate closest to the passer.
        Baller[] wideMidfielders = UniLinq.Enumerable.ToArray<Baller>(
           UniLinq.Enumerable.OrderBy<Baller, float>(
                UniLinq.Enumerable.Where<Baller>(
                   currentBaller.team.ballers,
                   (Baller a) => { return (a.formationPosInfo.cardPosition == CardPostion.LM || a.formationPosInfo.cardPosition == CardPostion.RM) && a != currentBaller; }),
                   (Baller a) => { return currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position); }
                   ));


        if (wideMidfielders.Length != 0)
        {
            // This field is shared on CoreGameManager, not on the team, and is written even if the
            // possession check later fails.
            CoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill = wideMidfielders[0];
            targetFound = true;
        }

        else
        {
            //挑选门将前面的球员
            Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
            // Outfield teammates, not the passer, sorted by distance to a point at their own x
            // with the goal centre's z, so those level with the opponents' goal come first.
            Baller[] outfielders = UniLinq.Enumerable.ToArray<Baller>(
            UniLinq.Enumerable.OrderBy<Baller, float>(
                 UniLinq.Enumerable.Where<Baller>(
                    currentBaller.team.ballers,
                    (Baller a) => { return a != currentBaller && a.positionType != CardPostionMini.GK; }),
                    (Baller a) => { return currentBaller.disBetweenTwoPoints(a.transform.position, new Vector3(a.transform.position.x, 0, goalCenter.z)); }
                    ));

            float nearestDistance = Single.MaxValue;

            Baller tempBall = null;
            //从最靠前的球员中挑选距离最近的
            for (int i = 0; i < outfielders.Length; i++)
            {
                // Breaks once i exceeds 4, so at most the first five sorted players (indices 0 to
                // 4) are considered.
                if (i > 4)
                {
                    break;
                }
                Baller candidate = outfielders[i];
                // Among those five, the one nearest to the passer wins; ties keep the earlier,
                // more advanced player.
                float distance = currentBaller.disBetweenTwoPoints(candidate.transform.position, currentBaller.transform.position);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    tempBall = candidate;
                }
            }

            // tempBall stays null only when there are no outfield teammates.
            if (tempBall != null)
            {
                CoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill = tempBall;
                targetFound = true;
            }

        }

        return CoreGameManager.current.possessingBaller == currentBaller && targetFound;
    }
}

/// <summary>
/// 暴怒CEO非定位球
/// </summary>
public class AngryCeoSkillAICondition : TapAICondition
{

    /// <summary>
    /// Ready for the possessor or last holder in the attacking half, except during a free kick.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        if (base.ready(currentBaller, ai, arg))
        {
            if (CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.lastHoldingBaller == currentBaller)
            {
                // A positive product of z and attackForward.z means the player is in the attacking
                // half.
                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0)
                {
                    return CoreGameManager.current.matchState != MatchState.FreeKick;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// 暴怒CEO技能AICondition
/// </summary>
public class AutoAngryCeoSkillAICondition : TapAICondition
{
    /// <summary>
    /// Ready when any of three attacking situations holds; the range below is measured to the
    /// opponents' goal centre.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        bool inShootRange = false;
        float rangeRate = 0.2f;

        float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);

        // Shooting range comes from getDistanseByExpression2 with a rate of 0.2; the player is in
        // range at distances up to and including that value.
        float shootRange = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate);


        if (distanceToGoal <= shootRange)
        {
            inShootRange = true;
        }




        // Three alternatives: the possessor in the attacking half and in range outside free kicks;
        // the receiver in the attacking half who passes isSkillLongPassGoalArea; or the receiver
        // inside the opponents' goal area while the ball is above 1.2 in y.
        return ((base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0) && inShootRange && CoreGameManager.current.matchState != MatchState.FreeKick) || (currentBaller.isSkillLongPassGoalArea() && CoreGameManager.current.receivingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0) || (currentBaller == CoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && (CoreGameManager.current.football.transform.position.y > 1.2f));
    }
}

/// <summary>
/// 上帝之手技能AICondition
/// </summary>
public class AGodHandsSkillAICondition : TapAICondition
{
    /// <summary>
    /// Same gate as the non-set-piece CEO condition: base.ready, possessor or last holder,
    /// attacking half and not a free kick.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        if (base.ready(currentBaller, ai, arg))
        {
            if (CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.lastHoldingBaller == currentBaller)
            {
                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0)
                {
                    return CoreGameManager.current.matchState != MatchState.FreeKick;
                }
            }
        }
        return false;
    }
}
