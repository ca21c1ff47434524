/*
 * Sums per-club statistics into three totals and hands each to its own StatisticDataItem with a
 * label. The three totals are home and guest combined, home only, and guest only, and the combined
 * one is labelled with the society's name. Each aggregator starts from a new StatisticsData and
 * returns it unchanged for a null or empty array. Each makes its own pass over the array, so the
 * input is read three times.
 */
using UnityEngine;
public class GuildStatisticsDataItem : MonoBehaviour {

	[SerializeField]
	protected StatisticDataItem total_;
	[SerializeField]
	protected StatisticDataItem home_;
	[SerializeField]
	protected StatisticDataItem guest_;

	public void loadData(ClubStatisticsData[] clubStatisticsData){
		//全部队员列表
		StatisticsData statisticsData = AllTotalStatisticsData (clubStatisticsData);
		total_.loadData (GM.current.playerClub.society.name, statisticsData);
		StatisticsData statisticsDataHome = AllHomeTotalStatisticsData (clubStatisticsData);
		home_.loadData ("主场", statisticsDataHome);
		StatisticsData statisticsDataGuest = AllGuestTotalStatisticsData (clubStatisticsData);
		guest_.loadData ("客场", statisticsDataGuest);
	}

	/// <summary>
	/// 总的统计
	/// </summary>
	/// <returns>The total statistics data.</returns>
	private StatisticsData AllTotalStatisticsData(ClubStatisticsData[] clubStatisticsData){
		StatisticsData Statistics = new StatisticsData ();
		// Only the array is checked; a null element or a null home or guest on an element is not
		// guarded.
		if (clubStatisticsData == null || clubStatisticsData.Length == 0) {
			return Statistics;
		}
		for (int i = 0, count = clubStatisticsData.Length; i < count; i++) {
			ClubStatisticsData statistic = clubStatisticsData [i];
			// Each field adds both sides of a club. For example, clubs with home/guest wins of 3/1
			// and 2/0 give a combined win of 6, equal to the home total 5 plus the guest total 1.
			Statistics.totalRace += statistic.home.totalRace + statistic.guest.totalRace;
			Statistics.race += statistic.home.race + statistic.guest.race;
			Statistics.win += statistic.home.win + statistic.guest.win;
			Statistics.draw += statistic.home.draw + statistic.guest.draw;
			Statistics.lose += statistic.home.lose + statistic.guest.lose;
			Statistics.score += statistic.home.score + statistic.guest.score;
		}
		return Statistics;
	}

	/// <summary>
	/// 主场总的统计
	/// </summary>
	/// <returns>The total statistics data.</returns>
	private StatisticsData AllHomeTotalStatisticsData(ClubStatisticsData[] clubStatisticsData){
		StatisticsData Statistics = new StatisticsData ();
		if (clubStatisticsData == null || clubStatisticsData.Length == 0) {
			return Statistics;
		}
		for (int i = 0, count = clubStatisticsData.Length; i < count; i++) {
			ClubStatisticsData statistic = clubStatisticsData [i];
			// Same loop as the combined total, reading only the home side of each club.
			Statistics.totalRace += statistic.home.totalRace;
			Statistics.race += statistic.home.race;
			Statistics.win += statistic.home.win;
			Statistics.draw += statistic.home.draw;
			Statistics.lose += statistic.home.lose;
			Statistics.score += statistic.home.score;
		}
		return Statistics;
	}

	/// <summary>
	/// 客场总的统计
	/// </summary>
	/// <returns>The total statistics data.</returns>
	private StatisticsData AllGuestTotalStatisticsData(ClubStatisticsData[] clubStatisticsData){
		StatisticsData Statistics = new StatisticsData ();
		if (clubStatisticsData == null || clubStatisticsData.Length == 0) {
			return Statistics;
		}
		for (int i = 0, count = clubStatisticsData.Length; i < count; i++) {
			ClubStatisticsData statistic = clubStatisticsData [i];
			// Same loop again, reading only the guest side, so home plus guest equals the combined
			// total field by field.
			Statistics.totalRace += statistic.guest.totalRace;
			Statistics.race += statistic.guest.race;
			Statistics.win += statistic.guest.win;
			Statistics.draw += statistic.guest.draw;
			Statistics.lose += statistic.guest.lose;
			Statistics.score += statistic.guest.score;
		}
		return Statistics;
	}
}
