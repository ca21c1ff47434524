/*
 * Drives the team's second defender to shadow the opponent who holds or is about to get the ball,
 * standing goal-side or inside him for up to three seconds. think links the defender and the ball
 * holder, and execute picks the opponent to mark. Each frame execute builds a target from the
 * opponent's position, his running direction and an offset chosen through getDefenseScopeID. It
 * then clamps that target to the defender's lane of his activity zone. stopThisAi clears the link
 * and restores the collider.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class CorePersonDefenseAI : BreakThroughForwardAI
{
    public CorePersonDefenseAI()
    {
        ratio = ratio - 0.01f;
        twoballers_min_distance = 2.5f;
        sqr_min_distance = 50;
    }

    protected override bool think(Baller currentBaller)
    {
        Baller lastHoldingBaller = CoreGameManager.current.possessingBaller;
        // Fires only while an opponent has the ball and this player is his team's second defender.
        // The opponent records this player as his marker, and the AI stores the opponent for
        // execute.
        if (lastHoldingBaller && lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamSecondDefender)
        {
            lastHoldingBaller.lastCorePersionBaller = currentBaller;
            lastDefinder_ = lastHoldingBaller;
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Returns 0 when the holder lies inside the wedge from the goal centre to the points at plus
    /// or minus half the width on the goal-area line, and 1 when he is wider. The check compares
    /// line slopes; for instance, with vk 0.5, a holder 4 units to the side and 6 out gives 1.5 and
    /// returns 0. A holder still in his own half leaves vL and vC zero, so vk is NaN, the
    /// comparison fails and the result is 1.
    /// </summary>
    protected int getDefenseScopeID(Baller currentBaller, Baller lastHoldingBaller, Team otherTeam)
    {
        int id = 0;
        float halfWidth = GM.current.@field.Width * 0.5f;
        float halfGoalLength = GM.current.@field.Length * 0.5f - GM.current.@field.GoalAreaWidth;
        float halfLength = GM.current.@field.Length * 0.5f;
        Vector3 vA = Vector3.zero;
        Vector3 vB = Vector3.zero;
        Vector3 vC = Vector3.zero;

        Vector3 vL = Vector3.zero;
        Vector3 vLBaller = Vector3.zero;
        float vk = 0;

        Vector3 vBallerPos = lastHoldingBaller.transform.position;
        if (otherTeam.directionOfAttack == DirectionOfAttack.FromRightToLeft)
        {
            if (vBallerPos.z < 0)
            {
                vA = new Vector3(-halfWidth, 0, -halfGoalLength);
                vB = new Vector3(halfWidth, 0, -halfGoalLength);
                vC = new Vector3(0, 0, -halfLength);
                if (vBallerPos.x < 0)
                    vL = vA - vC;
                else vL = vB - vC;
            }
        }
        else
        {
            if (vBallerPos.z > 0)
            {
                vA = new Vector3(halfWidth, 0, halfGoalLength);
                vB = new Vector3(-halfWidth, 0, halfGoalLength);
                vC = new Vector3(0, 0, halfLength);
                if (vBallerPos.x > 0)
                    vL = vA - vC;
                else vL = vB - vC;
            }
        }
        vk = Mathf.Abs(vL.z / vL.x);
        vLBaller = vBallerPos - vC;
        if (Mathf.Abs(vLBaller.z / vLBaller.x) > vk)
        {
            id = 0;
        }
        else id = 1;
        return id;
    }


    protected override IEnumerator execute(Baller currentBaller)
    {
        Football ball = CoreGameManager.current.football;
        currentBaller.setBodyColliderEnabled(false);
        lastDefinder_ = CoreGameManager.current.possessingBaller;
        // With nobody holding the ball, the mark is whichever of the last passer and last receiver
        // is closer to the ball. If either one is unknown, it is the opponent nearest the ball.
        if (lastDefinder_ == null)
        {
            Baller lastPass = CoreGameManager.current.lastPassingBaller;
            Baller lastRecive = CoreGameManager.current.lastReceivingBaller;
            if (lastPass == null || lastRecive == null)
            {
                lastDefinder_ = currentBaller.theOtherTeam.nearestBallerOfBall;
            }
            else
            {
                float w = currentBaller.disBetweenTwoPoints(lastPass.transform.position, ball.transform.position);
                float t = currentBaller.disBetweenTwoPoints(ball.transform.position, lastRecive.transform.position);
                if (w < t) lastDefinder_ = lastPass;
                else lastDefinder_ = lastRecive;
            }
        }
        // The AI never marks without an opponent, nor the opposing keeper, himself or a teammate.
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || (lastDefinder_ && lastDefinder_.team == currentBaller.team))
        {
            stopThisAi(currentBaller);
            yield break;
        }

        Baller opponent = lastDefinder_;

        // The target sits 2 units ahead of the opponent along his running direction; a standing
        // opponent normalizes to zero, so the target is his own position.
        Vector3 moveDir = opponent.GetComponent<Rigidbody>().velocity.normalized;
        Vector3 futurePosition = opponent.transform.position + moveDir * 2;
        Vector3 vv = Vector3.zero;

        float ff = currentBaller.getMaxVelocity();
        float count = 0;
        float coountF = 3;
        Baller Holdball = CoreGameManager.current.lastHoldingBaller;
        // Lasts at most three seconds of game time. It also stops within 0.2 units of the target,
        // or when the last holder changes, the defender roles change, or a grab, slide or stopAI
        // occurs.
        while (isMatchNormal() && ((currentBaller.disBetweenTwoPoints(currentBaller.transform.position, futurePosition) > 0.2f) && (count < coountF) && Holdball == CoreGameManager.current.lastHoldingBaller && (currentBaller == currentBaller.team.myTeamSecondDefender) && (currentBaller != currentBaller.team.myTeamBestDefender)
            && (currentBaller.isGrabOrSlide == false) && (currentBaller.stopAI == false)))
        {
            // Marking ends if this player is his team's nearest to a loose ball that nobody is
            // receiving.
            if (CoreGameManager.current.possessingBaller == null && CoreGameManager.current.receivingBaller == null && currentBaller.team.nearestBallerOfBall == currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // The offset's x points away from the opponent's side of x = 0. In scope 0 it is 2
            // sideways and 6 toward the goal the opponent attacks, which puts the defender
            // goal-side. In scope 1 it is 6 sideways and 2 back.
            if (opponent.team.directionOfAttack == DirectionOfAttack.FromRightToLeft)
            {
                if (getDefenseScopeID(currentBaller, opponent, opponent.team) == 0)
                {
                    if (opponent.transform.position.x > 0)
                    {
                        vv = new Vector3(-2, 0, -6);
                    }
                    else
                    {
                        vv = new Vector3(2, 0, -6);
                    }
                }
                else
                {
                    if (opponent.transform.position.x > 0)
                    {
                        vv = new Vector3(-6, 0, 2);
                    }
                    else
                    {
                        vv = new Vector3(6, 0, 2);
                    }
                }
            }
            else
            {
                if (getDefenseScopeID(currentBaller, opponent, opponent.team) == 0)
                {
                    if (opponent.transform.position.x > 0)
                    {
                        vv = new Vector3(-2, 0, 6);
                    }
                    else
                    {
                        vv = new Vector3(2, 0, 6);
                    }
                }
                else
                {
                    if (opponent.transform.position.x > 0)
                    {
                        vv = new Vector3(-6, 0, -2);
                    }
                    else
                    {
                        vv = new Vector3(6, 0, -2);
                    }
                }
            }

            futurePosition += vv;

            ff = currentBaller.getMaxVelocity();
            count += GM.current.deltaTime;
            moveDir = opponent.GetComponent<Rigidbody>().velocity.normalized;
            futurePosition = opponent.transform.position + moveDir * 2 + vv;
            // More than 35 units up the field in his attack direction, the offset is halved so the
            // defender stays closer to the opponent.
            if (opponent.transform.position.z * lastDefinder_.team.attackForward.z > 35)
            {
                futurePosition = opponent.transform.position + moveDir * 2 + vv * 0.5f;
            }
            futurePosition.z = Mathf.Min(futurePosition.z, 52f);
            futurePosition.z = Mathf.Max(futurePosition.z, -52f);

            // Teammates sharing this card position are sorted by table x, and this player's rank
            // splits his zone X1..X2 into equal lanes. For example, with X1 -20, X2 20, two
            // players and cur 1, the lane is 0..20. A ball at x 0 with attackForward.z 1 gives bX
            // 20 × 34 / 68 = 10, so the target x is held to 5..15.
            Baller[] bs = currentBaller.team.ballers.Where(e => e.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(e => e.tableFormationPosition.x).ToArray();
            int maxNum = bs.Length;
            int cur = 0;
            for (int i = 0; i < bs.Length; i++)
            {
                if (currentBaller.tableFormationPosition.x == bs[i].tableFormationPosition.x)
                {
                    cur = i;
                    break;
                }
            }

            float minX = 0;
            float maxX = 0;
            float setp = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / maxNum;
            minX = currentBaller.scopeOfActivities.X1 + setp * cur;
            maxX = currentBaller.scopeOfActivities.X1 + setp * (cur + 1);
            float bX = minX + (maxX - minX) * Mathf.Abs(CoreGameManager.current.football.transform.position.x + 34 * currentBaller.team.attackForward.z) / 68;

            bX = Mathf.Max(bX, -34);
            bX = Mathf.Min(bX, 34);
            float fd = 5f;
            if (futurePosition.x > bX + fd)
            {
                futurePosition.x = bX + fd;
            }
            else if (futurePosition.x < bX - fd)
            {
                futurePosition.x = bX - fd;
            }
            Debug.DrawLine(currentBaller.transform.position, futurePosition, Color.blue, 0.1f);
            // Runs at full speed toward the target while facing the ball; the run ends as soon as
            // isCanCatchUp turns false.
            currentBaller.ForwardTo(futurePosition, ff, ball.transform.position);
            yield return new WaitForEndOfFrame();
            if (!currentBaller.isCanCatchUp)
            {
                break;
            }
        }
        stopThisAi(currentBaller);
        yield break;
    }


    /// <summary>
    /// Undoes what think and execute set: the opponent's marker link, the stored mark, the catch-up
    /// flag, the collider and any grab or slide flag.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        lastDefinder_.lastCorePersionBaller = null;
        lastDefinder_ = null;
        currentBaller.isCanCatchUp = true;
        currentBaller.setBodyColliderEnabled(true);
        if (currentBaller.isGrabOrSlide)
        {
            currentBaller.isGrabOrSlide = false;
        }
    }

}
