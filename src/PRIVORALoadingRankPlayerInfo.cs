/*
 * Fills a club info card from a ranking record with the name, league name, "Lv." level and "vip"
 * level texts, then asks the player club to load that club's border and badge under
 * clubBorderTrans_. The one-on-one rank panel is optional and is only loaded when assigned.
 */
using UnityEngine;
using UnityEngine.UI;


// 球会加载界面
public class PRIVORALoadingRankPlayerInfo : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField] protected Text nameTxt;
    [SerializeField] protected Text stepLevelTxt;
    [SerializeField] protected Text levelTxt;
    [SerializeField] protected Text vipTxt;
    [SerializeField] protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    public void loadData(PRIVORARankClubInfo clubInfo)
    {
        nameTxt.text = clubInfo.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clubInfo.clubId);
        }

        stepLevelTxt.text = clubInfo.leagueName;
        levelTxt.text = string.Format("Lv.{0}", clubInfo.clubLevel);
        vipTxt.text = string.Format("vip{0}", clubInfo.vipLevel);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clubInfo.clubId, clubInfo.borderId, clubInfo.badgeId, clubBorderTrans_,
                PRIVORAMatchType.None);
    }
}
