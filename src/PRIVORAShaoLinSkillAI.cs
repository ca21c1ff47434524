/*
 * Runs a tackle skill against the baller returned by getLastDefinder, which must exist, be on the
 * other team and be neither the keeper nor the tackler. The coroutine chases the target for up to
 * 20 seconds. It then rolls for success, charges energy and calls doSideTackle with a left or
 * right animation and foot effect. After a fixed animation time, a successful tackle also chases
 * the ball briefly. Every path past the early checks ends in stopThisAi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAShaoLinSkillAI : PRIVORATackleSkillAI
{
    private const string ShaoLinL = "ShaoLinL";
    private const string ShaoLinR = "ShaoLinR";

    public PRIVORAShaoLinSkillAI() : base()
    {
        level = 16;
        ratio = 0.1111f;
        param = PRIVORAAnimatorParam.ShaoLin;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        lastDefinder_ = getLastDefinder(currentBaller);
        // These early exits return before any state is changed, so stopThisAi is not needed.
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || 
            (lastDefinder_ && lastDefinder_.team == currentBaller.team))
        {
            yield break;
        }

        PRIVORABaller target = lastDefinder_;

        //追踪目标
        followTimeLimit = 20f;

        // Chases until within 1.5 units or until 20 seconds of CMM deltaTime run out; a timeout
        // still goes on to the tackle. The chase aborts if there is no team best defender, the
        // match is not Normal, stopAI is set or the last holder is a teammate.
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target.transform.position) > 1.5f && followTimeLimit > 0)
        {
            if (currentBaller.team.myTeamBestDefender != null 
            && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal 
            && !currentBaller.stopAI
            && PRIVORACoreGameManager.current.lastHoldingBaller.team != currentBaller.team)
            {
                currentBaller.ForwardTo(target.transform.position, currentBaller.getMaxVelocity(), target.transform.position);
            }
            else
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;

            followTimeLimit -= CMM.current.deltaTime;
        }

        //射程之内放技能
        Transform leftFootTransform = currentBaller.leftFootTransform;
        Transform rightFootTransform = currentBaller.rightFootTransform;

        GameObject leftEffectGameObject = null;
        GameObject rightEffectGameObject = null;

        // Takes the first child named "105(Clone)" under each foot; a foot without one leaves its
        // effect object null.
        if (leftFootTransform != null)
        {
            for (int i = 0, count = leftFootTransform.childCount; i < count; i++)
            {
                var tmp = leftFootTransform.GetChild(i);
                if (tmp != null && tmp.name.Equals("105(Clone)"))
                {
                    leftEffectGameObject = tmp.gameObject;
                    break;
                }
            }
        }

        if (rightFootTransform != null)
        {
            for (int i = 0, count = rightFootTransform.childCount; i < count; i++)
            {
                var tmp = rightFootTransform.GetChild(i);
                if (tmp != null && tmp.name.Equals("105(Clone)"))
                {
                    rightEffectGameObject = tmp.gameObject;
                    break;
                }
            }
        }

        //音效
        string targetAudioId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + targetAudioId);

        //方向
        float endTime = 0.6556667f;

        // A negative local x means the target is on the tackler's left, which selects ShaoLinL and
        // the left-foot effect.
        Vector3 lastLocalPosition = currentBaller.transform.InverseTransformPoint(target.transform.position);
        string stateName = lastLocalPosition.x < 0 ? ShaoLinL : ShaoLinR;

        target.lastGrabOrSlideBaller = currentBaller;
        doPassiveSkill(currentBaller, target);

        //追踪球， 若对方在跑的话， 则提前一步， 这样可以保证在防守者前面

        Vector3 turnToPoint = lastDefinder_.transform.position;

        Vector3 currentBallerNormalized = currentBaller.GetComponent<Rigidbody>().velocity.normalized;
        Vector3 lastDefinderNormalized = lastDefinder_.GetComponent<Rigidbody>().velocity.normalized;
        // Leads the target by 0.6 units along its velocity unless the two velocities point more
        // than about 120° apart (dot ≤ -0.5). A standing target has a zero normalized velocity, so
        // dot is 0 and turnToPoint stays at its position.
        float dot = Vector3.Dot(currentBallerNormalized, lastDefinderNormalized);
        if(dot > -0.5f)
        {
            turnToPoint = lastDefinder_.transform.position + lastDefinder_.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        }

        currentBaller.TurnToAtOnce(turnToPoint);

        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

        currentBaller.useRootMotionBySkill = true;

        // Integer Random.Range gives 1 to 99, so the roll passed on is 0.01 to 0.99. Active steal
        // protection or any of the three listed target skills forces failure regardless of the
        // roll.
        int randomValue = UnityEngine.Random.Range(1, 100);
        bool isSuccess = SideTackleSuccessRate(currentBaller, lastDefinder_, false, randomValue / 100f);
        if (target.skillDribblingAIForbitStealTime > 0)
        {
            isSuccess = false;
        }
        if (target.isSkillKuangFeng() || target.isSkillXiaDiKuangFeng() || target.isSkillXingYunLiuShui())
        {
            isSuccess = false;
        }
        // About half the time (49 of 99 values) this shows an effect and queues a buff; it does
        // not change isSuccess.
        if (target.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50)
        {
            PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            PRIVORACoreGameManager.current.addBuffDelay(target, currentBaller);
        }

        Vector3 ballerCenterPosition = currentBaller.transform.position;

        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0.0f);

        bool isLeft = lastLocalPosition.x < 0 ? true : false;
        if (isLeft)
        {
            showOrHideEffect(leftEffectGameObject, true);
        }
        else
        {
            showOrHideEffect(rightEffectGameObject, true);
        }

        // The tackler always pays half its hpMaxValue; only a successful tackle also consumes the
        // target's extra energy.
        ConsumeEnergyForShaoLin(target, currentBaller);
        if (isSuccess)
        {
            PRIVORACoreGameManager.current.consumeExtEnergy(target);
        }

        // The tackle destination is 1 unit from the tackler toward turnToPoint.
        Vector3 targetPosition = currentBaller.transform.position + (turnToPoint - ballerCenterPosition).normalized * 1f;

        //直接动
        doSideTackle(currentBaller, target, isSuccess, false, targetPosition, false, true);
        float currentTime = 0f;
        // Waits the fixed animation time in CMM deltaTime before hiding the foot effect.
        while (currentTime < endTime)
        {
            currentTime += CMM.current.deltaTime;
            yield return mms;
        }

        if (isLeft)
        {
            showOrHideEffect(leftEffectGameObject, false);
        }
        else
        {
            showOrHideEffect(rightEffectGameObject, false);
        }
        
        // After a successful tackle, drops root motion and runs toward the ball for up to 0.5
        // seconds or until within 1 unit, with the same abort conditions as the first chase.
        if (isSuccess)
        {
            currentBaller.resetTempVelocity(0f, 0f);
            currentBaller.useRootMotionBySkill = false;
            followTimeLimit = 0.5f;

            //如果在跑的话，就再跑一会
            while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 1 && followTimeLimit > 0)
            {
                if (currentBaller.team.myTeamBestDefender != null
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal
                && !currentBaller.stopAI
                && PRIVORACoreGameManager.current.lastHoldingBaller.team != currentBaller.team)
                {
                    currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                }
                else
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                
                yield return mms;

                followTimeLimit -= CMM.current.deltaTime;
            }
        }

        stopThisAi(currentBaller);
    }

    public void ConsumeEnergyForShaoLin(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        float rate = 0.5f;
        float currentValue = currentBaller.hpMaxValue * rate;
        currentBaller.consumeEnergy(currentValue, true);
    }
}
