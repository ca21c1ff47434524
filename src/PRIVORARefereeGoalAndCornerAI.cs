/*
 * Drives the referee during goal kicks and corner kicks. The AI is ready only in those two match
 * states. Its routine turns the referee, sets an animator float for a signal pose, waits hitTime
 * and then restores endParamValue. A corner won against team B also stops the music and plays a
 * club- or match-type variant of a voice clip.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using IFix;
public class PRIVORARefereeGoalAndCornerAI : PRIVORASingleMatchNoramlAI
{
	/// <summary>
	/// Each pose runs once per AI instance: the flags start true and are cleared after their pose
	/// plays.
	/// </summary>
	private bool useForGoalKickExeOnceTime_ = true;
	private bool useForCornerKickExeOnceTime_ = true;

	public PRIVORARefereeGoalAndCornerAI()
    {
		this.level++;
		this.priority = DFCAIPriority.Higheset;
		this.param = PRIVORAAnimatorParam.RefereeFoul;
	}

	protected override bool ready(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13756))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13756).__Gen_Wrap_30(this, currentBaller);    
		}    
		return base.baseReady(currentBaller) && (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick);
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13757))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13757).__Gen_Wrap_95(this, currentBaller);    
		}    
		return this.executeRoutine(currentBaller);
	}

	private IEnumerator executeRoutine(PRIVORABaller currentBaller)
	{
		// The clip suffix is "1" for a new club, "3" for a YoungCup match and "2" otherwise.
		if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick && PRIVORACoreGameManager.current.lastHoldingBaller.team == PRIVORACoreGameManager.current.teamB)
		{
			CMM.current.backgroudMusic.Stop();
			var text = "Audio/_40OurTeamCornerBall";
			if(DFCGM.current.PRIVORAPlayerClub.isNewClub())
			{
				text = text + "1";
			}
			else if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
			{
				text = text + "3";
			}
			else
			{
				text = text + "2";
			}
			CMM.current.playSoundEffect(text);
		}
		var referee = currentBaller as PRIVORARefereeBaller;
		PRIVORAFootball dfcfootball = PRIVORACoreGameManager.current.football;
		referee.ForwardTo(new Vector3(-999f, -999f, -999f), 0f, dfcfootball.transform.position);
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick && this.useForGoalKickExeOnceTime_)
		{
			if(PRIVORACoreGameManager.current.lastHoldingBaller != null)
			{
				// Faces yaw 0 by default, or yaw 180 when team A last held the ball.
				referee.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				if(PRIVORACoreGameManager.current.lastHoldingBaller.team == PRIVORACoreGameManager.current.teamA)
				{
					referee.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
				}
			}
			referee.animator.SetFloat(this.param.paramName, 0.2f);
			yield return new WaitForSeconds(this.param.hitTime);
			referee.animator.SetFloat(this.param.paramName, this.param.endParamValue);
			this.useForGoalKickExeOnceTime_ = false;
		}
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick && this.useForCornerKickExeOnceTime_)
		{
			// Picks a corner inset 0.2 from both lines, on the ball's end and on the opposite side
			// in x. For a 68 by 105 field with the ball at (30,0,50), this gives (-33.8,0,52.3).
			var faceTarget = new Vector3((DFCGM.current.field.Width * 0.5f - 0.2f) * ((dfcfootball.transform.position.x >= 0f) ? -1f : 1f), 0f, (DFCGM.current.field.Length * 0.5f - 0.2f) * ((dfcfootball.transform.position.z >= 0f) ? 1f : -1f));
			referee.TurnToAtOnce(faceTarget);
			// The animator value depends on which side of x = 0 the ball is on: 0.3 for x >= 0,
			// otherwise 0.1.
			if (dfcfootball.transform.position.x >= 0f)
			{
				referee.animator.SetFloat(this.param.paramName, 0.3f);
			}
			else
			{
				referee.animator.SetFloat(this.param.paramName, 0.1f);
			}
			yield return new WaitForSeconds(this.param.hitTime);
			referee.animator.SetFloat(this.param.paramName, this.param.endParamValue);
			this.useForCornerKickExeOnceTime_ = false;
		}
		yield break;
	}
	public bool nhz(PRIVORABaller currentBaller)
	{
		return base.ready(currentBaller);
	}
}
