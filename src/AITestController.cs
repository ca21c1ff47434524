/*
 * Turns this object into a team A player for a test scene. The first instance to run starts the
 * match and deactivates every existing team A and B player. Each instance then claims the next
 * starting-lineup slot, takes that card's model and data, and registers itself in the team and as
 * the last ball holder. Finally it collects its SingleAI components into aiArray, sorted by
 * AIOrderComparer.
 */
using System;
using UnityEngine;



[RequireComponent(typeof(Baller))]
public class AITestController : BallerController {
	/// <summary>
	/// Shared by all instances, so successive controllers take slots 0, 1, 2 and so on. Once the
	/// counter passes 9 it wraps to 0, so an eleventh instance reuses slot 0 and slot 10 is never
	/// filled.
	/// </summary>
	static int idx;

	protected override void creatAIs() {
		if(CoreGameManager.current.timeState == MatchTimeState.Unstarted){
            CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);

            foreach(Baller teamBaller in CoreGameManager.current.teamA.ballers)
			{
				teamBaller.gameObject.SetActive(false);
			}
			foreach (Baller teamBaller in CoreGameManager.current.teamB.ballers)
            {
				teamBaller.gameObject.SetActive(false);
            }
		}
        if (idx > 9) {
            idx = 0;
        }
		int slot = idx;
		CardData cardData = CoreGameManager.current.teamA.data.lineup.cardStarting[slot];
		int resId = cardData.resId;
		GM.current.changeModel(base.gameObject, resId, CoreGameManager.current.teamA.data, 1, false);
		this.baller.syncData(cardData);
		this.baller.team = CoreGameManager.current.teamA;

		CoreGameManager.current.teamA.ballers[slot] = this.baller;
		idx ++;
		
		if(baller.team.isBallerNearestBall(baller)) {
			baller.team.nearestBallerOfBall = baller;
		}
		this.baller.setInitPosition(base.transform.position);
		this.baller.syncRealData();
		CoreGameManager.current.lastHoldingBaller = this.baller;

		SingleAI [] singleAI = GetComponents<SingleAI>();
		aiArray = new AI<Baller>[singleAI.Length];
		int index = 0;
		foreach (SingleAI ai in singleAI)
		{
			aiArray[index++]= ai;
		}
		Array.Sort(aiArray, new AIOrderComparer<Baller>());
	}
}
