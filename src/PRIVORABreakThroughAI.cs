/*
 * Dribbling breakthrough offered on the joystick when an opponent blocks the way ahead. think
 * needs a direct attack and then checks opponents found with 0 and 500 passed to
 * findNearbyBallers. It accepts the first opponent that has the attacker in front within 30
 * degrees. It also stores kickDir_, the side the attacker is on, which GenerateBallNewPosition
 * later reads. execute steers to the ball each physics step until close enough, then triggers the
 * animation parameter and turns the player after the hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABreakThroughAI : PRIVORADribblingAI
{
	private const float sqr_min_distance = 500f;
    private float kickDir_;

	public PRIVORABreakThroughAI()
    {
        level++;
        ratio = 0.6f;
		type = DFCAIType.Joystick;
        priority = DFCAIPriority.HighesetHigher;
        param = PRIVORAAnimatorParam.BreakThrough;
        colorButton = 3;
    }
	protected override bool think(PRIVORABaller currentBaller)
    {
        if (!currentBaller.isAttackDirect())
            return false;

		var nearbys = currentBaller.theOtherTeam.findNearbyBallers(currentBaller.transform.position, 0f, sqr_min_distance);
		if (nearbys.Count == 0)
			return false;

		foreach (var o in nearbys)
		{
			Vector3 ballerPosition = currentBaller.transform.position;
			// The attacker's position in the opponent's local frame: positive z means in front of
			// that opponent.
			Vector3 otherPosition = o.transform.InverseTransformPoint(ballerPosition);
			float dir = Mathf.Atan2(otherPosition.x, otherPosition.z);
            // Overwritten for each opponent checked, so the kept value belongs to the opponent
            // that returned true. A negative Atan2(x, z) gives 1, otherwise -1.
            kickDir_ = (dir < 0 ? 1 : -1);
			dir = Mathf.Abs(dir);
			//进攻在防守是前面
			if (otherPosition.z > 0 && dir < 0.5235988f)//0.5235988f = 30
				return true;
		}
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        
        var football = PRIVORACoreGameManager.current.football;

		while (true)
        {
            var xx = football.transform.position - currentBaller.transform.position;
            // sqrDitanceOfExecutingAnimation is inherited; it is compared against a squared
            // distance.
            if (xx.sqrMagnitude <= sqrDitanceOfExecutingAnimation)
            {
                isKickWhenExecute = true;
				onBeforeRealExecute(currentBaller, null);
                currentBaller.isHeadIKEnabled = false;
                Transform frontFoot = currentBaller.currentFrontFootCollider();
                // OPLeg is -1 when the front foot is the left foot, else 1.
                currentBaller.animator.SetFloat("OPLeg", frontFoot == currentBaller.leftFootTransform ? -1 : 1);
                currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

                yield return new WaitForSeconds(param.hitTime);
                onAnimationExecuting(currentBaller);

                // The new heading is applied only if this player still holds the ball after the
                // hit.
                if (PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller)
                {
                    Vector3 newPosition = GenerateBallNewPosition(currentBaller, football);
                    // The body collider stays off through the following 0.2 s wait and is then
                    // re-enabled.
                    currentBaller.setBodyColliderEnabled(false);
                    currentBaller.transform.LookAt(newPosition);
                }              

                yield return new WaitForSeconds(0.2f);
                currentBaller.setBodyColliderEnabled(true);
                
                currentBaller.ForwardTo(football.transform.position);
                yield return new WaitForSeconds(0.2f);
                
                currentBaller.isHeadIKEnabled = true;
                currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
                currentBaller.ForwardTo(football.transform.position);
                yield break;
            }
            // Approach stops if the team lost possession or another player became the holder.
            if ((PRIVORACoreGameManager.current.currentAttackingTeam != currentBaller.team)
               || (PRIVORACoreGameManager.current.lastHoldingBaller != currentBaller))
                yield break;
            currentBaller.ForwardTo(football.transform.position);
            // Steering happens once per physics step while the ball is out of reach.
            yield return new WaitForFixedUpdate();
        }

    }

	protected override Vector3 GenerateBallNewPosition(PRIVORABaller baller, PRIVORAFootball football)
	{
        // Only the z part of the rigidbody speed is used, clamped by breakBallVelocityFactor.
        float velocity = Mathf.Abs(baller.gameObject.GetComponent<Rigidbody>().velocity.z);
        velocity = baller.realData.breakBallVelocityFactor.clamp(velocity);

		Vector3 v = baller.team.attackForward * velocity;
        v *= PRIVORACoreGameManager.current.moveSpeedMultiplier;//新增比杯的球反弹力度调整

        // Rotates by 30 * kickDir_ degrees; for example, attackForward (0,0,1), speed 5 and
        // multiplier 1 give (0,0,5) turned 30 degrees one way or the other.
        v = PRIVORAMath.RotateYByCW(v, 30*kickDir_);

		return baller.transform.position + v;
	}

	/// <summary>
	/// Empty override: this AI does no cleanup when it stops.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
    {

    }
}
