/*
 * Filters the player club's career rank entries to the LowStrength type and pairs them with a
 * fixed info label.
 */
using UniLinq;
using UnityEngine;

public class CareerMatchRankTabLowStrength : CCTabButton, ICareerMatchRankData {
	public CareerRankData[] getCareerRankDatas(){
		return GM.current.playerClub.careerRankDatas.Where (a => a.careerTopType == CareerTopType.LowStrength).ToArray();
	}

	public string getTextInfoValue(){
		return "通关战力";
	}
}
