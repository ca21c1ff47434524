/*
 * Steers an attacking player who does not have the ball toward a randomly chosen support spot
 * while their team keeps the attack. execute is a coroutine that switches the player's collider
 * off, gets a target from STTarget and moves toward it at the end of each frame. It stops when the
 * player is within 0.5 units of the target, the team loses the attack, the player becomes involved
 * with the ball, or a random 0.5–1 s budget runs out. STTarget builds an x range from the player's
 * role and a z band measured back from getOutLineZ, limits defenders by the team's defensive
 * tactic, and applies training-mode overrides.
 */
using System.Collections; using UniLinq;
using UnityEngine;

/// <summary>
/// 进攻跑位
/// </summary>
public class PRIVORAAttackScopeAI : PRIVORANonHoldingBallAI
{
    /// <summary>
    /// Written once per run from the first target; later per-frame picks for wingers and strikers
    /// change only the local copy, not this field.
    /// </summary>
    public Vector3 movetTarget_;

    /// <summary>
    /// A single instance is reused on every loop iteration, so the coroutine does not allocate a
    /// new yield object each frame.
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    /// <summary>
    /// Increments the inherited level and sets the inherited ratio to 0.1234.
    /// </summary>
    public PRIVORAAttackScopeAI()
    {
        level++;
        ratio = 0.1234f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // The collider stays off for the whole run; every exit path below switches it back on.
        currentBaller.setColiderState(false);
        // Time budget in seconds; the loop stops once the accumulated deltaTime exceeds it.
        float attackScopeTime = UnityEngine.Random.Range(0.5f,1f);

        onBeforeRealExecute(currentBaller, null);

        Vector3 movetTarget = Vector3.zero;

        movetTarget = STTarget(currentBaller);

        movetTarget_ = movetTarget;

        float nowTima_ = 0f;

        // Compares squared distances, so the player counts as arrived inside a 0.5-unit radius
        // without a square root.
        while (PRIVORACoreGameManager.current.currentAttackingTeam == currentBaller.team &&
            (movetTarget - currentBaller.transform.position).sqrMagnitude > 0.5f * 0.5f)
        {
            // Ends the run at once when the match is not in its normal state, the player holds,
            // receives or chases the ball or held it last, or the AI is stopped;
            // dynamicFormationPosition is set to (999, 999, 999) on this path.
            if (!isMatchNormal() ||
                PRIVORACoreGameManager.current.possessingBaller == currentBaller ||
                PRIVORACoreGameManager.current.receivingBaller == currentBaller ||
                PRIVORACoreGameManager.current.attackChasingBaller == currentBaller ||
                PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller ||
                currentBaller.stopAI)
            {
                currentBaller.dynamicFormationPosition = new Vector3(999, 999, 999);
                currentBaller.setColiderState(true);

                yield break;
            }

            // With the ball loose and nobody receiving it, the team's nearest player to the ball
            // ends the run with its formation position left unchanged.
            if (PRIVORACoreGameManager.current.possessingBaller == null &&
                PRIVORACoreGameManager.current.receivingBaller == null &&
                currentBaller.team.nearestBallerOfBall == currentBaller)
            {
                currentBaller.setColiderState(true);

                yield break;
            }

            // Forwards draw a new random point every frame, so their destination moves while they
            // run; the 0.5-unit arrival test in the loop condition uses the latest pick.
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
            {
                movetTarget = STTarget(currentBaller);
            }


            // Closer than 4 units, the football's position is passed as the third argument;
            // farther away, the target itself is passed.
            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, movetTarget) < 4)
            {
                currentBaller.ForwardToWithVelocity(movetTarget,
                    currentBaller.getMaxVelocity(),
                    PRIVORACoreGameManager.current.football.transform.position);
            }
            else
            {
                currentBaller.ForwardToWithVelocity(movetTarget,
                    currentBaller.getMaxVelocity(),
                    movetTarget);
            }
            yield return waitForEndOfFrame;

            // Time is added after the frame's move, so a run always makes at least one move before
            // the budget can end it.
            nowTima_ += CMM.current.deltaTime;
            if (nowTima_ > attackScopeTime)
            {
                currentBaller.setColiderState(true);

                yield break;
            }
        }

        // Reached only when the loop condition fails: either the player arrived or the attack
        // passed to the other team, and only the second case resets the formation position.
        if (PRIVORACoreGameManager.current.currentAttackingTeam != currentBaller.team)
        {
            currentBaller.dynamicFormationPosition = new Vector3(999, 999, 999);
        }

        currentBaller.setColiderState(true);
    }

    /// <summary>
    /// Returns a ground-level point (y = 0). x and z are each drawn with Random.Range between two
    /// limits set by the role, and later rules may overwrite the result.
    /// </summary>
    private Vector3 STTarget(PRIVORABaller currentBaller)
    {
        // Gives +1 or -1 depending on which side of x = 0 the player currently stands.
        float signX = Mathf.Abs(currentBaller.transform.position.x) / currentBaller.transform.position.x;
        float xLimit1;
        float xLimit2;

            // Default x range runs from the formation x to 1 unit inside the touchline on the
            // player's side. With a width of 68 and signX = -1, xLimit2 is -33.
            var _fieldWidth = DFCGM.current.field.Width;
            xLimit1 = currentBaller.formationPosition.x;
            xLimit2 = (_fieldWidth * 0.5f - 1) * signX;

            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
            {
                // Midfielders get a band 10 units either side of |formation x|, mirrored to the
                // current side. With formation x = 20, signX = 1 and a half width of 34, the range
                // is 10..30. The outer edge becomes half width minus 1 only when pos + 10 exceeds
                // the half width.
                var pos = Mathf.Abs(currentBaller.formationPosition.x);
                xLimit1 = (pos - 10) * signX;
                if (pos + 10 > _fieldWidth * 0.5f)
                {
                    xLimit2 = (_fieldWidth * 0.5f - 1) * signX;
                }
                else
                {
                    xLimit2 = (pos + 10) * signX;
                }
            }
            //锋线安全跑位，x不做限制
            if (currentBaller.positionType == PRIVORACardPostionMini.ST)
            {
                // Strikers draw x between half their formation x and the centre line.
                xLimit1 = currentBaller.formationPosition.x * 0.5f;
                xLimit2 = 0;
            }
            //后卫跑位特殊
            if (currentBaller.positionType == PRIVORACardPostionMini.B)
            {
                // -99 marks the rank as not yet computed. The first call counts teammates with the
                // same cardPosition, sorts them by tableFormationPosition.x, and stores the count
                // and the index of the first entry whose x equals this player's. Later calls reuse
                // both values.
                if(currentBaller.AttackScopeAISameCount == -99)
                {
                    var baller_arr = currentBaller.team.ballers.Where(
                    delegate (PRIVORABaller _baller)
                    {
                        return _baller.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition;
                    })
                        .OrderBy(delegate (PRIVORABaller _baller) { return _baller.tableFormationPosition.x; }).ToArray();

                    currentBaller.AttackScopeAISameCount = baller_arr.Length;
                    for(int i=0;i< baller_arr.Length;i++)
                    {
                        if(currentBaller.tableFormationPosition.x == baller_arr[i].tableFormationPosition.x)
                        {
                            currentBaller.AttackScopeAISortNumber = i;
                            break;
                        }
                    }
                }
                //计算出球员安全的下区域
                float AttackScopeX1 = 0f;
                float AttackScopeX2 = 0f;
                // Splits the scopeOfActivities x span into equal slices, one per same-position
                // defender. With X1 = -30, X2 = 30, two defenders and rank 1, XMi is 30 and the
                // slice is 0..30.
                float XMi = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / currentBaller.AttackScopeAISameCount;
                AttackScopeX1 = currentBaller.scopeOfActivities.X1 + XMi * currentBaller.AttackScopeAISortNumber;
                AttackScopeX2 = currentBaller.scopeOfActivities.X1 + XMi * (currentBaller.AttackScopeAISortNumber+1);

                // Places x within the slice in proportion to |ball x + 34·attackForward.z| / 68.
                // With the ball at x = 0 and attackForward.z = 1 the fraction is 0.5, so the slice
                // 0..30 gives 15. Up to ±2 of jitter is then added and the result is clamped to
                // [-34, 34].
                xLimit1 = AttackScopeX1 + (AttackScopeX2 - AttackScopeX1) * Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.x + 34 * currentBaller.team.attackForward.z) / 68;
                xLimit1 += UnityEngine.Random.Range(-2f, 2f);
                xLimit1 = Mathf.Max(xLimit1, -34);
                xLimit1 = Mathf.Min(xLimit1, 34f);

                // Both limits end up equal, so the later Random.Range returns exactly this x.
                xLimit2 = xLimit1 ;
                xLimit1 = xLimit2;
            }

            if(currentBaller.debugPrint)
            {
                Debug.Log(currentBaller.data.name + ": xLimit1:" + xLimit1 + " :xLimit2:" + xLimit2 + ":kk:" + signX);
            }

        float zLimit1; float zLimit2;

        // By default z lies 0.5 to 2 units short of the out line against the attack direction. For
        // example, with an out line of 50 and signZ = 1 the band is 48..49.5.
        float signZ = currentBaller.team.attackForward.z;
        float outLinZ = PRIVORACoreGameManager.current.getOutLineZ();

        zLimit1 = outLinZ - 2 * signZ;
        zLimit2 = outLinZ - 0.5f * signZ;

        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
        {
            // Back-line players get a single z, 30 units behind the out line.
            zLimit1 = outLinZ - 30 * currentBaller.team.attackForward.z;
            zLimit2 = zLimit1;
        }
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
        {
            // The ±2 is not multiplied by signZ; the band stays 4 units wide around a centre 15
            // units back (7 for CAM and 22 for CDM below).
            zLimit1 = outLinZ - 15 * signZ - 2;
            zLimit2 = outLinZ - 15 * signZ + 2;
        }
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
        {
            zLimit1 = outLinZ - 7 * signZ - 2;
            zLimit2 = outLinZ - 7 * signZ + 2;
        }
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
        {
            zLimit1 = outLinZ - 22 * signZ - 2;
            zLimit2 = outLinZ - 22 * signZ + 2;
        }
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
        {
            zLimit1 = outLinZ - 2 * signZ;
            zLimit2 = outLinZ - 0.5f * signZ;
        }

        float xTarget, zTarget;

        xTarget = UnityEngine.Random.Range(xLimit1, xLimit2);
        zTarget = UnityEngine.Random.Range(zLimit1, zLimit2);
        // Clamps z to ±51.5 regardless of role.
        zTarget = Mathf.Max(zTarget, -51.5f);
        zTarget = Mathf.Min(zTarget, 51.5f);

        Vector3 _target = new Vector3(xTarget, 0, zTarget);

        // If the target falls within 4 units of the ball, x moves to 4 units from the ball's x.
        // The side is chosen from the ball's local x relative to the player, multiplied by the
        // attack direction.
        if (currentBaller.disBetweenTwoPoints(_target, PRIVORACoreGameManager.current.football.transform.position) < 4)
        {
            if (currentBaller.transform.InverseTransformPoint(PRIVORACoreGameManager.current.football.transform.position).x
                * currentBaller.team.attackForward.z < 0)
            {
                xTarget = PRIVORACoreGameManager.current.football.transform.position.x + 4;
            }
            else
            {
                xTarget = PRIVORACoreGameManager.current.football.transform.position.x - 4;
            }
            _target.x = xTarget;
        }

        float footballForward = PRIVORACoreGameManager.current.football.transform.position.z;

        // FrontCourt: back-line players may go no further than z = ±15 in the attack direction,
        // nor more than 5 units past the ball. For example, with signZ = 1 and the ball at z = 8,
        // a target z of 14 becomes 13.
        if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
        {
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
            {
                if (signZ > 0)
                {
                    if (_target.z > 15)
                    {
                        _target.z = 15f;
                    }
                }
                else
                {
                    if (_target.z < -15)
                    {
                        _target.z = -15f;
                    }
                }

                if (currentBaller.team.attackForward.z * _target.z > currentBaller.team.attackForward.z * (footballForward + currentBaller.team.attackForward.z * 5))
                {
                    _target.z = footballForward + currentBaller.team.attackForward.z * 5;
                }
            }
        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Stance)
        {
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
            {
                // Stance: back-line players stay on their own half (z capped at 0 in the attack
                // direction) and no more than 5 units past the ball.
                if (currentBaller.team.attackForward.z * _target.z > 0)
                {
                    _target.z = 0;
                }

                if (signZ > 0)
                {
                    if (_target.z > 0)
                    {
                        _target.z = 0;
                    }
                }
                else
                {
                    if (_target.z < 0)
                    {
                        _target.z = 0;
                    }
                }

                if (currentBaller.team.attackForward.z * _target.z > currentBaller.team.attackForward.z * (footballForward + currentBaller.team.attackForward.z * 5))
                {
                    _target.z = footballForward + currentBaller.team.attackForward.z * 5;
                }
            }
        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Bus)
        {
            // Bus applies the same own-half and ball-plus-5 limits as Stance and adds CDM to the
            // limited roles.
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
            {
                if (signZ > 0)
                {
                    if (_target.z > 0)
                    {
                        _target.z = 0;
                    }
                }
                else
                {
                    if (_target.z < 0)
                    {
                        _target.z = 0;
                    }
                }

                if (currentBaller.team.attackForward.z * _target.z > currentBaller.team.attackForward.z * (footballForward + currentBaller.team.attackForward.z * 5))
                {
                    _target.z = footballForward + currentBaller.team.attackForward.z * 5;
                }
            }
        }

        // Training states replace the computed target entirely. Here the player runs 45 units
        // toward +z from the current position, whatever the attack direction.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
        {
            _target = new Vector3(currentBaller.transform.position.x, 0, currentBaller.transform.position.z + 45f);
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90007)
        {
            _target = new Vector3(currentBaller.transform.position.x, 0, 38f);
        }

        // Runs straight to the z of teamA's ballers[7], but never to a z lower than the player's
        // current z.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {
            float traveZ = PRIVORACoreGameManager.current.teamA.ballers[7].transform.position.z;
            if (currentBaller.transform.position.z > traveZ)
            {
                traveZ = currentBaller.transform.position.z;
            }
            _target = new Vector3(currentBaller.transform.position.x, 0, traveZ);
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && currentBaller.data.id == 90050)
        {
            // stopTickMoveTo is cleared before this player's target is set to z = 38.
            if (currentBaller.stopTickMoveTo)
            {
                currentBaller.stopTickMoveTo = false;
            }
            _target = new Vector3(currentBaller.transform.position.x, 0, 38f);
        }

        return _target;
    }
}
