/*
 * Fills one statistics row. The name is always written, but the numbers are written only when data
 * is given, so null data leaves the previous numbers in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStatisticDataItem : MonoBehaviour {

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected Text rank_;

	[SerializeField]
	protected Text score_;

	[SerializeField]
	protected Text win_;

	[SerializeField]
	protected Text draw_;

	[SerializeField]
	protected Text lose_;

	[SerializeField]
	protected Text ball_;
    
	public void loadData(string name, PRIVORAStatisticsData statisticsData) {
		name_.text = name;
		if (statisticsData != null) {
			// A rank of 0 or less leaves the rank text unchanged.
			if (statisticsData.rank > 0)
				rank_.text = statisticsData.rank.ToString ();
			score_.text = statisticsData.score.ToString ();
			win_.text = statisticsData.win.ToString ();
			draw_.text = statisticsData.draw.ToString ();
			lose_.text = statisticsData.lose.ToString ();
			ball_.text = statisticsData.ball.ToString ();
		}
    }
}
