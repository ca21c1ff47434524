/*
 * Decides when a baller's AI may act, with one condition class per situation; each class answers
 * through ready for the baller being asked. The three pass conditions work the same way: the
 * possessing baller scans teammates from getNoneOffLineBallers and looks for one nearer the
 * opposing goal centre than itself who also passes a distance test. Subclasses change that test by
 * overriding inDistanseLinmit and findNextBaller. Each class fills its own private candidate list,
 * clearing it before every scan. The trigger classes check the match time state, and most of them
 * simply return false.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Through-pass condition that is met when the ball holder has a forward teammate within pass
/// range.
/// </summary>
public class PRIVORAThroughPassAICondition : PRIVORATapAICondition
{
    /// <summary>
    /// Latest getNoneOffLineBallers result, overwritten on every findNextBaller call; the
    /// subclasses declare their own private field of the same name.
    /// </summary>
    private PRIVORABaller[] noneOffLineBallers;

    /// <summary>
    /// The possession check is evaluated first, so the teammate scan runs only for the baller who
    /// holds the ball.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return (PRIVORACoreGameManager.current.possessingBaller == currentBaller && findNextBaller(currentBaller));
    }

    /// <summary>
    /// Field initializer, so DFCGM.current and its field must already exist when a condition object
    /// is constructed; the value is read once and not refreshed.
    /// </summary>
    protected float distanseLimit = DFCGM.current.field.farPassDistance;

    /// <summary>
    /// Scans wingers and the striker first, then any non-GK teammate. Either pass stops at the
    /// first teammate, nearest to the holder first, who is no farther from the opposing goal centre
    /// than the holder and is within distanseLimit.
    /// </summary>
    protected virtual bool findNextBaller(PRIVORABaller currentBaller)
    {
        // A holder standing inside the opposing goalkeeper's scopeOfActivities never gets a
        // through pass from this check.
        if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
        {
            return false;
        }
        bool canPass = false;
        noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
        Vector3 otherGoalMidPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // The holder's own distance to the goal centre is the bar a receiver must meet. For
        // example, with the holder 30 from the goal, a teammate 28 away qualifies and one 31 away
        // does not.
        float minDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherGoalMidPos);
        // The list is an instance field reused across calls, so stale entries from an earlier scan
        // must be dropped here.
        noneOffLineBallersList.Clear();
        for (int i = 0; i < noneOffLineBallers.Length; i++)
        {
            var baller = noneOffLineBallers[i];
            // First pass considers only the LW, RW and ST card positions, excluding the holder.
            if ((baller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
            {
                if (baller != currentBaller)
                {
                    noneOffLineBallersList.Add(baller);
                }
            }
        }

        // Sorted ascending by distance from the holder, so the closest qualifying forward ends the
        // loop.
        var noneOffLineBallersArr = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
        int legth = noneOffLineBallersArr.Length;
        if (legth > 0)
        {
            for (int i = 0; i < legth; i++)
            {
                var b = noneOffLineBallersArr[i];

                // Both conditions must hold. With an assumed distanseLimit of 25, a teammate 12
                // from the holder and 20 from the goal (holder 30) qualifies, while one 26 from
                // the holder fails even if closer to goal.
                if (currentBaller.disBetweenTwoPoints(b.transform.position, otherGoalMidPos) <= minDistance
                && inDistanseLinmit(currentBaller, b))
                {
                    canPass = true;
                    break;
                }
            }
        }


        // Fallback runs only when no winger or striker qualified. It widens the pool to every
        // non-GK teammate and applies the same sort and test.
        if (canPass == false)
        {
            noneOffLineBallersList.Clear();
            for (int i = 0; i < noneOffLineBallers.Length; i++)
            {
                var baller = noneOffLineBallers[i];
                if ((baller.formationPosInfo.cardPosition != PRIVORACardPostion.GK) && baller != currentBaller)
                {
                    noneOffLineBallersList.Add(baller);
                }
            }
            var noneOffLineBallersArrL = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
            var length = noneOffLineBallersArrL.Length;
            if (length > 0)
            {
                for (int i = 0; i < length; i++)
                {
                    var b = noneOffLineBallersArrL[i];
                    if (currentBaller.disBetweenTwoPoints(b.transform.position, otherGoalMidPos) <= minDistance
                     && inDistanseLinmit(currentBaller, b))
                    {
                        canPass = true;
                        break;
                    }
                }
            }
        }



        if (canPass)
        {
            return true;
        }
        return false;
    }

    private bool isOutScope(PRIVORABaller GKBaller, PRIVORABaller baller)
    {
        // The 0f argument is passed straight to Contain; true means the position lies outside the
        // goalkeeper's area.
        return !GKBaller.scopeOfActivities.Contain(baller.transform.position, 0f);
    }

    private List<PRIVORABaller> noneOffLineBallersList = new List<PRIVORABaller>();


    /// <summary>
    /// Plain straight-line distance check against distanseLimit, inclusive at the limit.
    /// </summary>
    protected virtual bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
    {
        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= distanseLimit;
    }



}

/// <summary>
/// High through-pass variant. It requires a receiver more than 15 away, also outside the
/// goalkeeper's area, and not behind the holder along the attack direction. It has no non-GK
/// fallback scan.
/// </summary>
public class PRIVORAHighThroughPassAICondition : PRIVORAThroughPassAICondition
{
    private PRIVORABaller[] noneOffLineBallers;

    /// <summary>
    /// Replaces the upper bound with a strict lower bound: 15 is rejected, 15.1 accepted, and
    /// distanseLimit plays no part here.
    /// </summary>
    protected override bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
    {
        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) > 15;
    }


    /// <summary>
    /// isOutScope and the list are redeclared here because the base versions are private and not
    /// visible to this subclass.
    /// </summary>
    protected override bool findNextBaller(PRIVORABaller currentBaller)
    {
        if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
        {
            return false;
        }
        bool canPass = false;
        PRIVORABaller passBaller = null;

        noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
        var otherGK = currentBaller.theOtherTeam.GKBaller;
        Vector3 otherGoalMidPos = currentBaller.theOtherTeam.goalmouthCenterPoint;


        float minDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherGoalMidPos);
        noneOffLineBallersList.Clear();
        for (int i = 0; i < noneOffLineBallers.Length; i++)
        {
            var baller = noneOffLineBallers[i];
            if ((baller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
            {
                // Unlike the base scan, the receiver must also be outside the opposing
                // goalkeeper's scopeOfActivities.
                if (baller != currentBaller && isOutScope(otherGK, baller))
                {
                    noneOffLineBallersList.Add(baller);
                }
            }
        }

        var noneOffLineBallersArr = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
        int legth = noneOffLineBallersArr.Length;
        if (legth > 0)
        {
            for (int i = 0; i < legth; i++)
            {
                var baller = noneOffLineBallersArr[i];

                if (currentBaller.disBetweenTwoPoints(baller.transform.position, otherGoalMidPos) <= minDistance
                && inDistanseLinmit(currentBaller, baller))
                {
                    passBaller = baller;
                    canPass = true;
                    break;
                }
            }
        }

        if (canPass)
        {
            // Compares z positions projected on attackForward.z. With attackForward.z = 1, a
            // receiver at z 5 and a holder at z 10 give 5 < 10, so the pass is refused. With
            // attackForward.z = -1 and z values -10 and -5, the projections are 10 and 5, so it is
            // allowed.
            if (passBaller != null && passBaller.transform.position.z * currentBaller.team.attackForward.z < currentBaller.transform.position.z * currentBaller.team.attackForward.z)
            {
                return false;
            }
            return true;
        }
        return false;
    }


    private bool isOutScope(PRIVORABaller GKBaller, PRIVORABaller baller)
    {
        return !GKBaller.scopeOfActivities.Contain(baller.transform.position, 0f);
    }

    private List<PRIVORABaller> noneOffLineBallersList = new List<PRIVORABaller>();

}

/// <summary>
/// Precision-guidance condition. It skips the goalkeeper-area check on the holder and prefers the
/// farthest teammate in the attacking half. It also succeeds when a teammate stands deep inside the
/// opposing goal area.
/// </summary>
public class PRIVORAPrecisionGuianceAICondition : PRIVORAThroughPassAICondition
{
    private PRIVORABaller[] noneOffLineBallers;

    /// <summary>
    /// The goal-area check runs only if findNextBaller fails, because of short-circuit evaluation.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return (PRIVORACoreGameManager.current.possessingBaller == currentBaller && (findNextBaller(currentBaller) || teamBallerInGoalArea(currentBaller)));
    }

    protected override bool findNextBaller(PRIVORABaller currentBaller)
    {
        bool canPass = false;
        noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);


        Vector3 otherGoalMidPos = currentBaller.theOtherTeam.goalmouthCenterPoint;

        float minDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherGoalMidPos);
        noneOffLineBallersList.Clear();
        for (int i = 0; i < noneOffLineBallers.Length; i++)
        {
            var baller = noneOffLineBallers[i];
            if ((baller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                  baller.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
            {
                // The z projection must be positive, so only teammates past z 0 in their attack
                // direction are considered.
                if (baller != currentBaller && ((baller.transform.position.z) * baller.team.attackForward.z) > 0.0f)
                {
                    noneOffLineBallersList.Add(baller);
                }
            }
        }

        // Sorted descending, so the farthest qualifying teammate is tried first. This is the
        // reverse of the base order.
        var noneOffLineBallersArr = noneOffLineBallersList.OrderByDescending(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
        int legth = noneOffLineBallersArr.Length;
        if (legth > 0)
        {
            for (int i = 0; i < legth; i++)
            {
                var b = noneOffLineBallersArr[i];

                if (currentBaller.disBetweenTwoPoints(b.transform.position, otherGoalMidPos) <= minDistance
                && inDistanseLinmit(currentBaller, b))
                {
                    canPass = true;
                    break;
                }
            }
        }



        // Same fallback as the base: any non-GK teammate, still limited to the attacking half and
        // still sorted farthest first.
        if (canPass == false)
        {
            noneOffLineBallersList.Clear();
            for (int i = 0; i < noneOffLineBallers.Length; i++)
            {
                var baller = noneOffLineBallers[i];
                if ((baller.formationPosInfo.cardPosition != PRIVORACardPostion.GK) && baller != currentBaller && ((baller.transform.position.z) * baller.team.attackForward.z) > 0.0f)
                {
                    noneOffLineBallersList.Add(baller);
                }
            }

            var noneOffLineBallersArrL = noneOffLineBallersList.OrderByDescending(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
            var length = noneOffLineBallersArrL.Length;
            if (length > 0)
            {
                for (int i = 0; i < length; i++)
                {
                    var b = noneOffLineBallersArrL[i];
                    if (currentBaller.disBetweenTwoPoints(b.transform.position, otherGoalMidPos) <= minDistance
                     && inDistanseLinmit(currentBaller, b))
                    {
                        canPass = true;
                        break;
                    }
                }
            }
        }


        if (canPass)
        {
            return true;
        }
        return false;
    }

    private List<PRIVORABaller> noneOffLineBallersList = new List<PRIVORABaller>();


    protected override bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
    {
        // Measures only the forward gain along z, not the straight-line distance. With
        // attackForward.z = 1, holder z 10 and teammate z 30, the gain is 20, which must exceed
        // distanseLimit; equality fails.
        return ((b.transform.position.z) * currentBaller.team.attackForward.z) - ((currentBaller.transform.position.z) * currentBaller.team.attackForward.z) > distanseLimit;
    }



    /// <summary>
    /// True when at least one non-GK teammate is more than 24 along the attack direction, inside
    /// the opposing team's goal area, and far enough forward by the overridden inDistanseLinmit.
    /// This shares noneOffLineBallers and the list with findNextBaller.
    /// </summary>
    protected bool teamBallerInGoalArea(PRIVORABaller currentBaller)
    {

        bool canPass = false;
        noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
        noneOffLineBallersList.Clear();
        for (int i = 0; i < noneOffLineBallers.Length; i++)
        {
            var baller = noneOffLineBallers[i];
            // The checks short-circuit in order, so isInGoalArea and the forward-gain test run
            // only for teammates already past the 24 mark.
            if (baller.formationPosInfo.cardPosition != PRIVORACardPostion.GK && baller != currentBaller && ((baller.transform.position.z) * baller.team.attackForward.z) > 24.0f
                && currentBaller.theOtherTeam.isInGoalArea(baller.transform.position) && inDistanseLinmit(currentBaller, baller))
            {
                noneOffLineBallersList.Add(baller);
            }
        }

        // The ordering by holdGrade does not affect the boolean; only whether any candidate
        // remains matters.
        var noneOffLineBallersArrL = noneOffLineBallersList.OrderByDescending(a => a.gradeData.holdGrade).ToArray();

        if(noneOffLineBallersArrL.Length > 0)
        {
            canPass = true;
        }

        if (canPass)
        {
            return true;
        }
        return false;

    }
}


/// <summary>
/// Base for event or time-triggered conditions; it adds no members.
/// </summary>
public abstract class PRIVORATriggerAICondition : PRIVORABallerAICondition
{
}

/// <summary>
/// A first-half trigger whose executeOnceLimit returns true.
/// </summary>
public class PRIVORAFirstHalfAICondition : PRIVORATriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // Goalkeepers stay eligible through the second half as well. Every other position is ready
        // only while timeState is FirstHalf.
        if (currentBaller.positionType == PRIVORACardPostionMini.GK)
        {
            return PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.FirstHalf
                || PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.SecondHalf;
        }
        return PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.FirstHalf;
    }
}

/// <summary>
/// Ready for any baller during either half, whatever the position.
/// </summary>
public class PRIVORANowAICondition : PRIVORATriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    /// <summary>
    /// Any other timeState value, including anything outside the two halves, yields false.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.FirstHalf
            || PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.SecondHalf;
    }
}

/// <summary>
/// This shooting condition and its four subclasses all return false from ready, so none is
/// satisfied through this method.
/// </summary>
public class PRIVORAShootingAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}
public class PRIVORAShootingInGoalAreaAICondition : PRIVORAShootingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORAShootingOutGoalAreaAICondition : PRIVORAShootingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORAShootingFlowAICondition : PRIVORAShootingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORAShootingOtherGreat5AICondition : PRIVORAShootingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Passing trigger family. Every ready override here, and in each subclass down to the
/// penalty-radius one, returns false.
/// </summary>
public class PRIVORAPassingAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 长传
/// </summary>
public class PRIVORAPassingLongAICondition : PRIVORAPassingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 短传
/// </summary>
public class PRIVORAPassingShortAICondition : PRIVORAPassingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 穿透传球
/// </summary>
public class PRIVORAPassingThroughAICondition : PRIVORAPassingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 高空穿透传球
/// </summary>
public class PRIVORAPassingThroughHeadAICondition : PRIVORAPassingAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 长传在敌人禁区-被限制了
/// </summary>
public class PRIVORAPassingLongOtherGoalAreaAICondition : PRIVORAPassingLongAICondition
{
    /// <summary>
    /// Derives from the long-pass condition but, like its parent, is never ready.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// 短传在敌人禁区-高传球
/// </summary>
public class PRIVORAPassingShortOtherGoalAreaAICondition : PRIVORAPassingLongAICondition
{
    /// <summary>
    /// Inherits from the long-pass class rather than the short-pass one, and also returns false.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}
/// <summary>
/// 短传渡在触碰范围之内
/// </summary>
public class PRIVORAPassingShortOtherPenaltyRadiusAICondition : PRIVORAPassingShortAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Break-through triggers and their success, fail and M3Other1 variants all report not ready.
/// </summary>
public class PRIVORABreakThroughAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORABreakThroughSuccAICondition : PRIVORABreakThroughAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORABreakThroughFailAICondition : PRIVORABreakThroughAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}


/// <summary>
/// The intercept trigger and its in-goal-area subclass both return false.
/// </summary>
public class PRIVORAInterceptByOtherAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORABreakThroughM3Other1AICondition : PRIVORABreakThroughAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}


public class PRIVORAInterceptInOtherGoalAreaAICondition : PRIVORAInterceptByOtherAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Each of the remaining triggers returns false from ready regardless of baller, AI or argument.
/// </summary>
public class PRIVORAEnterM30FromOtherBottomLineAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORAGotBallWhenOfflineAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORASinglePoleAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

public class PRIVORACurrentBallerFreekickAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Line-ball condition for the current baller; it is never ready through this override.
/// </summary>
public class PRIVORACurrentBallerLineBallAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return false;
    }
}
