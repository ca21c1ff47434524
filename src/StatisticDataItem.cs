/*
 * Fills one statistics row: loadData always sets the name, then writes totalRace, race, win, draw,
 * lose and score as text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;

public class StatisticDataItem : MonoBehaviour {



	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected Text totalRace_;

	[SerializeField]
	protected Text race_;

	[SerializeField]
	protected Text win_;

	[SerializeField]
	protected Text draw_;

	[SerializeField]
	protected Text lose_;

	[SerializeField]
	protected Text score_;

	//加载数据
	public void loadData(string name, StatisticsData statisticsData){

		name_.text = name;

		// With null data the six stat texts keep whatever they showed before.
		if( statisticsData != null ){

			totalRace_.text 		= statisticsData.totalRace.ToString();
			race_.text 				= statisticsData.race.ToString();
			win_.text 				= statisticsData.win.ToString();
			draw_.text 				= statisticsData.draw.ToString();
			lose_.text 				= statisticsData.lose.ToString();
			score_.text 			= statisticsData.score.ToString();
		}
	}


}
