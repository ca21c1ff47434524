/*
 * Filters the player club's career rank entries to the Fast type and pairs them with a fixed info
 * label.
 */
using UniLinq;
using UnityEngine;

public class CareerMatchRankTabFast : CCTabButton, ICareerMatchRankData {
	public CareerRankData[] getCareerRankDatas(){
		return GM.current.playerClub.careerRankDatas.Where (a => a.careerTopType == CareerTopType.Fast).ToArray();
	}

	public string getTextInfoValue(){
		return "通关时间";
	}
}
