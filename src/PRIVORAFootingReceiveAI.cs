/*
 * Drives a player's foot receive of a pass as a coroutine. It measures the angle between the
 * player's run to the pass point and the ball's side of that point, then sorts it into one of four
 * receive clips. The player runs to the pass point, holds a low-receive pose and halts the ball's
 * kinetic flight. It then plays the mirrored clip and waits its hit and ending times. The private
 * helpers turn the angle bucket into an animator param, a residual turn angle and offset points.
 * stopThisAi restores the collider, head IK, rigidbody constraints and animator on every exit,
 * including the normal finish.
 */
using System.Collections;
using UnityEngine;



public class PRIVORAFootingReceiveAI : PRIVORATakePassAI
{


  /// <summary>
  /// These are angle buckets, with each value's number in ascending angle order.
  /// </summary>
  enum AngleReceiveAnimation : int
  {
    FRONT = 0,

    SIDE45 = 1,

    SIDE90 = 2,

    SIDE135 = 3
  }

  public PRIVORAFootingReceiveAI()
  {
    // This is only a starting value: execute replaces it with the result of getParam.
    param = PRIVORAAnimatorParam.FootingReceive;
    ratio = ratio + 0.004f;
    ballLeftTime = 0.18f;
  }

  protected override IEnumerator execute(PRIVORABaller currentBaller)
  {
    PRIVORAFootball football = PRIVORACoreGameManager.current.football;




    #region Define variable....

    football.needChangeVelicity = false;

    currentBaller.isHeadIKEnabled = true;
    currentBaller.lookTarget = football.transform;
    // The body collider stays off for the whole receive; stopThisAi turns it back on.
    currentBaller.setBodyColliderEnabled(false);

    Vector3 ballNextTickforward = football.tickPosition;

    Vector3 passPosForward = football.passPosition;
    ballNextTickforward.y = 0;
    passPosForward.y = 0;

    Vector3 ballerDirection = (passPosForward - currentBaller.transform.position).normalized;
    // ballerDirection points from the player to the pass point. PassDirection points from the pass
    // point back toward the ball's tick position. The angle is 0 when the ball comes straight at
    // the player and 180 when it arrives from behind.
    Vector3 PassDirection = (ballNextTickforward - passPosForward).normalized;

    ballerDirection.y = 0;
    PassDirection.y = 0;


    float clockwiseAngle = Vector3.Angle(ballerDirection, PassDirection);


    // When the ball is within 5 units of the pass point, a front receive is forced.
    if (Vector3.Distance(ballNextTickforward, passPosForward) <= 5f) clockwiseAngle = 0.0f;

    AngleReceiveAnimation animation = this.getReceiveAnimation(clockwiseAngle);

    this.param = this.getParam(animation);

    // This is the part of the angle beyond its bucket's base. For example, 100 falls into SIDE90
    // and gives 10.
    float angle = this.getTurnAngle(clockwiseAngle, animation);


    currentBaller.TurnToAtOnce(passPosForward);

    var turnDirection = currentBaller.transform.InverseTransformPoint(ballNextTickforward);
    bool left = turnDirection.x < 0 ? true : false;
    // The sign is +1 when the ball is on the player's left after facing the pass point, and -1
    // otherwise. It sets which way the look point is rotated.
    int leftRight = left ? 1 : -1;

    angle *= leftRight;

    Vector3 ballDirectionLook = PRIVORACoreGameManager.current.getPointOnCircleByCenter(passPosForward, ballerDirection, 3f, angle);

    // The run target is the flattened pass position, which was already flattened above.
    Vector3 ballDirectionLookNOY = passPosForward;
    ballDirectionLookNOY.y = 0;

    Vector3 nextForwardPosition = this.getBallTargetPoint(animation, ballDirectionLook, passPosForward);

    // For example, a flyTime of 1.0, an elapsed time of 0.4 and a hitTime of 0.25 give a waiting
    // budget of 0.35.
    float totalTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
    float diffTime = param.hitTime;


    float FootHittimeWatingTime = totalTime - diffTime;

    // While the ball is flying, the full remaining time is used, without subtracting the clip's
    // hit time.
    if (PRIVORACoreGameManager.current.isFlying() )
    {
      FootHittimeWatingTime = totalTime;
    }

    #endregion

    currentMagnitude = 999999;

    float elaspedTime = 0;
    // The arrival radius is 1 unit, looser than the 0.2 the chest receive uses.
    while (!currentBaller.IsEnterArea(ballDirectionLookNOY, 1f))
    {
      float distance = currentBaller.disBetweenTwoPoints(football.transform.position, passPosForward);

      if (currentBaller.stopAI || distance > currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || elaspedTime > FootHittimeWatingTime || PRIVORACoreGameManager.current.notNormalGame())
      {
        this.stopThisAi(currentBaller);
        yield break;
      }

      currentBaller.ForwardTo(ballDirectionLookNOY, currentBaller.getMaxVelocity(), ballDirectionLookNOY);

      yield return this.mms;

      elaspedTime = elaspedTime + CMM.current.deltaTime;
      currentMagnitude = distance;
    }

    // The player faces the rotated look point, stops and enters the low-receive pose. The distance
    // sentinel is reset for the waiting phase.
    currentBaller.TurnToAtOnce(ballDirectionLook);

    currentBaller.setTempVelocity(Vector3.zero, 0, 0);

    currentBaller.animator.SetInteger("LowReceiveAmount", 1);
    currentMagnitude = 999999;

    float diffTime2 = FootHittimeWatingTime - elaspedTime;
    float elaspedTime2 = 0;

    while (elaspedTime2 <= diffTime2)
    {
      float distance2 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosForward);

      if (currentBaller.stopAI || distance2 > currentMagnitude
            || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || elaspedTime > FootHittimeWatingTime || PRIVORACoreGameManager.current.notNormalGame()
            )
      {
        this.stopThisAi(currentBaller);
        yield break;
      }
      yield return new WaitForEndOfFrame();
      elaspedTime2 = elaspedTime2 + CMM.current.deltaTime;
      currentMagnitude = distance2;
    }
    currentBaller.animator.SetInteger("LowReceiveAmount", 0);
    onBeforeRealExecute(currentBaller, null);

    // Unlike the chest receive, the flight is halted before the trap clip starts. The hit time is
    // then waited afterwards.
    PRIVORACoreGameManager.current.stopKinetic();


    while (PRIVORACoreGameManager.current.isKineticUpdate())
    {
      Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
      yield return this.mms;
    }


    string stateZero = param.stateName;

    // SIDE45 takes the suffix of the ball's side. Every other bucket takes the opposite side, so a
    // ball on the left at 100 degrees gives the R variant of the SIDE90 clip.
    if (animation == AngleReceiveAnimation.SIDE45)
      stateZero += (left ? "L" : "R");
    else
      stateZero += (left ? "R" : "L");

    PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateZero);

    currentBaller.isHeadIKEnabled = false;
    currentBaller.useRootMotionBySkill = true;
    // The param float starts at 0 here, not at startParamValue.
    currentBaller.animator.SetFloat(param.paramName, 0);

    currentBaller.animator.Play(stateZero, 0, 0);
    currentBaller.animator.Update(0);
    elaspedTime = 0;


    float hitTime = param.hitTime;

    while (elaspedTime <= hitTime)
    {
      if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.notNormalGame())
      {
        this.stopThisAi(currentBaller);
        yield break;
      }
      yield return this.mms;
      elaspedTime = elaspedTime + CMM.current.deltaTime;
    }
    currentBaller.playCardName();

    if (PRIVORAMath.RandaomA_B(1, 3) == 1)
    {
      CMM.current.playSoundEffect("Audio/_21KickBall1");
    }
    else
    {
      CMM.current.playSoundEffect("Audio/_21KickBall2");
    }

    // The success rate is calculated only after the hit time has passed and the kick sound has
    // played.
    this.caculateReceiveBallSuccessRate(currentBaller);
    elaspedTime = 0;


    // In this ending wait every interruption aborts, half time and fouls included.
    while (elaspedTime <= param.waitingTimeWhenEnding)
    {
      if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.notNormalGame())
      {
        this.stopThisAi(currentBaller);
        yield break;
      }

      yield return this.mms;
      elaspedTime = elaspedTime + CMM.current.deltaTime;
    }

    this.executeEnd(currentBaller, football);
    this.stopThisAi(currentBaller);
    if (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
    {
      football.setColliderEnabled(false);
    }

    yield break;
  }

  /// <summary>
  /// Maps a bucket to its clip param, with FootReceiveFront as the fallback.
  /// </summary>
  private PRIVORAAnimatorParam getParam(AngleReceiveAnimation anim)
  {
    PRIVORAAnimatorParam param;

    if (anim == AngleReceiveAnimation.FRONT)
    {
      param = PRIVORAAnimatorParam.FootReceiveFront;
    }
    else if (anim == AngleReceiveAnimation.SIDE45)
    {
      param = PRIVORAAnimatorParam.FootReceiveSide45;
    }
    else if (anim == AngleReceiveAnimation.SIDE90)
    {
      param = PRIVORAAnimatorParam.FootReceiveSide90;
    }
    else if (anim == AngleReceiveAnimation.SIDE135)
    {
      param = PRIVORAAnimatorParam.FootReceiveSide135;
    }
    else
    {
      param = PRIVORAAnimatorParam.FootReceiveFront;
    }
    return param;
  }

  /// <summary>
  /// For SIDE90 and SIDE135 this moves 1.25 or 1.5 units against directionForward. FRONT and SIDE45
  /// keep the pass position.
  /// </summary>
  private Vector3 getForwardPoint(AngleReceiveAnimation anim, Vector3 directionForward, Vector3 passPosition)
  {
    Vector3 angle;
    if (anim == AngleReceiveAnimation.FRONT)
    {
      angle = passPosition;
    }
    else if (anim == AngleReceiveAnimation.SIDE45)
    {
      angle = passPosition;
    }
    else if (anim == AngleReceiveAnimation.SIDE90)
    {
      angle = passPosition + directionForward * -1.25f;
    }
    else if (anim == AngleReceiveAnimation.SIDE135)
    {
      angle = passPosition + directionForward * -1.50f;
    }
    else
    {
      angle = passPosition;
    }
    return angle;
  }

  /// <summary>
  /// Mirrors getForwardPoint. The offset runs along the unit direction from the pass position
  /// toward nextForwardPosition, so SIDE90 ends 1.25 units past the pass point.
  /// </summary>
  private Vector3 getBallTargetPoint(AngleReceiveAnimation anim, Vector3 nextForwardPosition, Vector3 passPosition)
  {
    Vector3 directionForward = (nextForwardPosition - passPosition).normalized;
    Vector3 angle;
    if (anim == AngleReceiveAnimation.FRONT)
    {
      angle = passPosition;
    }
    else if (anim == AngleReceiveAnimation.SIDE45)
    {
      angle = passPosition;
    }
    else if (anim == AngleReceiveAnimation.SIDE90)
    {
      angle = passPosition + directionForward * 1.25f;
    }
    else if (anim == AngleReceiveAnimation.SIDE135)
    {
      angle = passPosition + directionForward * 1.50f;
    }
    else
    {
      angle = passPosition;
    }
    return angle;
  }

  /// <summary>
  /// Bucket upper bounds are inclusive: 45 gives FRONT and 45.1 gives SIDE45. Inputs from
  /// Vector3.Angle fall between 0 and 180.
  /// </summary>
  private AngleReceiveAnimation getReceiveAnimation(float angle)
  {
    int side = Mathf.FloorToInt(angle / 45);
    AngleReceiveAnimation animation;

    if (angle <= 45)
    {
      animation = AngleReceiveAnimation.FRONT;
    }
    else if (angle <= 90)
    {
      animation = AngleReceiveAnimation.SIDE45;
    }
    else if (angle <= 135)
    {
      animation = AngleReceiveAnimation.SIDE90;
    }
    else if (angle <= 180)
    {
      animation = AngleReceiveAnimation.SIDE135;
    }
    else
    {
      animation = AngleReceiveAnimation.FRONT;
    }
    return animation;
  }

  /// <summary>
  /// Subtracts the bucket's base angle. For inputs from 0 to 180 the result stays between 0 and 45,
  /// so 60 gives SIDE45 and a result of 15.
  /// </summary>
  private float getTurnAngle(float angle, AngleReceiveAnimation anim)
  {
    float currentAngle;
    if (anim == AngleReceiveAnimation.FRONT)
    {
      currentAngle = 0;
    }
    else if (anim == AngleReceiveAnimation.SIDE45)
    {
      currentAngle = 45;
    }
    else if (anim == AngleReceiveAnimation.SIDE90)
    {
      currentAngle = 90;
    }
    else if (anim == AngleReceiveAnimation.SIDE135)
    {
      currentAngle = 135;
    }
    else
    {
      currentAngle = 0;
    }

    return angle - currentAngle;
  }

  protected override void stopThisAi(PRIVORABaller currentBaller)
  {
    PRIVORACoreGameManager.current.football.shootStarting = false;

    currentBaller.animator.SetInteger("LowReceiveAmount", 0);
    PRIVORACoreGameManager.current.receivingBaller = null;
    PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
    // Assigning constraints replaces all earlier flags, leaving only the rotation freeze.
    currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

    currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    currentBaller.resetTempVelocity(0, 0);
    currentBaller.useRootMotionBySkill = false;
    currentBaller.setBodyColliderEnabled(true);
    currentBaller.isHeadIKEnabled = false;
  }
}
