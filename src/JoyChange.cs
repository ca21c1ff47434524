/*
 * Drives the player-change flag while team A defends. A first click raises the flag and starts a
 * half-second countdown. A click during the countdown lowers the flag, and Update raises it again
 * when the countdown runs out. Once team A attacks, the flag and the countdown are cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyChange : CCClickAndKeyshotBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool countDown_;
	private float delayTime_ = 0.5f;
	private float deltaTime_;

	protected override IEnumerator SyncClick()
	{
		if (CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA)
		{
			if (!this.countDown_)
			{
				CoreGameManager.current.playerBegainChange = true;
				this.countDown_ = true;
				this.deltaTime_ = 0f;
			}
			else
			{
				CoreGameManager.current.playerBegainChange = false;
			}
		}
		yield return new WaitForEndOfFrame();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
	}

	public void OnPointerUp(PointerEventData eventData)
	{
	}

	protected override void Update()
	{
		if (CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA)
		{
			if (this.countDown_)
			{
				if (this.deltaTime_ <= this.delayTime_)
				{
					// This adds GM.current.fixedDeltaTime once per Update call, so the countdown
					// advances per frame rather than by measured elapsed time.
					this.deltaTime_ += GM.current.fixedDeltaTime;
				}
				else
				{
					CoreGameManager.current.playerBegainChange = true;
					this.countDown_ = false;
				}
			}
		}
		else if (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA)
		{
			CoreGameManager.current.playerBegainChange = false;
			this.countDown_ = false;
			this.deltaTime_ = 0f;
		}
	}
}
