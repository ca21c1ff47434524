/*
 * Fills one snatch-points ranking row from a PRIVORASnatchPointsInfo: rank number or crown, club
 * border, name, levels, score, background, own-club star and reward icons.
 */
using IFix;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASnatchPointsRankCell : MonoBehaviour
{
    [SerializeField]
    protected Image[] crowns_;
    [SerializeField]
    protected Text rank_;
    [SerializeField]
    protected Transform clubBorderTrans;
    [SerializeField]
    protected GameObject clubBorder;
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text clubLevel_;
    [SerializeField]
    protected Text vipLevel_;
    [SerializeField]
    protected Text score_;
    [SerializeField]
    protected GameObject bg_;
    [SerializeField]
    protected GameObject ChampionBg_;
    [SerializeField]
    private RectTransform reward_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    public void loadData(PRIVORASnatchPointsInfo info)
    {
        // The number is shown only above rank 3. crowns_[i] lights only when i + 1 equals the
        // rank, so rank 2 lights crowns_[1] and rank 5 lights none.
        rank_.gameObject.SetActive(info.rank > 3);
        rank_.text = info.rank.ToString();
        for (int i = 0, max = crowns_.Length; i < max; i++)
        {
            crowns_[i].gameObject.SetActive(i + 1 == info.rank);
        }
        name_.text = info.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(info.clubId);
        }
        // The previous border is removed first so that reloading the cell does not stack borders.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(info.clubId, info.borderId, info.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true);
        clubLevel_.text = info.level.ToString();
        vipLevel_.text = "vip" + info.vipLevel.ToString();
        score_.text = info.score.ToString();

        // The top three use the champion background and all other ranks use the plain one.
        bg_.SetActive(info.rank > 3);
        ChampionBg_.SetActive(info.rank <= 3);
        star_.SetActive(info.clubId == DFCGM.current.PRIVORAPlayerClub.id);

        // Reward icons from the previous entry are cleared. One PRIVORACupMatchBoardItem is then
        // added under reward_ per group item, and a null reward leaves the area empty.
        UIDFCExtend.PRIVORARemoveAllChildren(reward_);

        if (info.reward != null && info.reward.groupItems.Length > 0)
        {
            for (int i = 0, max = info.reward.groupItems.Length; i < max; i++)
            {
                PRIVORAItemGroupItem one = info.reward.groupItems[i];
                CMM.current.ui.show<PRIVORACupMatchBoardItem>("Prefabs/UI/Rank/", reward_).loadData(one, true);
            }
        }
    }
}
