/*
 * Shows one club's totals as a list row: loadData hands the club name and its statistics to the
 * embedded statistic item, and lights the star only when the club id matches the player's own
 * club.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAClubStatisticsDataItem : MonoBehaviour
{
	[SerializeField]
	protected PRIVORAStatisticDataItem total_;

	[SerializeField]
	protected GameObject star;

	protected PRIVORAClubStatisticsData guildMatchLog_;

	public void loadData(PRIVORAClubStatisticsData clubStatisticsData)
	{
		PRIVORAStatisticsData data = TotalStatisticsData(clubStatisticsData);
		total_.loadData(clubStatisticsData.clubName, data);
		star.SetActive(clubStatisticsData.clubId == DFCGM.current.PRIVORAPlayerClub.id);
	}

	/// <summary>
	/// Returns a fresh PRIVORAStatisticsData when the argument is null; otherwise returns the
	/// club's own data object.
	/// </summary>
	private PRIVORAStatisticsData TotalStatisticsData(PRIVORAClubStatisticsData clubStatisticsData)
	{
		PRIVORAStatisticsData privoRaStatisticsData = new PRIVORAStatisticsData();
		if (clubStatisticsData != null)
		{
			privoRaStatisticsData = clubStatisticsData.data;
		}
		return privoRaStatisticsData;
	}
}
