/*
 * A joystick-triggered forced shot on top of the air-volley behaviour; think always returns false,
 * and the stand point depends on ball speed.
 */
using UnityEngine;

public class ForceShootAI : AirVolleyAI
{
    public ForceShootAI()
    {
        //这是强制射门的级别，可自行改动
        ratio = 0.3234f;
        level = 6;
        forceMatch = true;
        param = AnimatorParam.ProwessShoot;
        priority = AIPriority.HighesetHigher;
        type = AIType.Joystick;
        priority = AIPriority.HighesetHigher;
    }

    protected override bool think(Baller currentBaller)
    {
        return false;
    }

    protected override Vector3 getStandPos(Vector3 fallPos, Baller currentBaller, Football football)
    {
        Vector3 returnValue;
        // A sqrMagnitude above 25 means a speed above 5. In that case the point is the trajectory
        // target offset by offsetPos times the attack z; otherwise it is the ball's current
        // position.
        if (football.GetComponent<Rigidbody>().velocity.sqrMagnitude > 25f)
        {
            returnValue = football.trajectory.targetPosition + currentBaller.team.attackForward.z * param.offsetPos;
        }
        else
        {
            returnValue = football.transform.position;
        }
        return returnValue;
    }



   
}
