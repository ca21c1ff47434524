/*
 * Builds a guild-wide summary row. It sums win, draw, lose, score and ball over all club
 * statistics and labels the row with the society name plus its capitalized team number.
 */
using UnityEngine;

public class PRIVORAGuildStatisticsDataItem : MonoBehaviour
{
    [SerializeField]
    protected PRIVORAStatisticDataItem total_;

    public void loadData(PRIVORAClubStatisticsData[] clubStatisticsData, PRIVORAMatchSociety matchSociety)
    {
        var dataType = AllTotalStatisticsData(clubStatisticsData);
        var title = string.Format(DFCI.MatchCodelocalize("{0}{1}队"), matchSociety.name,DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(matchSociety.teamId));
         total_.loadData(title, dataType);
    }

   /// <summary>
   /// Returns a fresh, zeroed data object for a null or empty array. For example, two clubs with 2
   /// and 3 wins give a total win of 5. Each element's data must be non-null.
   /// </summary>
   private PRIVORAStatisticsData AllTotalStatisticsData(PRIVORAClubStatisticsData[] clubStatisticsData)
    {
        PRIVORAStatisticsData data = new PRIVORAStatisticsData();
        if (null == clubStatisticsData || clubStatisticsData.Length <= 0) return data;
        
        for (int i = 0, imax = clubStatisticsData.Length; i < imax; i++)
        {
            data.win += clubStatisticsData[i].data.win;
            data.draw += clubStatisticsData[i].data.draw;
            data.lose += clubStatisticsData[i].data.lose;
            data.score += clubStatisticsData[i].data.score;
            data.ball += clubStatisticsData[i].data.ball;
        }
        return data;
    }
}
