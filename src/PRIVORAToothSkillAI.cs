/*
 * Runs a tackle skill that reuses PRIVORATackleSkillAI's target check, chase, aiming and success
 * rules. It spawns effect 117 on the right foot and moves it to the foot on the tackle side. It
 * plays ToothL or ToothR and holds for about 1.2 seconds. It passes true for two doSideTackle
 * flags that the base tackle passes as false, and it ends with stopThisAi without chasing the
 * ball.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAToothSkillAI : PRIVORATackleSkillAI
{
    private const string ToothL = "ToothL";
    private const string ToothR = "ToothR";
    public PRIVORAToothSkillAI()
    {
        this.level = 200;
        this.ratio = 0.1113f;
        this.param = PRIVORAAnimatorParam.Tooth;
        this.type = DFCAIType.Initiative;
        this.priority = DFCAIPriority.HighesetHigher;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        var football = PRIVORACoreGameManager.current.football;
        lastDefinder_ = getLastDefinder(currentBaller);
        // Leaves without stopThisAi when there is no target, or when the target is the opposing
        // keeper, this player or a teammate, since nothing has been changed yet.
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || (lastDefinder_ && lastDefinder_.team == currentBaller.team))
        {
            yield break;
        }
        var lastDefinder = lastDefinder_;
        followTimeLimit = 20f;
        // Chases for up to 20 seconds until within 1.5 units; on timeout the tackle still plays.
        while (followTimeLimit > 0f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinder.transform.position) > 1.5f)
        {
            if (currentBaller.team.myTeamBestDefender == null || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal
                || currentBaller.stopAI || PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(lastDefinder.transform.position, currentBaller.getMaxVelocity(), lastDefinder.transform.position);
            yield return mms;
            followTimeLimit -= CMM.current.deltaTime;
        }
        var leftFootTransform = currentBaller.leftFootTransform;
        var rightFootTransform = currentBaller.rightFootTransform;

        // The returned effect may be null, so each later use checks it first.
        GameObject eff = PRIVORACoreGameManager.current.showSkillEffect(rightFootTransform, 117);//for tooth

        var id = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + id);

        var localPosition = currentBaller.transform.InverseTransformPoint(lastDefinder.transform.position);
        var animationName = localPosition.x < 0 ? ToothL : ToothR;
        var mscTime = 1.1999999f;
        lastDefinder.lastGrabOrSlideBaller = currentBaller;
        //被动技能
        doPassiveSkill(currentBaller, lastDefinder);
        var lastDefinderPos = lastDefinder.transform.position;
        // Leads the target by 0.6 along its motion when the two directions are under 120 degrees
        // apart.
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, lastDefinder.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
        {
            lastDefinderPos = lastDefinder.transform.position + lastDefinder.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        }
        currentBaller.TurnToAtOnce(lastDefinderPos);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        // temp is 1 to 99, because Range with ints excludes the upper bound.
        var temp = UnityEngine.Random.Range(1, 100);
        var tackleSuccess = SideTackleSuccessRate(currentBaller, lastDefinder_, false, temp / 100f);
        if (lastDefinder.skillDribblingAIForbitStealTime > 0f)
        {
            tackleSuccess = false;
        }
        if (lastDefinder.isSkillKuangFeng() || lastDefinder.isSkillXiaDiKuangFeng() || lastDefinder.isSkillXingYunLiuShui())
        {
            tackleSuccess = false;
        }
        if (lastDefinder.isSkillMessiLighting())
        {// 梅西Lighting
            var dice = Random.Range(1, 100);
            if (dice < 50)
            {
                PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
                PRIVORACoreGameManager.current.addBuffDelay(lastDefinder, currentBaller);
            }
        }
        var shotPos = currentBaller.transform.position;
        currentBaller.animator.Play(animationName, 0, 0f);
        currentBaller.animator.Update(0f);
        var isL = localPosition.x < 0;
        // Reparents the effect to the foot on the tackle side and zeroes its local position so it
        // sits at that foot.
        if (eff)
        {
            if (isL)
            {
                eff.transform.SetParent(leftFootTransform);
            }
            else
            {
                eff.transform.SetParent(rightFootTransform);
            }
            eff.transform.localPosition = Vector3.zero;
        }
        if (eff)
        {
            showOrHideEffect(eff, true);
        }
        ConsumeEnergy(lastDefinder, currentBaller);
        float dis = 1f;
        var point = currentBaller.transform.position + (lastDefinderPos - shotPos).normalized * dis;
        // Unlike the base tackle, two flags are passed as true here.
        doSideTackle(currentBaller, lastDefinder, tackleSuccess, true, point, true, true);
        float timeCnt = 0f;
        while (timeCnt < mscTime)
        {
            timeCnt += CMM.current.deltaTime;
            yield return mms;
        }
        if (eff)
        {
            showOrHideEffect(eff, false);
        }
        // No ball chase follows, even on a successful tackle.
        stopThisAi(currentBaller);
    }
}
