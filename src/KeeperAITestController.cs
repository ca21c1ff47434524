/*
 * Turns this object into team B's first starting-lineup player for a test. It starts the match if
 * needed and hides teams according to two flags. It then takes the card's model and data and
 * registers itself in slot 0. Finally it collects its SingleAI components into aiArray, sorted by
 * AIOrderComparer.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Baller))]
public class KeeperAITestController : BallerController {
	public bool eableA;
	public bool eableB;

	protected override void creatAIs() {

		if(CoreGameManager.current.timeState == MatchTimeState.Unstarted){
			CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
			// With both flags off, the parent of team A's object is deactivated, which also hides
			// everything under it. With one flag off, only that team is hidden; with both on,
			// nothing is hidden.
			if (!eableA && !eableB) {
				CoreGameManager.current.teamA.gameObject.transform.parent.gameObject.SetActive(false);
			} else if (!eableA) {
				CoreGameManager.current.teamA.gameObject.SetActive(false);
			} else if (!eableB) {
				CoreGameManager.current.teamB.gameObject.SetActive(false);
			}
		}

		int lineupIndex = 0;
		CardData cardData = CoreGameManager.current.teamB.data.lineup.cardStarting[lineupIndex];
		int resId = cardData.resId;
		GM.current.changeModel(base.gameObject, resId, CoreGameManager.current.teamB.data, 1, true);
		this.baller.syncData(cardData);
		this.baller.team = CoreGameManager.current.teamB;
		CoreGameManager.current.teamB.ballers[lineupIndex] = this.baller;

		this.baller.setInitPosition(base.transform.position);
		this.baller.syncRealData();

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
