/*
 * Runs a long-pass skill to the receiver stored in
 * CoreGameManager.thinkNextBallerForLongPassLMAndRMSkill. It follows the long-ball sequence: turn,
 * place the ball, show the effect and play a random side animation. It then kicks at param.hitTime
 * and waits out the ending time in two parts. The target is a point 10 units goal-ward of the
 * receiver, pulled 5 units back toward the passer. Time is slowed with no offline check, and
 * stopThisAi restores the collider and velocity and clears nextBaller_ on each exit after the
 * collider is disabled.
 */
using System;
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class LongPassLMAndRMSkillAI : ShootWhileHoldingAI
{
    protected Baller nextBaller_;

    protected Baller otherTeamNextBaller_;

    protected Vector3 targetPos;

    public float followTimeLimit = 20f;

    public string L = "LongBallL";
    public string R = "LongBallR";

    public LongPassLMAndRMSkillAI()
    {
        level = 200;
        ratio = 0.11171f;
        param = AnimatorParam.SkillLongBall;
        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;
    }

    protected override bool ready(Baller currentBaller)
    {
		return base.ready(currentBaller);
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        nextBaller_ = CoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill;

        
        // A missing receiver or lost possession ends the skill before the collider is touched, so
        // no cleanup is needed.
        if (nextBaller_ == null)
        {
            UnityEngine.Debug.Log("nextBaller_ is null");
            yield break;
        }
        if (CoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }
        Football _football = CoreGameManager.current.football;
        currentBaller.setBodyColliderEnabled(false);
        targetPos = GenerateBallNewPosition(currentBaller, CoreGameManager.current.football, nextBaller_);
        currentBaller.TurnToAtOnce(targetPos);

        currentBaller.setTempVelocity(Vector3.zero);

        string skillAudioID = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioID.ToString());
        CoreGameManager.current.stopKinetic();
        setFootballPosition(currentBaller, _football);

        GameObject _giEffect = CoreGameManager.current.showSkillEffect(GM.current.transform, 116);
        _giEffect.transform.position = currentBaller.transform.position + new Vector3(0f, 4.08f, 0f);
        _giEffect.transform.rotation = currentBaller.transform.rotation;

        // Picks either animation with equal odds, regardless of where the target lies.
        string paramName = (UnityEngine.Random.Range(0, 100) < 50) ? L : R;
        currentBaller.animator.Play(paramName, 0, 0f);
        currentBaller.animator.Update(0f);

        GM.current.ScaleTimeTemporarily(0.5f, 2f);

        for (float timer = 0f; timer < param.hitTime; timer += GM.current.deltaTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        CoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
        CoreGameManager.current.lastShootBaller = currentBaller;

        // A target 30 or more units from the centre line along z triggers openGoalCheck before the
        // pass.
        if (Mathf.Abs(targetPos.z) >= 30f)
        {
            _football.openGoalCheck();
        }
        currentBaller.passBall(targetPos, nextBaller_, PassType.PassTo10M);

        for (float timer = 0f; timer < 0.5f; timer += GM.current.deltaTime)
        {

            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        // Together with the 0.5 wait above, this totals waitingTimeWhenEnding unless that value is
        // below 0.5.
        for (float timer = 0f; timer < param.waitingTimeWhenEnding-0.5f; timer += GM.current.deltaTime)
        {

            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        stopThisAi(currentBaller);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
    }

    protected void setFootballPosition(Baller currentBaller, Football football)
    {
        // The local offset is 0.35 forward and 0.11 up from the passer.
        var offset = Vector3.forward * 0.35f + Vector3.up * 0.11f;
        football.transform.position = currentBaller.transform.TransformPoint(offset);
    }

    /// <summary>
    /// Moves the receiver's point 10 units straight toward the goal line, then pulls it back 5
    /// units along the passer's line. For example, with passer (0,0,0), receiver (20,0,10) and goal
    /// z 50, willTargetPos is (20,0,20); with a measured distance of 28.28, the target is
    /// (16.46,0,16.46). A distance under 5 gives a negative length and puts the target behind the
    /// passer.
    /// </summary>
    protected Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        Vector3 _target;

        // v2 has no x change, so the 10-unit step runs parallel to the z axis.
        Vector3 v2 = new Vector3(nextBaller.transform.position.x, 0f, nextBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
        Vector3 _willTargetPos = nextBaller.transform.position + v2.normalized * 10f;
        Debug.Log("nextBaller.transform.position:"+ nextBaller.transform.position);
        Debug.Log("willTargetPos:"+ _willTargetPos);

        var _distance1 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, _willTargetPos);

        var _dis = _distance1 - 5;
        Debug.Log("disLimit2:" + _dis);
        Vector3 _targetPos = _willTargetPos - currentBaller.transform.position;
        _target = currentBaller.transform.position + _targetPos.normalized * _dis;

        Debug.Log("targetPos:" + _target);
        return _target;
    }
}
