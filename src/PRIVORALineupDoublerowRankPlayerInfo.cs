/*
 * Builds the middle part of a double-row ranking entry: one rank player info per club, their
 * combined score, the rank, and a marker for the player's own team. The two getters hand out the
 * child views.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 双排行榜中部信息
/// </summary>
public class PRIVORALineupDoublerowRankPlayerInfo : MonoBehaviour
{
    [SerializeField]
    protected Text totalScoreTxt;
    [SerializeField]
    protected Text rankTxt;
    [SerializeField]
    protected Image myImage;

    [SerializeField]
    protected PRIVORALineupRankPlayerInfo privoRaLineupRankPlayerInfo1;
    [SerializeField]
    protected PRIVORALineupRankPlayerInfo privoRaLineupRankPlayerInfo2;

    public void loadData(PRIVORARankClubInfo privoRaRankClubInfo1, PRIVORARankClubInfo privoRaRankClubInfo2)
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9377))
        {
            IFix.WrappersManagerImpl.GetPatch(9377).__Gen_Wrap_28(this, privoRaRankClubInfo1, privoRaRankClubInfo2);
            return;
        }
        #endregion

        // Both clubs must be non-null. The rank and the own-team marker come from the first club
        // only; scores 120 and 95 show a total of 215 with the first club's rank.
        privoRaLineupRankPlayerInfo1.loadData(privoRaRankClubInfo1, true);
        privoRaLineupRankPlayerInfo2.loadData(privoRaRankClubInfo2, true);
        totalScoreTxt.text = (privoRaRankClubInfo1.score + privoRaRankClubInfo2.score).ToString();
        rankTxt.text = string.Format(DFCI.MatchCodelocalize("第\n{0}\n名"), privoRaRankClubInfo1.rank);
        // The marker shows only when isTeam equals 1.
        myImage.gameObject.SetActive(privoRaRankClubInfo1.isTeam == 1);
    }

    public PRIVORALineupRankPlayerInfo getPRIVORALineupRankPlayerInfo1()
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9379))
        {
            return IFix.WrappersManagerImpl.GetPatch(9379).__Gen_Wrap_651(this);
        }
        #endregion

        return privoRaLineupRankPlayerInfo1;
    }

    public PRIVORALineupRankPlayerInfo getPRIVORALineupRankPlayerInfo2()
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9380))
        {
            return IFix.WrappersManagerImpl.GetPatch(9380).__Gen_Wrap_651(this);
        }
        #endregion

        return privoRaLineupRankPlayerInfo2;
    }
}
