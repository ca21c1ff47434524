/*
 * Adds a countdown to the base dribbling decision that periodically refuses it, and picks a side
 * value for the next ball position from where the baller stands and which side their formation
 * spot is on.
 */
using UnityEngine;

//盘带AI
//控球或者己方前方有没有策应球员
public class SideDribblingAI : DribblingAI
{
    private float dideDribblingDeltaTime_;
    private float elapsedTime_;


    public SideDribblingAI()
	{
		ratio = 0.3f;
		++level;
		priority = AIPriority.Medium;
        elapsedTime_ = dideDribblingDeltaTime_ = 5f;
    }


    protected override bool think(Baller currentBaller)
	{
		var ret = base.think(currentBaller);
		if (ret)
		{
            // The countdown only runs while the base check approves. When it reaches zero it
            // resets to 5 seconds and this tick returns false, so about every 5 seconds of
            // approval gives one refusal.
            elapsedTime_ -= GM.current.deltaTime;
            if (elapsedTime_ <= 0)
            {
                elapsedTime_ = dideDribblingDeltaTime_;
                return false;
            }
        }
		return ret;
	}

    protected override Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        //后场往前盘带
        float value = 0.0f;
        // If GoalAreaLength is 40 and x is 5, then 20 - 5 > 0, so the value is 45 when
        // formationPosition.x is positive.
        if (GM.current.field.GoalAreaLength * 0.5f - Mathf.Abs(baller.transform.position.x) > 0)
        {
            value = baller.formationPosition.x > 0f ? 45f : -45f;
        }
        else
        {
            value = baller.formationPosition.x > 0f ? -1f : 1f;
        }
        return baller.generateBallNextAttackPosition(value);
    }
}
