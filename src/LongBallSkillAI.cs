/*
 * Runs a long-ball skill as a coroutine. It picks the forward striker nearest the opponents' goal,
 * computes a point past that striker on the line to the goal centre, turns the passer toward it
 * and plays a random left or right kick animation. After the animation's hit time it applies
 * buffs, records the passer as last shooter and calls passBall, then waits out the rest of the
 * ending time. generateNextBaller fills nextBaller_ and targetPos, which execute then reads. Once
 * the collider is disabled, every exit goes through stopThisAi, whether the passer's stopAI flag
 * cut the skill short or it ran to the end.
 */
using System;
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class LongBallSkillAI : ShootWhileHoldingAI
{
    protected Baller nextBaller_;

    protected Baller otherTeamNextBaller_;

    protected Vector3 targetPos;

    public float followTimeLimit = 20f;

    /// <summary>
    /// Animation state names; execute plays one of the two with equal odds, whatever side the
    /// target is on.
    /// </summary>
    public string L = "LongBallL";
    public string R = "LongBallR";

    public LongBallSkillAI()
    {
        level = 200;
        ratio = 0.1117f;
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
        // Only the current ball holder may use the skill; leaving here, before the collider is
        // disabled, needs no cleanup.
        if (CoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }
        Football _football = CoreGameManager.current.football;
        // The body collider stays off until stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);

        generateNextBaller(currentBaller);

        currentBaller.TurnToAtOnce(targetPos);

        currentBaller.setTempVelocity(Vector3.zero);

        string skillAudioID = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioID.ToString());
        CoreGameManager.current.stopKinetic();
        // The ball is placed after the turn, so its local offset is applied in the passer's new
        // facing.
        setFootballPosition(currentBaller, _football);

        GameObject _giEffect = CoreGameManager.current.showSkillEffect(GM.current.transform, 116);
        // The effect is created under GM's transform, then moved 4.08 units above the passer and
        // aligned with the passer's facing.
        _giEffect.transform.position = currentBaller.transform.position + new Vector3(0f, 4.08f, 0f);
        _giEffect.transform.rotation = currentBaller.transform.rotation;

        string paramName = (UnityEngine.Random.Range(0, 100) < 50) ? L : R;
        currentBaller.animator.Play(paramName, 0, 0f);
        currentBaller.animator.Update(0f);

        if (!CoreGameManager.current.isOffLineAction)
        {
            GM.current.ScaleTimeTemporarily(0.5f, 2f);
        }

        // The timer advances by GM's deltaTime once per end-of-frame yield, so the kick waits
        // param.hitTime in that clock. stopAI is polled every frame and aborts with cleanup.
        for (float timer = 0f; timer < param.hitTime; timer += GM.current.deltaTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        // This compares the exact runtime type name, so only an instance whose concrete type is
        // named MoDiSkillAI takes this branch, never this class itself.
        if (this.GetType().FullName.Equals("MoDiSkillAI"))
        {
            CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
        }

        CoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
        CoreGameManager.current.lastShootBaller = currentBaller;

        // A target 30 or more units from the centre line along z makes the ball run openGoalCheck
        // before the pass.
        if (Mathf.Abs(targetPos.z) >= 30f)
        {
            _football.openGoalCheck();
        }
        currentBaller.passBall(targetPos, nextBaller_, PassType.LongBallSkillAI);

        // The ending wait is split into 0.5 and waitingTimeWhenEnding minus 0.5. If that total is
        // under 0.5, the second loop does not run, but this one still waits the full 0.5.
        for (float timer = 0f; timer < 0.5f; timer += GM.current.deltaTime)
        {

            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        for (float timer = 0f; timer < param.waitingTimeWhenEnding - 0.5f; timer += GM.current.deltaTime)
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
        // Undoes execute's collider and velocity changes and drops the receiver, so the next run
        // picks one afresh.
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
    }

    protected virtual void setFootballPosition(Baller currentBaller, Football football)
    {
        // The offset is in the passer's local space: 0.35 ahead and 0.11 up. The method is
        // virtual, so a subclass can place the ball differently.
        var offset = Vector3.forward * 0.35f + Vector3.up * 0.11f;
        football.transform.position = currentBaller.transform.TransformPoint(offset);
    }

    /// <summary>
    /// Candidates are strikers that are not offline, are not the passer and stand further along the
    /// attack direction than the passer, sorted by distance to the opposing goal centre. With no
    /// candidate, the passer becomes the receiver and the target stays Vector3.zero.
    /// </summary>
    private void generateNextBaller(Baller currentBaller)
    {

        Baller _gkBallerOfAnotherTeam = currentBaller.theOtherTeam.GKBaller;

        Baller[] noneOfflineBallers = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers,currentBaller);
        Vector3 _otherTeamGoalCenter = _gkBallerOfAnotherTeam.team.goalmouthCenterPoint;

        Baller _resultBaller = null;
        Vector3 _resultTargetPos = Vector3.zero;
        Baller[] _stBallerOrderByDis = noneOfflineBallers
                             .Where(a => a.positionType == CardPostionMini.ST)
                             .Where(a => a.transform.position.z * currentBaller.team.attackForward.z > currentBaller.transform.position.z * currentBaller.team.attackForward.z)
                             .Where(a=>currentBaller!=a)
                             .OrderBy(a => a.disBetweenTwoPoints(a.transform.position, _otherTeamGoalCenter)).ToArray();

        if (_stBallerOrderByDis.Length == 0)
        {
            _resultBaller = currentBaller;
        }
        else
        {
            _resultBaller = _stBallerOrderByDis[0];

            // In the long-pass training state, passer id 90041 swaps the receiver for the fixed
            // teamA slot 10.
            if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall &&
                currentBaller.data.id ==90041)
            {
                _resultBaller = CoreGameManager.current.teamA.ballers[10];
            }

            // _dir1 points from the receiver to the goal line at x = 0, and _dir2 points straight
            // down z to the goal line. Their angle turns a z gap into a length along _dir1.
            var _dir1= new Vector3(0, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - _resultBaller.transform.position;
            var _dir2 = new Vector3(_resultBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - _resultBaller.transform.position;

            float _angle = Vector3.Angle(_dir1, _dir2);

            var _xSign = Mathf.Abs(CoreGameManager.current.getOutLineZ())/CoreGameManager.current.getOutLineZ();
            // This is the length along _dir1 that reaches 5 units beyond the outline, on the side
            // given by the outline's sign. For example, with outline z 50, receiver (10,0,20) and
            // goal centre z 50: the angle is 18.43°, cos is 0.9487, value = 35 / 0.9487 = 36.89,
            // and the target is (-1.67, 0, 55).
            var _value = Mathf.Abs(((Mathf.Abs(CoreGameManager.current.getOutLineZ())+5)* _xSign - _resultBaller.transform.position.z) / Mathf.Cos(_angle*Mathf.Deg2Rad));

            _resultTargetPos = _resultBaller.transform.position + _dir1.normalized * (_value);

            if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall &&
                currentBaller.data.id == 90041)
            {

                _resultTargetPos = new Vector3(0, 0,CoreGameManager.current.teamB.ballers[7].transform.position.z+15);
            }

            // A target further from centre than the opposing keeper falls back to the receiver's
            // own position. In the example above, a keeper at z 50 triggers this.
            if (Mathf.Abs(_resultTargetPos.z) > Mathf.Abs(_gkBallerOfAnotherTeam.transform.position.z))
            {
                _resultTargetPos = _resultBaller.transform.position;
            }
        }

        nextBaller_ = _resultBaller;
        targetPos = _resultTargetPos;
    }
}
