using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using DarkTonic.MasterAudio;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    /// <summary>
    /// 显示比赛前的闪光动画，延迟后隐藏并回调
    /// </summary>
    IEnumerator playStartFlickerAnimator(Action action = null)
    {
        if (splashObj != null)
        {
            splashObj.setAnimatorSpeed(1f);
            float tElapsed = 0f;
            // Uses unscaled time so the flash still ends after about 0.9 seconds when timeScale is
            // zero or slowed.
            while (tElapsed < 0.9f)
            {
                tElapsed += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            splashObj.hide();
            // The callback only runs when splashObj exists; with no splash object neither the hide
            // nor the callback happens.
            if(action != null) action();
        }
    }

	IEnumerator startGameRuntime()
	{
		isDataReady = true;
		yield break;
	}

	IEnumerator privoraBallerClickTriggerOrder(PRIVORABallerClickType type)
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator waitEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
	}

    IEnumerator switchToCornerCam()
	{
		PRIVORACoreGameManager.current.switchCameras.Switch(1);
		yield return new WaitForEndOfFrame();
	}

	IEnumerator showOffsideLine()
	{
		offsideLineJinQu.gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
	}

	IEnumerator hideOffsideLine()
	{
		offsideLineJinQu.gameObject.SetActive(false);
		// The offside line is hidden at once; the celebration starts three seconds later and its
		// first pose is held for one second.
		transform.runActions(new CCSequence(new CCDelayTime(3f), new CCCallFunc(() =>
		{
			matchState = PRIVORAMatchState.Unknow;
			teamA.ballers[8].stopTickMoveTo = true;
			teamA.ballers[9].stopTickMoveTo = true;
			teamA.ballers[10].stopTickMoveTo = true;
			// Slots 9 and 10 turn toward slot 8, and slot 8 turns toward slot 9, so the three face
			// each other.
			teamA.ballers[10].RotateToAtOnce(teamA.ballers[8].transform.position);
			teamA.ballers[9].RotateToAtOnce(teamA.ballers[8].transform.position);
			teamA.ballers[8].RotateToAtOnce(teamA.ballers[9].transform.position);
			// Cere1 is set to 2 and Cere2 to 0 on baller slots 8, 9 and 10; the later step sets
			// Cere1 to -1.
			teamA.ballers[8].animator.SetFloat("AppearCere1Amount", 2f);
			teamA.ballers[8].animator.SetFloat("AppearCere2Amount", 0f);
			teamA.ballers[9].animator.SetFloat("AppearCere1Amount", 2f);
			teamA.ballers[9].animator.SetFloat("AppearCere2Amount", 0f);
			teamA.ballers[10].animator.SetFloat("AppearCere1Amount", 2f);
			teamA.ballers[10].animator.SetFloat("AppearCere2Amount", 0f);

		})), new CCDelayTime(1f), new CCCallFunc(() =>
		{
			teamA.ballers[8].animator.SetFloat("AppearCere1Amount", -1f);
			teamA.ballers[9].animator.SetFloat("AppearCere1Amount", -1f);
			teamA.ballers[10].animator.SetFloat("AppearCere1Amount", -1f);

			teamA.ballers[8].stopTickMoveTo = true;
			teamA.ballers[9].stopTickMoveTo = true;
			teamA.ballers[10].stopTickMoveTo = true;
		}));

		yield return new WaitForEndOfFrame();
	}

	IEnumerator watiShowPlayerChangeUI()
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator RecordOffsideRate()
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator ShootOffAnimatorspeed(float speed)
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator ShootOffanimatorControl(UnityEngine.Vector3[] strs)
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator ChangeBallModle()
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator ChangeBallModleB()
	{
		yield return new WaitForEndOfFrame();
	}

	#region 球上升与下降
	IEnumerator ballNormalRise(float norV)
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator ifBallNormalRiseActDown(PRIVORABaller baller)
	{
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Counts rendered frames rather than time, so the drop lasts twelve frames at any frame rate.
	/// </summary>
	IEnumerator ballNormalDown(PRIVORABaller currentBaller, float factor)
	{
		float frameCount = 0f;
		var football = PRIVORACoreGameManager.current.football;
		var startHeight = football.transform.position.y;
		while (frameCount < 12f)
		{
			// Each frame lowers the ball by a twelfth of its starting height, but never below the
			// ball's radius, so it never sinks into the pitch.
			var height = Mathf.Min(football.transform.position.y - startHeight / 12f, football.transform.position.y);
			height = Mathf.Max(height, football.realRadius);
			football.transform.position = new Vector3(football.transform.position.x, height, football.transform.position.z);
			frameCount++;
			yield return new WaitForEndOfFrame();
		}
		// After the twelve frames the ball is placed in front of the player, factor units along
		// their forward axis, whatever height was reached.
		football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * factor);
	}
	#endregion

	IEnumerator restoreOtherGKEnergy(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Refills the keeper of the team that conceded, the other team of the last scoring team's
		// keeper, to full energy.
		lastGoalTeam.GKBaller.theOtherTeam.GKBaller.hpValue = lastGoalTeam.GKBaller.theOtherTeam.GKBaller.data.energy;
	}

	IEnumerator afterGoalKickOff()
	{
		// While the debug hook is set, the normal after-goal flow is skipped: the ball is
		// re-enabled and stopped, play resumes, and the hook runs instead.
		if (DEBUG_OUTSIDE_OR_GOAL != null)
		{
			football.setColliderEnabled(true);
			football.StopRigibodyMove();
			matchState = PRIVORAMatchState.Normal;
			DEBUG_OUTSIDE_OR_GOAL.Invoke();
			yield break;
		}
		if (matchState == PRIVORAMatchState.HalfTime)
		{
			yield break;
		}
		if (lastShootBaller && lastShootBaller.team == lastGoalTeam && lastGoalTeam == teamA)
		{
			if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasserver")
			{
				if (DFCGM.current.showCelebrateCamera)
				{
					matchState = PRIVORAMatchState.Celebrate;
				}
				else
				{
					matchState = PRIVORAMatchState.AfterGoal;
				}
			}
			else
			{
				matchState = PRIVORAMatchState.AfterGoal;
			}
		}
		else if (PRIVORACoreGameManager.current.matchElapsedTime < CoreGameFirstHalfMatchRealTime + CoreGameSecondHalfMatchRealTime)
		{
			matchState = PRIVORAMatchState.AfterGoal;
		}

		// Waits until the state becomes AfterGoal; in the Celebrate state this wait lasts until
		// something else sets AfterGoal.
		while (matchState != PRIVORAMatchState.AfterGoal)
		{
			yield return new WaitForFixedUpdate();
		}

		// The team that conceded kicks off, and its slot 9 baller is taken as the last holder.
		lastHoldingBaller = (lastGoalTeam == teamA ? teamB : teamA).ballers[9];
		if (lastGoalTeam == teamB)
		{
			yield return new WaitForSeconds(1f);
		}
		yield return StartCoroutine(kickOff(lastGoalTeam == teamA ? teamB : teamA));
	}

        #region 发球逻辑
#if false // lesser copy of kickOff: the built one is in PRIVORACoreGameManager.SetPieces.cs
        IEnumerator kickOff(PRIVORATeam kickOffTeam)
		{
			while (true)
			{
				yield return new WaitForFixedUpdate();
				
				// Loops every physics step until the state is AfterGoal, then does the reset once
				// and ends.
				if (matchState == PRIVORAMatchState.AfterGoal)
				{
					needRecordDisHoldPoint = false;
					if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
					{
						DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
						changeTeamBaller();
						ShowChangeTeamBallerBoard();
					}
					
					resetBallersAndBall(kickOffTeam);
					yield return ChangeParticles(2, false);
					isShowBallerRunDir(false);
					sendReadyKickOff();
					resetBallersAndBallDoing = false;
					resetBallersAndBallDone = true;
					if (DFCGM.current.isPvp)
					{
						if (PhotonNetwork.IsMasterClient)
						{
							playerJoin++;
							var a = DFCGM.current.PRIVORAPlayerClub.getPlayersTag(0);
							var b = DFCGM.current.PRIVORAPlayerClub.getPlayersTag(1);
							DFCGM.current.PRIVORAPlayerClub.Init_CurrentTurn(a, b);
						}
						Get_Club_CurrentYearAllclubAndOtherIformation();
					}
					yield return new WaitForSeconds(1f);
					yield break;
				}
			}
		}
#endif
        #endregion
}
