/*
 * Fills one ranking row from a PRIVORATowerRankData: a rank number or crown, club name, border and
 * badge, levels, score, a highlight for the player's own club, and reward icons. Each call clears
 * the border and reward children before adding new ones, so a row recycled by the list shows only
 * its current entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATowerRankCell : MonoBehaviour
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
    protected GameObject myBg_;
    [SerializeField]
    private RectTransform reward_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_; // 1v1
    public void loadData(PRIVORATowerRankData info)
    {
        // Ranks 1 to 3 show a crown instead of the number, with crowns_[0] for rank 1, crowns_[1]
        // for rank 2 and so on. Rank 5 hides every crown and shows the text.
        rank_.gameObject.SetActive(info.rank > 3);
        rank_.text = info.rank.ToString();
        for (int i = 0, n = crowns_.Length; i < n; i++)
        {
            crowns_[i].gameObject.SetActive(i + 1 == info.rank);
        }
        name_.text = info.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(info.clubId);
        }

        clubBorderTrans.PRIVORARemoveAllChildren();
        DFCGM.current.PRIVORAPlayerClub.loadBorder(info.clubId,info.borderId,info.badgeId,clubBorderTrans.transform);
        clubLevel_.text = info.level.ToString();
        vipLevel_.text = "vip" + info.vipLevel.ToString();
        score_.text = info.score.ToString();
        // bg_ and star_ show for the player's own club, and myBg_ shows for every other club.
        bg_.SetActive(info.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        myBg_.SetActive(!(info.clubId == DFCGM.current.PRIVORAPlayerClub.id));
        star_.SetActive(info.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        reward_.PRIVORARemoveAllChildren();
        if (info.reward != null && info.reward.groupItems.Length != 0)
        {
            for (int i = 0, n = info.reward.groupItems.Length; i < n; i++)
            {
                var item = info.reward.groupItems[i];
                CMM.current.ui.show<PRIVORACupMatchBoardItem>("Prefabs/UI/Rank/", reward_).loadData(item);
            }
        }
    }
}
