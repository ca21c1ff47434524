/*
 * Filters the player club's career rank entries to the HightGoal type and pairs them with a fixed
 * info label.
 */
using UniLinq;
using UnityEngine;

public class CareerMatchRankTabHightGoal : CCTabButton, ICareerMatchRankData {

	public CareerRankData[] getCareerRankDatas(){
		return GM.current.playerClub.careerRankDatas.Where (a => a.careerTopType == CareerTopType.HightGoal).ToArray();
	}

	public string getTextInfoValue(){
		return "净胜球";
	}
}
