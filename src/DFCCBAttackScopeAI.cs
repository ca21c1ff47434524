/*
 * Picks a spot for a defender who is not holding the ball and walks them toward it for a short
 * while. Ballers sharing a card position split the scope width into equal bands, and the ball's x
 * places the target inside this baller's band. Depth follows the ball's z through a tier set by
 * card position, then a tactic cap, and is kept no more than 5 units past the ball. The coroutine
 * moves at a distance-scaled speed until arrival, timeout or a change of play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class DFCCBAttackScopeAI : PRIVORANonHoldingBallAI
{
    public DFCCBAttackScopeAI()
    {
        level++;
        this.ratio = 0.1234f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        var football = PRIVORACoreGameManager.current.football;
        var teamFactor = currentBaller.team.attackForward.z;
        var defensivePosition = currentBaller.transform.position;

        var mySpeed = currentBaller.getMaxVelocity();
        // Ballers with the same card position form one line, ordered by formation x; the loop
        // below finds this baller's slot, leaving it at 0 if no x matches.
        var ballerInfoList = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();//所整条线的人  
        var ballerCount = ballerInfoList.Length;
        var position = 0;
        for (var index = 0; index < ballerInfoList.Length; index++)
        {
            if (currentBaller.tableFormationPosition.x == ballerInfoList[index].tableFormationPosition.x)
            {
                position = index;
                break;
            }
        }

        var min = 0f;
        var max = 0f;
        var defY = football.transform.position.z;
        var backLine = currentBaller.scopeOfActivities.Y2;
        var defX = 0f;
        var defZ = 0f;
        // Each slot gets an equal share of the width: with X1 -30, X2 30 and three ballers, slot 1
        // spans -10 to 10.
        var spacing = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / ballerCount;
        min = currentBaller.scopeOfActivities.X1 + spacing * position;//左 
        max = currentBaller.scopeOfActivities.X1 + spacing * (position + 1);//右 

        // Ball x shifted by 34 along the attack direction and divided by 68 gives the fraction
        // across the band: with teamFactor 1 and ball x 0 it is 0.5, the band's middle.
        defX = min + (max - min) * (Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.x + 34.0f * teamFactor) / 68.0f);

        // Up to 2 units of random sideways jitter, then the result is held within -34 to 34.
        defX += UnityEngine.Random.Range(-2f, 2f);
        defX = Mathf.Max(defX, -34);
        defX = Mathf.Min(defX, 34);

        //调整后卫防守角色的层次化
        var index_biginner = (int)currentBaller.formationPosInfo.cardPosition;
        // Card position values 2–4, 5–9 and above 9 use different depth rules; 1 or below leaves
        // defZ at 0.
        if (1 < index_biginner && index_biginner <= 4)
        {
            // Traced with teamFactor 1: ball z 10 gives -15, ball z -10 gives a fixed -25, -20
            // gives -28, and -30 gives -34.
            if (defY * teamFactor > 0)
            {
                defZ = defY - 25 * teamFactor;
            }
            else if (defY * teamFactor <= 0 && defY * teamFactor > -17)
            {
                defZ = -25 * teamFactor;
            }
            else if (defY * teamFactor <= -17 && defY * teamFactor > -28.5)
            {
                defZ = defY - 8 * teamFactor;
            }
            else
            {
                defZ = defY - 4 * teamFactor;
            }
        }
        else if (4 < index_biginner && index_biginner <= 9)
        {
            // Halfway from Y2 to the ball: Y2 -40 and ball z 0 give -20, while the branch below
            // takes a third and gives about -26.7.
            defZ = backLine + (defY - backLine) / 2.0f;
        }
        else if (9 < index_biginner)
        {
            defZ = backLine + (defY - backLine) / 3.0f;
        }

        //战术调整加入###########################################################
        //如果为前场防守战术，则调整后卫位置
        if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
        {
            // Tactic caps on depth along the attack direction: FrontCourt keeps LB, CB and RB at
            // 15 or less, while Stance and Bus hold them at 0 or behind, Bus also holding CDM.
            if ((currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB
                )
                && currentBaller.team.attackForward.z * defZ > 15
                )
            {
                defZ = currentBaller.team.attackForward.z * 15;
            }
        }
        //如果为站位防守战术，则调整后卫位置
        else if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Stance)
        {
            if ((currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB
                )
                && currentBaller.team.attackForward.z * defZ > 0)
            {
                defZ = 0;
            }
        }
        //如果为大巴战术则调全体后卫和防守型中卫的位置
        else if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Bus)
        {
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB
                || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM
                )
            {
                if (currentBaller.team.attackForward.z * defZ > 0)
                {
                    defZ = 0;
                }
            }
        }


        //不要跑在球前
        if (currentBaller.team.attackForward.z * defZ > currentBaller.team.attackForward.z * (defY + currentBaller.team.attackForward.z * 5))
        {
            // With teamFactor 1 and ball z 10, a defZ of 20 is pulled back to 15.
            defZ = defY + currentBaller.team.attackForward.z * 5;
        }
        defZ = Mathf.Max(defZ, -50);
        defZ = Mathf.Min(defZ, 50);
        defZ += UnityEngine.Random.Range(-2f, 2f);
        defensivePosition = new Vector3(defX, 0, defZ);
        // The holder at start is kept so the loop stops once possession moves to someone else.
        var currentHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
        var footballPosition = currentHoldingBaller.transform.position;

        var distanceA = Vector3.Distance(defensivePosition, currentBaller.transform.position);
        // Closer targets mean slower movement: beyond 5 units runs at 80% of max velocity, beyond
        // 3 at 60%, beyond 1 at 35%, nearer at 20%.
        if (distanceA > 5.0f)
        {
            mySpeed *= 0.8f;
        }
        else if (distanceA > 3.0f)
        {
            mySpeed *= 0.6f;
        }
        else if (distanceA > 1.0f)
        {
            mySpeed *= 0.35f;
        }
        else if (distanceA > 0)
        {
            mySpeed *= 0.2f;
        }

        var durationTime = 0.0f;
        // A run lasts at most a random 1 to 2 seconds of summed fixedDeltaTime, ending early once
        // within 0.2 of the spot.
        var waitTime = UnityEngine.Random.Range(1f, 2f);

        while (!currentBaller.IsEnterArea(defensivePosition, 0.2f) && durationTime < waitTime)
        {
            //停止AI功能
            if (currentBaller.stopAI || currentHoldingBaller != PRIVORACoreGameManager.current.lastHoldingBaller)
            {
                break;
            }

            // With the ball loose and this baller the team's nearest to it, the loop ends and this
            // behaviour stops steering them.
            if (PRIVORACoreGameManager.current.possessingBaller == null && PRIVORACoreGameManager.current.receivingBaller == null && currentBaller.team.nearestBallerOfBall == currentBaller)
            {
                break;
            }
            else
            {
                durationTime += Time.fixedDeltaTime;
                var footballPositionB = currentHoldingBaller.transform.position;
                currentBaller.ForwardTo(defensivePosition, mySpeed, football.transform.position);
                //暂停一帧
                yield return new WaitForEndOfFrame();
                continue;
            }
        }


    }
}
