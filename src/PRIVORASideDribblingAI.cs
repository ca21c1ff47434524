/*
 * Dribbles at a side angle while the base dribbling think passes. A countdown that starts at 5 s
 * declines one think each time it runs out, then refills.
 */
using UnityEngine;
//侧滑带球行进
public class PRIVORASideDribblingAI : PRIVORADribblingAI{
    //侧滑间隔
    float dideDribblingDeltaTime_;
    //侧滑经过计时器
    float elapsedTime_;
    public PRIVORASideDribblingAI(){
        ratio = 0.3f;
        level++;
        priority = DFCAIPriority.Medium;
        elapsedTime_ = dideDribblingDeltaTime_ = 5f;
    }

    protected override bool think (PRIVORABaller currentBaller){
        bool returnValue = base.think(currentBaller);
        if(returnValue){
            // At 0.02 s per call, the timer reaches zero on the 250th accepted call; that call
            // returns false and refills the timer to 5.
            elapsedTime_ = elapsedTime_ - CMM.current.deltaTime;
            if(elapsedTime_ <= 0){
                elapsedTime_ = dideDribblingDeltaTime_;
                return false;
            }
        }
        return returnValue;
    }

	protected override Vector3 GenerateBallNewPosition(PRIVORABaller baller, PRIVORAFootball football)
	{
        float direction = 0;
		// Inside half the goal-area length on x, ±45 is used; outside it, ±1 is used. The sign
		// follows formationPosition.x.
		if( DFCGM.current.@field.GoalAreaLength * 0.5f - Mathf.Abs(baller.transform.position.x) > 0 )
		{
			direction = baller.formationPosition.x > 0 ? 45 : -45;
		}
		else 
		{
			direction = baller.formationPosition.x > 0 ? -1 : 1;
		}
		return baller.generateBallNextAttackPosition(direction);
	}
} // public class PRIVORASideDribblingAI : PRIVORADribblingAI{
