/*
 * Moves the referee when it stands deep at either end. think fires once its |z| passes half the
 * field length minus the goal-area width, and execute sends it at speed 4 toward a point derived
 * from the ball.
 */
using UnityEngine;
using System.Collections;

public class RefereeInGoalAreaAI : RefereeBallerAI
{
    public RefereeInGoalAreaAI()
    {
        level++;
        param = AnimatorParam.AirVolley;
    }
    protected override bool think(Baller currentBaller)
    {
        return Mathf.Abs(currentBaller.transform.position.z) > GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        Vector3 target = CoreGameManager.current.football.transform.position;
        // Clamps the target depth to 31 at the ball's end.
        if (Mathf.Abs(target.z) > 31f)
        {
            target.z = 31f 
                * Mathf.Sign(target.z);
        }
        // If the x gap is under 5 or over 15, the target is pushed outward by 5 or 15 on the
        // ball's x side. For example, ball x 10 and referee x 8 give target x 15, while ball x -20
        // and referee x 0 give -35.
        if (Mathf.Abs(target.x - currentBaller.transform.position.x) < 5f)
        {
            if (target.x > 0)
            {
                target.x += 5;
            }
            else
            {
                target.x -= 5;
            }
        }
        else if (Mathf.Abs(target.x - currentBaller.transform.position.x) > 15f)
        {
            if (target.x > 0)
            {
                target.x += 15;
            }
            else
            {
                target.x -= 15;
            }
        }

        onBeforeRealExecute(currentBaller);
        currentBaller.ForwardTo(target, 4f, target);
        yield return new WaitForFixedUpdate();
    }
   
}
