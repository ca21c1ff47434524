/*
 * Runs a throw-in for teamA that the joystick triggers. think consumes a one-shot joystick flag.
 * execute turns the thrower toward a generated target and plays the throw animation. At the
 * animation's hit time it releases the ball from the hand-avatar position, then waits for the ball
 * to re-enter the field before unfreezing both teams and restoring normal play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineBallEightDirectionAI : EightDirectionAI
{
    public LineBallEightDirectionAI() : base()
    {
        param = AnimatorParam.LineThrowBall;
        // Adds 0.11 to the inherited ratio rather than replacing it, so the result depends on what
        // the base constructor set.
        ratio += 0.11f;
        priority = AIPriority.Immediately;
        colorButton = 1;
        type = AIType.Joystick;
    }

    protected override bool think(Baller baller)
    {
        // The flag is cleared whenever it is seen, even if the team or state check below fails, so
        // each joystick move is checked at most once.
        if(CoreGameManager.current.isUseJoystickMove)
        {
            CoreGameManager.current.isUseJoystickMove = false;

            if (baller.team == CoreGameManager.current.teamA && CoreGameManager.current.matchState == MatchState.LineHandBall)
            {
                return true;
            }
        }

        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.resetTempVelocity();  //reset vel to zero
        // The receiver is found before the target is generated and may be null; the else branch
        // below then decides from the target position alone.
        nextBaller_ = findPassedBaller(currentBaller);

        currentBaller.setTempVelocity(Vector3.zero);
        var passToPosition = GenerateBallNewPosition(currentBaller, CoreGameManager.current.football, nextBaller_);

        currentBaller.TurnToAtOnce(passToPosition);
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(param.stateName, 0, 0);
        currentBaller.animator.Update(0);

        /*
         * đợi ném
         */
        yield return new WaitForSeconds(param.hitTime);

        football.setColliderEnabled(false);

        currentBaller.hideFootballAvatar();
        currentBaller.setBodyColliderEnabled(false);
        isKickWhenExecute = true;
        currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");
        football.transform.position = currentBaller.footballAvatarPosition;

        // When the receiver stands outside the field, flagOfLineBall is cleared at once instead of
        // after the ball comes back in.
        if (nextBaller_ != null)
        {
            currentBaller.passBall(passToPosition, nextBaller_, PassType.LineHand);
            if (GM.current.field.isOutSide(nextBaller_.transform.position))
            {
                football.flagOfLineBall = false;
            }
        }
        else
        {
            currentBaller.passBall(passToPosition, nextBaller_, PassType.LineHand);
            if (GM.current.field.isOutSide(passToPosition))
            {
                football.flagOfLineBall = false;
            }
        }

        /*
         * ball in
         */
        while (GM.current.field.isOutSide(football))
            yield return new WaitForEndOfFrame();


        // Reached only after the loop above sees the ball inside the field; play resumes 0.1
        // seconds later, and the collider is restored 0.35 seconds after that.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        yield return new WaitForSeconds(0.1f);

        football.flagOfLineBall = false;
        // 設置比賽狀態
        CoreGameManager.current.matchState = MatchState.Normal;

        yield return new WaitForSeconds(0.35f);

        /*
         * end
         */
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.lookTarget = football.transform;
    }


}
