/*
 * Shows one result-log row for a two-club team. Each club's details are handed to its own
 * sub-item, either for a qualifying log or for a cup match. The row adds the two clubs' scores
 * into a total and shows the rank of the first club. Report views open on both sub-items when
 * requested.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PRIVORAQualifyResultDoubleRowLogItem:MonoBehaviour {

    [SerializeField]
    protected PRIVORAQualifyResultLogItem item1;
    [SerializeField]
    protected PRIVORAQualifyResultLogItem item2;
	[SerializeField] protected Text totalScoreTxt;
    [SerializeField]
    protected Text rankTxt;

    public void loadData(int logId, PRIVORAResultLogClubInfo privoRaResultLogClubInfo1, PRIVORAResultLogClubInfo privoRaResultLogClubInfo2,bool showReport = false) {
		item1.loadData(privoRaResultLogClubInfo1, logId,false);
		item2.loadData(privoRaResultLogClubInfo2, logId,false);
        // The total is the sum of both clubs' scores, e.g. 120 and 95 show 215 below the label
        // line.
        totalScoreTxt.text = string.Format("总分\n{0}", (privoRaResultLogClubInfo1.score+privoRaResultLogClubInfo2.score));
        // Only the first club's rank is shown for the whole row.
        rankTxt.text = string.Format("No.{0}",privoRaResultLogClubInfo1.rank);
        if (showReport) {
            item1.ShowReport();
            item2.ShowReport();
        }
    }

    public void loadCupMatchData(PRIVORAResultLogClubInfo privoRaResultLogClubInfo1, PRIVORAResultLogClubInfo privoRaResultLogClubInfo2, int matchId, int round, int group,bool showReport = false)
    {
        // Each cup sub-item gets true as its last argument only when its own club's rank is
        // greater than 2, e.g. rank 3 passes true and rank 2 passes false.
        item1.loadCupMatchData(privoRaResultLogClubInfo1,  matchId,  round,  group,(privoRaResultLogClubInfo1.rank>2));
        item2.loadCupMatchData(privoRaResultLogClubInfo2, matchId, round, group,(privoRaResultLogClubInfo2.rank > 2));
        totalScoreTxt.text = string.Format("总分\n{0}", (privoRaResultLogClubInfo1.score + privoRaResultLogClubInfo2.score));
        rankTxt.text = string.Format("No.{0}", privoRaResultLogClubInfo1.rank);
        if (showReport)
        {
            item1.ShowReport();
            item2.ShowReport();
        }
    }



   
}
