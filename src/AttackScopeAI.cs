/*
 * Moves a non-possessing attacker toward a random spot inside a zone set by their position, then
 * hands control back. execute turns the baller's collider off, takes a target from STTarget and
 * steers toward it each frame. It stops when the spot is reached, a random 0.5 to 1 s budget runs
 * out, the team stops attacking, or the baller gets involved with the ball, and it turns the
 * collider back on at each exit. STTarget draws a point from x and z ranges built from card
 * position, outline z and attack direction. It then moves the point away from the ball, limits
 * back lines by defensive tactic, and lets training match states replace it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UniLinq;
using System;

public class AttackScopeAI : NonHoldingBallAI
{
    /// <summary>
    /// Target chosen before the movement loop; new targets picked inside the loop do not update it.
    /// </summary>
    public Vector3 movetTarget_;
    public AttackScopeAI()
    {
        level++;

        ratio = 0.1234f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {

        // The collider stays off while the baller runs into position; each exit path below turns
        // it back on.
        currentBaller.setColiderState(false);


        // Time budget in seconds: the run ends after a random 0.5 to 1 s of accumulated deltaTime,
        // even if the spot is not reached.
        float killTime = UnityEngine.Random.Range(0.5f, 1.0f);

        this.onBeforeRealExecute(currentBaller);

        var pos = Vector3.zero;


        pos = STTarget(currentBaller);

        movetTarget_ = pos;

        float eTime = 0;

        // Keeps moving while the team still attacks and the baller is more than 0.5 units from the
        // target (0.25 is the squared distance).
        while (CoreGameManager.current.currentAttackingTeam == currentBaller.team && (pos - currentBaller.transform.position).sqrMagnitude > 0.25f)
        {
            // A non-normal match, stopAI, or this baller holding, receiving, chasing or last
            // holding the ball ends the run, after dynamicFormationPosition is set to the far-off
            // 999 vector.
            if (!this.isMatchNormal() || CoreGameManager.current.possessingBaller == currentBaller
                || CoreGameManager.current.receivingBaller == currentBaller || CoreGameManager.current.attackChasingBaller == currentBaller
            || CoreGameManager.current.lastHoldingBaller == currentBaller || currentBaller.stopAI)
            {

                currentBaller.dynamicFormationPosition = new Vector3(999, 999, 999);

                currentBaller.setColiderState(true);

                yield break;
            }

            // With the ball loose and this baller the team's nearest to it, the run ends without
            // touching dynamicFormationPosition.
            if (CoreGameManager.current.possessingBaller == null && CoreGameManager.current.receivingBaller == null)
            {

                if (currentBaller.team.nearestBallerOfBall == currentBaller)
                {

                    currentBaller.setColiderState(true);

                    yield break;

                }

            }

            // Wingers and strikers get a fresh random target every frame, so their goal point
            // shifts within the zone while they run; other positions keep the first one.
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LW || currentBaller.formationPosInfo.cardPosition == CardPostion.RW || currentBaller.formationPosInfo.cardPosition == CardPostion.ST)
            {

                pos = STTarget(currentBaller);


            }

            Debug.DrawLine(currentBaller.transform.position, pos, Color.green, 0.1f);

            // Within 4 units of the target the baller faces the ball; farther away it faces the
            // target it is running to.
            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, pos) < 4)
            {

                currentBaller.ForwardToWithVelocity(pos, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            }
            else
            {


                currentBaller.ForwardToWithVelocity(pos, currentBaller.getMaxVelocity(), pos);

            }

            yield return new WaitForEndOfFrame();

            // Time is added once per frame from GM.current.deltaTime and checked against killTime.
            eTime += GM.current.deltaTime;

            if (eTime > killTime)
            {

                currentBaller.setColiderState(true);

                yield break;

            }
        }

        // Leaving the loop because the attacking team changed also sets the far-off dynamic
        // formation spot; reaching the target does not.
        if (CoreGameManager.current.currentAttackingTeam != currentBaller.team)
        {

            currentBaller.dynamicFormationPosition = new Vector3(999, 999, 999);

        }

        currentBaller.setColiderState(true);

    }

    /// <summary>
    /// Builds an x range (x1..x2), then a z range (z1..z2) set back from the outline z against the
    /// attack direction, draws a random point and corrects it. Later blocks overwrite earlier ones,
    /// so a B-type baller's lane beats the midfield and ST ranges.
    /// </summary>
    private Vector3 STTarget(Baller currentBaller)
    {

        Vector3 pos;

        var football = CoreGameManager.current.football;

        // kk is +1 when the baller stands on the positive-x side and -1 on the negative side, and
        // mirrors the x ranges to that side.
        float kk = Mathf.Abs(currentBaller.transform.position.x) / currentBaller.transform.position.x;

        float x, z;

        float maxFormationx = GM.current.field.Width;

        var x1 = currentBaller.formationPosition.x;

        // Default x range runs from the formation x out to 1 unit inside the touchline on the
        // current side; with a width of 68, x2 is 33 * kk.
        var x2 = (maxFormationx * 0.5f - 1) * kk;

        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.CAM)
        {

            // Midfielders roam 10 units either side of their formation |x|, with the outer edge
            // capped at half width minus 1; e.g. formation x 20, width 68 and kk 1 give x1 10 and
            // x2 30.
            float xAbs = Mathf.Abs(currentBaller.formationPosition.x);

            x1 = (xAbs - 10f) * kk;

            if (xAbs + 10f > maxFormationx * 0.5f)
            {

                x2 = (maxFormationx * 0.5f - 1) * kk;

            }
            else
            {

                x2 = (xAbs + 10f) * kk;

            }

        }

        if (currentBaller.positionType == CardPostionMini.ST)
        {

            // Ballers with mini position ST range from half their formation x to x = 0.
            x1 = currentBaller.formationPosition.x * 0.5f;

            x2 = 0;


        }

        if (currentBaller.positionType == CardPostionMini.B)
        {

            // Ballers sharing this card position are sorted by table x, so each gets one lane of
            // scopeOfActivities; the index comes from the first baller with the same table x.
            var ballers = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();

            int ballersCount = ballers.Length;


            int currentBallerCount = 0;

            for (int i = 0; i < ballers.Length; i++)
            {

                if (currentBaller.tableFormationPosition.x == ballers[i].tableFormationPosition.x)
                {

                    currentBallerCount = i;


                    break;

                }

            }

            float xMin = 0, xMax = 0;

            // Lane width is the activity span split evenly; e.g. X1 -30, X2 30 and 3 ballers give
            // lanes of 20, and index 1 covers -10..10.
            float width = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / ballersCount;

            xMin = currentBaller.scopeOfActivities.X1 + width * currentBallerCount;

            xMax = currentBaller.scopeOfActivities.X1 + width * (currentBallerCount + 1);

            // Inside the lane, x follows the ball's x shifted by 34 along attack direction, over
            // 68. In the example, a ball at x 0 with attackForward.z 1 gives 34/68 = 0.5 and x =
            // 0, before ±2 jitter and a clamp to ±34.
            x = xMin + (xMax - xMin) * Mathf.Abs(CoreGameManager.current.football.transform.position.x + 34 * currentBaller.team.attackForward.z) / 68f;

            x += UnityEngine.Random.Range(-2f, 2f);

            x = Mathf.Max(x, -34);

            x = Mathf.Min(x, 34);

            // x1 equals x2, so the later Random.Range returns this x unchanged.
            x1 = x;

            x2 = x1;

        }

        if (currentBaller.debugPrint)
            Debug.Log(currentBaller.data.name + ": xLimit1:" + x1 + " :xLimit2:" + x2 + ":kk:" + kk);
        float attackDir = currentBaller.team.attackForward.z;

        float outLineZ = CoreGameManager.current.getOutLineZ();

        // Default z window lies 2 to 0.5 units short of the outline, against the attack direction;
        // LW, RW and ST get the same values again below.
        var z1 = outLineZ - 2f * attackDir;

        var z2 = outLineZ - 0.5f * attackDir;

        if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.CB ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
        {

            // Backs sit a fixed 30 units back. Midfield windows are 15 (CM, LM, RM), 7 (CAM) or 22
            // (CDM) back, widened by ±2 in absolute z; e.g. outline 40, attackDir 1 and CM give z
            // in 23..27.
            z1 = outLineZ - 30 * currentBaller.team.attackForward.z;

            z2 = z1;

        }

        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
        {

            z1 = outLineZ - 15 * attackDir - 2;

            z2 = outLineZ - 15 * attackDir + 2;

        }

        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CAM)
        {

            z1 = outLineZ - 7 * attackDir - 2;

            z2 = outLineZ - 7 * attackDir + 2;

        }


        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CDM)
        {

            z1 = outLineZ - 22 * attackDir - 2;

            z2 = outLineZ - 22 * attackDir + 2;

        }

        if (currentBaller.formationPosInfo.cardPosition == CardPostion.LW ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RW || currentBaller.formationPosInfo.cardPosition == CardPostion.ST)
        {

            z1 = outLineZ - 2 * attackDir;

            z2 = outLineZ - 0.5f * attackDir;

        }

        x = UnityEngine.Random.Range(x1, x2);

        z = UnityEngine.Random.Range(z1, z2);

        z = Mathf.Max(z, -51.5f);

        z = Mathf.Min(z, 51.5f);

        pos = new Vector3(x, 0, z);

        // A target within 4 units of the ball moves to 4 units either side of the ball's x, with
        // the side set by the ball's local x to the baller times the attack direction; only x
        // changes.
        if (currentBaller.disBetweenTwoPoints(pos, football.transform.position) < 4)
        {

            if (currentBaller.transform.InverseTransformPoint(football.transform.position).x * currentBaller.team.attackForward.z < 0)
            {

                x = football.transform.position.x + 4;

            }
            else
            {

                x = football.transform.position.x - 4;

            }

            pos.x = x;

        }

        float ballz = football.transform.position.z;



        // Defensive tactics limit back lines. FrontCourt keeps backs at most 15 into the attacking
        // half, and each branch keeps them at most 5 units ahead of the ball along the attack
        // direction: e.g. attackDir 1, ball z 8 and pos z 15 give 13.
        if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt)
        {

            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
            {

                if (attackDir > 0)
                {

                    if (pos.z > 15)
                        pos.z = 15;
                }
                else if (pos.z < -15)
                {

                    pos.z = -15;
                }

                if (currentBaller.team.attackForward.z * pos.z > currentBaller.team.attackForward.z * (ballz + currentBaller.team.attackForward.z * 5))
                {

                    pos.z = ballz + currentBaller.team.attackForward.z * 5;

                }

            }



        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.Stance)
        {

            // Stance keeps backs from crossing z = 0 toward the attack.
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
            {

                if (currentBaller.team.attackForward.z * pos.z > 0)
                {

                    pos.z = 0;

                }

                if (attackDir > 0 && pos.z > 0 || attackDir <= 0 && pos.z < 0)
                {

                    pos.z = 0;

                }

                if (currentBaller.team.attackForward.z * pos.z > currentBaller.team.attackForward.z * (ballz + currentBaller.team.attackForward.z * 5))
                {

                    pos.z = ballz + currentBaller.team.attackForward.z * 5;

                }

            }


        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.Bus)
        {

            // Bus applies the same halfway and ball limits to backs and CDM.
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB || currentBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.RB || currentBaller.formationPosInfo.cardPosition == CardPostion.CDM
                )
            {

                if (attackDir > 0 && pos.z > 0 || attackDir <= 0 && pos.z < 0)
                {

                    pos.z = 0;
                }

                if (currentBaller.team.attackForward.z * pos.z > currentBaller.team.attackForward.z * (ballz + currentBaller.team.attackForward.z * 5))
                {

                    pos.z = ballz + currentBaller.team.attackForward.z * 5;

                }

            }

        }

        // Training match states run last and replace the computed target; here the target is 45
        // units along world +z, whatever the attack direction.
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
        {

            pos = new Vector3(currentBaller.transform.position.x, 0, currentBaller.transform.position.z + 45);


        }

        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && currentBaller.data.id == 90007)
        {

            pos = new Vector3(currentBaller.transform.position.x, 0, 38f);


        }

        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {

            // Target z is that of teamA's baller at index 7, but never behind this baller's own
            // current z.
            var z7 = CoreGameManager.current.teamA.ballers[7].transform.position.z;

            if (currentBaller.transform.position.z > z7)
            {

                z7 = currentBaller.transform.position.z;

            }


            pos = new Vector3(currentBaller.transform.position.x, 0, z7);

        }

        if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall && currentBaller.data.id == 90050)
        {

            // stopTickMoveTo is cleared before the target is set to z 38 at the current x.
            if (currentBaller.stopTickMoveTo)
            {

                currentBaller.stopTickMoveTo = false;

            }

            pos = new Vector3(currentBaller.transform.position.x, 0, 38f);


        }

        return pos;
    }

}
