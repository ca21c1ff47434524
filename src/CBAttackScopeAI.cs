/*
 * Picks a support spot for a non-holding baller and runs it there. Team ballers sharing its card
 * position are ordered by table-formation x, and its rank splits the scope's X1..X2 span into
 * equal strips; the ball's x places it within its strip. Depth follows the ball's z by position
 * band. For some back players it is capped by the defensive tactic, and it is kept no more than 5
 * units past the ball toward attack. The baller then moves at a distance-scaled speed until it
 * arrives, a 1–2 s budget runs out, the AI is stopped, or the last holder changes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class CBAttackScopeAI : NonHoldingBallAI
{
    public CBAttackScopeAI()
    {
        level++;
        ratio = 0.1234f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        var football = CoreGameManager.current.football;
        float direct = currentBaller.team.attackForward.z;
        var newPosition = currentBaller.transform.position;

        float speed = currentBaller.getMaxVelocity();
       
        // These are the ballers sharing this baller's card position, left to right by
        // table-formation x; their count l sets how many strips the scope is split into.
        var col = currentBaller.team.ballers.Where((a) => { return a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition; }).OrderBy((a) => { return a.tableFormationPosition.x; }).ToArray();
        int l = col.Length;
        int index = 0;
        // If no x matches, index stays 0 and the baller takes the first strip.
        for (int i = 0; i < col.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == col[i].tableFormationPosition.x)
            {
                index = i;
                break;
            }
        }
        
        float min = 0;
        float max = 0;
        float front = football.transform.position.z;
        float w = currentBaller.scopeOfActivities.Y2;
        float x = 0;
        float y = 0;
        float step = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / l;

        min = currentBaller.scopeOfActivities.X1 + step * index;
        max = currentBaller.scopeOfActivities.X1 + step * (index + 1);

        
        // Ball x is mapped to 0..1 across a 68-wide pitch from the side given by direct. Example:
        // X1 -34, X2 34, two ballers and index 0 give the strip -34..0; a ball at x 0 gives 0.5,
        // so x is -17 before the ±2 jitter.
        x = min + (max - min) * Mathf.Abs(CoreGameManager.current.football.transform.position.x + 34 * direct) / 68;
        x += Random.Range(-2f, 2f);
        x = Mathf.Max(x, -34);
        x = Mathf.Min(x, 34);

        int positionIndex = (int)currentBaller.formationPosInfo.cardPosition;

        // Card positions 2..4 track the ball by zone. With direct 1: front 10 gives y -15, front
        // -5 gives -25, front -20 gives -28, front -30 gives -34. Positions 0 and 1 match no band
        // and keep y at 0.
        if (positionIndex > 1 && positionIndex <= 4)
        {
            if (front * direct > 0)
            {
                y = front - 25 * direct;

            }
            else if (front * direct <= 0 && front * direct > -17)
            {
                y = -25 * direct;
            }
            else if (front * direct <= -17 && front * direct > -28.5)
            {
                y = front - 8 * direct;

            }
            else
            {
                y = front - 4 * direct;
            }


        }
        else if (positionIndex > 4 && positionIndex <= 9)
        {
            // This is halfway from Y2 toward the ball: Y2 -30 and front 10 give -10.
            y = w + (front - w) / 2;
        }
        else if (positionIndex > 9)
        {
            // This is a third of the way from Y2 toward the ball: Y2 -30 and front 10 give about
            // -16.7.
            y = w + (front - w) / 3;
        }

        if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt) //防线前压
        {
            // Only LB, CB and RB are capped. Multiplying by attackForward.z measures y along the
            // attack direction.
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB || currentBaller.formationPosInfo.cardPosition == CardPostion.CB || currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
            {

                // Pressing line: back line goes no further than z 15 on the attacking side.
                if (currentBaller.team.attackForward.z * y > 15)
                {
                    y = currentBaller.team.attackForward.z * 15;

                }
            }
        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.Stance) //防线退守/3后卫/4后卫
        {
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB || currentBaller.formationPosInfo.cardPosition == CardPostion.CB || currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
            {
                // Stance keeps these back players in their own half: any y past the centre line
                // toward attack becomes 0.
                if (currentBaller.team.attackForward.z * y > 0)
                {
                    y = 0;
                }
            }
        }
        else if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.Bus) //摆大巴 防线退守
        {
            // Bus applies the same own-half cap and extends it to CDM.
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB || currentBaller.formationPosInfo.cardPosition == CardPostion.CB
                || currentBaller.formationPosInfo.cardPosition == CardPostion.RB || currentBaller.formationPosInfo.cardPosition == CardPostion.CDM)
            {
                if (currentBaller.team.attackForward.z * y > 0)
                {
                    y = 0;
                }
            }
        }
         if (currentBaller.team.attackForward.z * y > currentBaller.team.attackForward.z * (front + currentBaller.team.attackForward.z * 5))//球正在后卫所负责的区域，只能去球前
        {
            y = front + currentBaller.team.attackForward.z * 5;
        }
        // The clamp to ±50 comes before the jitter, so the final y can reach ±52.
        y = Mathf.Max(y, -50);
        y = Mathf.Min(y, 50);
        y += Random.Range(-2f, 2f);

     

        newPosition = new Vector3(x, 0, y);

        var nextBaller = CoreGameManager.current.lastHoldingBaller;
        var nextPosition = nextBaller.transform.position;
        var distance = Vector3.Distance(newPosition, currentBaller.transform.position);

        // Closer targets get slower approaches: 6 away runs at 80 percent of max speed, 2 away at
        // 35 percent. A distance of exactly 0 leaves full speed.
        if (distance > 5f)
        {
            speed *= 0.8f;
        }
        else if (distance > 3f)
        {
            speed *= 0.6f;
        }
        else
            if (distance > 1f)
        {
            speed *= 0.35f;

        }
        else if (distance > 0)
        {
            speed *= 0.2f;
        }
        

        var t = 0f;
        var sec = Random.Range(1f, 2f);

        // The loop ends on arrival within 0.2, after the random 1–2 s budget, when stopAI is set,
        // or once the last holding baller changes.
        while (!currentBaller.IsEnterArea(newPosition, 0.2f) && t < sec && !currentBaller.stopAI && nextBaller == CoreGameManager.current.lastHoldingBaller)
        {
            // With the ball loose and this baller nearest to it on its team, the walk is
            // abandoned.
            if (((CoreGameManager.current.possessingBaller == null) && (CoreGameManager.current.receivingBaller == null)) && (currentBaller.team.nearestBallerOfBall == currentBaller))
            {
                break;
            }

            // The budget grows by the fixed step each pass, though each pass waits for the end of
            // a frame.
            t += GM.current.fixedDeltaTime;

            nextPosition = nextBaller.transform.position;

            currentBaller.ForwardTo(newPosition, speed, CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
        }
    }

}
