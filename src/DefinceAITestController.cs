/*
 * Turns this object into team B's slot-3 player for a defence test. It waits for the match to
 * start, hides every existing team B player, takes the card's model and data, and registers itself
 * in that slot and as team B's nearest baller. It then collects its SingleAI components into
 * aiArray, sorted by AIOrderComparer.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Baller))]
public class DefinceAITestController : BallerController {
	protected override void creatAIs() {
		if(CoreGameManager.current.timeState == MatchTimeState.Unstarted){
			// Because this controller never calls StartGame, it retries by name every 0.04 s until
			// something else starts the match.
			Invoke("creatAIs",0.04f);
			return;
		}

		foreach(Baller teamBaller in CoreGameManager.current.teamB.ballers)
		{
			teamBaller.gameObject.SetActive(false);
		}
		int slot = 3;
		CardData cardData = CoreGameManager.current.teamB.data.lineup.cardStarting[slot];
		int resId = cardData.resId;
		GM.current.changeModel(base.gameObject, resId, CoreGameManager.current.teamB.data);
		this.baller.syncData(cardData);
		this.baller.team = CoreGameManager.current.teamB;
		CoreGameManager.current.teamB.ballers[slot] = this.baller;

		this.baller.setInitPosition(base.transform.position);
		this.baller.syncRealData();
		this.baller.team.nearestBallerOfBall = baller;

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
