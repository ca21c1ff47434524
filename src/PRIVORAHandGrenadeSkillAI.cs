/*
 * Performs a throw-in for the ball carrier. It picks a teammate, faces the target, plays the throw
 * animation and launches the ball as a LineHand pass. It then waits until the ball is back inside
 * the field before unfreezing both teams and returning the match to Normal. findPassedBaller ranks
 * teammates by how far they stand toward the opponent goal along z, and prefers those in the
 * opponent goal area and, among them, those whose first skill has skillType 5. When it returns
 * null, execute passes toward the GenerateBallNewPosition point instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAHandGrenadeSkillAI : PRIVORALineBallEightDirectionAI
{
    public PRIVORAHandGrenadeSkillAI() {
        param = PRIVORAAnimatorParam.LineThrowBall;
        // The base constructor runs first, so this adds 0.11 to the ratio it leaves.
        ratio += 0.11f;
        priority = DFCAIPriority.Immediately;
        colorButton = 1;
        type = DFCAIType.Joystick;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        currentBaller.setBodyColliderEnabled(false);        //持球者禁用碰撞盒
        currentBaller.resetTempVelocity();
        // Null only when the team has no baller other than the carrier; the branch before passBall
        // handles that case.
        nextBaller_ = findPassedBaller(currentBaller);

        currentBaller.setTempVelocity(Vector3.zero);
        Vector3 newBallPoint = GenerateBallNewPosition(currentBaller, PRIVORACoreGameManager.current.football, nextBaller_);
        currentBaller.TurnToAtOnce(newBallPoint);
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(param.stateName, 0, 0);
        currentBaller.animator.Update(0);
        // This wait uses scaled time in seconds, not counted fixed steps.
        yield return new WaitForSeconds(param.hitTime);

        currentBaller.hideFootballAvatar();
        currentBaller.setBodyColliderEnabled(false);
        isKickWhenExecute = true;

        currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");

        // The real ball takes the place of the hidden avatar before it is passed.
        football.transform.position = currentBaller.footballAvatarPosition;
        PRIVORACoreGameManager.current.ballFlyDelayTime("231");
        if (nextBaller_ != null)
        {
            Vector3 nextBallerPostion = nextBaller_.transform.position;
            // Aims at the receiver's position raised to a height of 0.5.
            nextBallerPostion.y = 0.5f;
            currentBaller.passBall(nextBallerPostion, nextBaller_, PRIVORAPassType.LineHand);
            // A target outside the field clears flagOfLineBall at once; otherwise the flag stays
            // set until after the ball is back in play.
            if(DFCGM.current.field.isOutSide(nextBaller_.transform.position))
            {
                football.flagOfLineBall = false;
            }
        }
        else
        {
            currentBaller.passBall(newBallPoint, nextBaller_, PRIVORAPassType.LineHand);
            if (DFCGM.current.field.isOutSide(newBallPoint))
            {
                football.flagOfLineBall = false;
            }
        }

        // Polls every 0.05 s while the ball is outside the field, so both teams stay frozen until
        // it comes in.
        while (DFCGM.current.field.isOutSide(football))
        {
            yield return new WaitForSeconds(0.05f);
        }
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        yield return new WaitForSeconds(0.1f);

        football.flagOfLineBall = false;
        // Play resumes only after the unfreeze and a 0.1 s pause.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        yield return new WaitForSeconds(0.35f);

        // This coroutine restores the collider, animator value and look target itself rather than
        // calling stopThisAi.
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.lookTarget = football.transform;
    }
       
    /// <summary>
    /// Picks the receiver in up to three rounds: goal-area teammates, then those whose first skill
    /// has skillType 5, each round falling back to the most advanced candidate. With one goal-area
    /// teammate that teammate wins; with none, the most advanced teammate overall wins.
    /// </summary>
    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller tempBaller = null;
        PRIVORABaller dealtTempBaller = null;

        // Multiplying z by this sign makes larger always mean nearer the opponent goal. For
        // example, with goal z -50, z -45 scores 45 and beats z -40, which scores 40.
        float directionPositive = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
            directionPositive = 1;

        List<PRIVORABaller> resultList = new List<PRIVORABaller>();
        for (int i = 0, j = currentBaller.team.ballers.Length; i < j; i++)
        {
            PRIVORABaller item = currentBaller.team.ballers[i];
            if (currentBaller == item) continue;
            if (currentBaller.theOtherTeam.isInGoalArea(item.transform.position))
            {
                resultList.Add(item);
            }
            // The strict comparison keeps the earlier baller in the array on equal z.
            if (dealtTempBaller == null || (item.transform.position.z * directionPositive > dealtTempBaller.transform.position.z * directionPositive))
            {
                dealtTempBaller = item;
            } 
        }
        if (resultList.ToArray().Length == 1)    //优先球员被选择 
        {
            tempBaller = resultList.ToArray()[0];
        }
        else if (resultList.ToArray().Length == 0)
        {
            tempBaller = dealtTempBaller;       //小于0找出最远的值（对方禁区外）
        }
        else
        {
            List<PRIVORABaller> specialResultList = new List<PRIVORABaller>();
            PRIVORABaller noSpecialTempBaller = null;
            for (int i = 0, j = resultList.ToArray().Length; i < j; i++)
            {
                // Reads only the first skill, so every goal-area candidate needs at least one
                // entry in skills.
                if (resultList[i].data.skills[0].skillType == 5)
                {
                    specialResultList.Add(resultList[i]);
                }
                if (noSpecialTempBaller == null || (resultList[i].transform.position.z * directionPositive > noSpecialTempBaller.transform.position.z * directionPositive))
                {
                    noSpecialTempBaller = resultList[i];       //小于0找出最远的值（对方禁区外）
                }
            }
            if (specialResultList.ToArray().Length == 1) {
                tempBaller = specialResultList.ToArray()[0];
            }
            else if (specialResultList.ToArray().Length == 0)
            {
                tempBaller = noSpecialTempBaller;       //小于0找出最远的值（对方禁区外）
            }
            else{               //特殊球员都存在的情况

                PRIVORABaller specialDealtTempBaller = null;
                for (int i = 0, j = specialResultList.ToArray().Length; i < j; i++)
                {
                    if (specialDealtTempBaller == null || (specialResultList[i].transform.position.z * directionPositive > specialDealtTempBaller.transform.position.z * directionPositive))
                    {
                        specialDealtTempBaller = specialResultList[i];       //小于0找出最远的值（对方禁区外）
                    }
                }
                tempBaller = specialDealtTempBaller;
            }
        }

        return tempBaller;
    }
}
