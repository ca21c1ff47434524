/*
 * Fills three StatisticDataItem rows for one club: a total row labelled with the club name, plus a
 * home row and an away row fed straight from the data's home and guest records. The star is shown
 * only when the club's id equals GM.current.playerClub.id. The total row's figures are built
 * locally by adding the home and guest records field by field.
 */
using UnityEngine;

public class ClubStatisticsDataItem : MonoBehaviour
{
    [SerializeField]
    protected StatisticDataItem total_;

    [SerializeField]
    protected StatisticDataItem home_;

    [SerializeField]
    protected StatisticDataItem guest_;

    [SerializeField]
    protected GameObject star;

    protected ClubStatisticsData guildMatchLog_;

    public void loadData(ClubStatisticsData clubStatisticsData)
    {
        StatisticsData TotalStatistics = TotalStatisticsData(clubStatisticsData);
        total_.loadData(clubStatisticsData.clubName, TotalStatistics);
        star.SetActive(clubStatisticsData.clubId == GM.current.playerClub.id);
        home_.loadData("主场", clubStatisticsData.home);
        guest_.loadData("客场", clubStatisticsData.guest);
    }

    /// <summary>
    /// Adds the home and guest records field by field; home win 3 plus guest win 2 gives win 5. A
    /// null argument returns a new StatisticsData left at its default values.
    /// </summary>
    private StatisticsData TotalStatisticsData(ClubStatisticsData clubStatisticsData){
        StatisticsData statisticsData = new StatisticsData();
        if (clubStatisticsData != null)
        {
            statisticsData.totalRace = clubStatisticsData.home.totalRace + clubStatisticsData.guest.totalRace;
            statisticsData.race = clubStatisticsData.home.race + clubStatisticsData.guest.race;
            statisticsData.win = clubStatisticsData.home.win + clubStatisticsData.guest.win;
            statisticsData.draw = clubStatisticsData.home.draw + clubStatisticsData.guest.draw;
            statisticsData.lose = clubStatisticsData.home.lose + clubStatisticsData.guest.lose;
            statisticsData.score = clubStatisticsData.home.score + clubStatisticsData.guest.score;
        }
        return statisticsData;
    }
}
