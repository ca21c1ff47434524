/*
 * Fills one row of the guild league ranking from a PRIVORAGuildMatchRank. The rankType picks the
 * layout: round rows show win, draw, loss and goal difference, and season rows show four stage
 * scores. A row for the player's own society gets a star, and when the caller also passes
 * isFirstMe it gets the highlighted background and black text. The reward strip under the row is
 * rebuilt from the matching item group of societyMatchReward on every Load, so a reused row can
 * take new data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildLeagueRankItem : MonoBehaviour
{
    [SerializeField]
    private GameObject bg_;
    [SerializeField]
    private Image star_;
    [SerializeField]
    private Text rank_;
    [SerializeField]
    protected Image[] ranks_;
    [SerializeField]
    protected GameObject firstBg_;
    [SerializeField]
    private Image logo_;
    [SerializeField]
    private Text name_;
    [SerializeField]
    private Text grade_;
    [SerializeField]
    protected GameObject RoundGroup_;
    [SerializeField]
    private Text win_;
    [SerializeField]
    private Text draw_;
    [SerializeField]
    private Text fail_;
    [SerializeField]
    private Text goalDifference_;
    [SerializeField]
    protected GameObject SeasonGroup_;
    [SerializeField]
    private Text oneScore_;
    [SerializeField]
    private Text twoScore_;
    [SerializeField]
    private Text threeScore_;
    [SerializeField]
    private Text fourScore_;
    [SerializeField]
    private Text integral_;
    [SerializeField]
    protected RectTransform contert_;
    [SerializeField]
    protected Button button_;

    void Start()
    {
    }

    /// <summary>
    /// Each call overwrites the shared fields and those of the active layout, so a reused row does
    /// not keep showing the previous rank's values.
    /// </summary>
    public void Load(PRIVORAGuildMatchRank guildMatchRank, PRIVORASocietyMatchReward societyMatchReward, PRIVORAGuildMatchesRankType rankType, bool isFirstMe = false)
    {
        // Rank is 1-based while ranks_ is 0-based: rank 1 shows ranks_[0] and rank 3 shows
        // ranks_[2]. A rank of 0, or one past the end of the array, leaves every medal image
        // hidden.
        for (var i = 0; i < ranks_.Length; i++)
        {
            if (guildMatchRank.rank - 1 == i)
                ranks_[i].gameObject.SetActive(true);
            else
                ranks_[i].gameObject.SetActive(false);
        }
        // The star needs both the society id and the area id to match the player's. The highlight
        // below checks only the id together with isFirstMe.
        star_.gameObject.SetActive((guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) && (guildMatchRank.areaId == CMM.current.user.areaId));
        // bg_ and firstBg_ take opposite values, so exactly one of the two backgrounds is visible.
        bg_.SetActive(!((guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe));
        firstBg_.SetActive((guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe);

        // Black text goes with the highlighted firstBg_ background and white text with the normal
        // one. All ten text colours use this same condition.
        grade_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        win_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        draw_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        fail_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        goalDifference_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        oneScore_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        twoScore_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        threeScore_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        fourScore_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;
        integral_.color = (guildMatchRank.id == DFCGM.current.PRIVORAPlayerClub.societyId) & isFirstMe ? Color.black : Color.white;

        // The numeric label only appears from rank 4 on; ranks 1 to 3 rely on the medal images
        // instead.
        rank_.gameObject.SetActive(guildMatchRank.rank > 3);
        rank_.text = guildMatchRank.rank.ToString();
        // The logo is looked up from supportClubId, not from the guild id.
        var tempSocietyIcons = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(guildMatchRank.supportClubId);
        logo_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(tempSocietyIcons.societyResId);
        grade_.text = guildMatchRank.grade.ToString();

        // At most one of the two groups is active. A rankType that is neither Round nor Season
        // hides both, but still runs the season branch below.
        RoundGroup_.SetActive(rankType == PRIVORAGuildMatchesRankType.Round);
        SeasonGroup_.SetActive(rankType == PRIVORAGuildMatchesRankType.Season);
        if (rankType == PRIVORAGuildMatchesRankType.Round)
        {
            // Round rows append the team number from getCapitalizationNum and a team suffix to the
            // guild name, so that rows of one guild are told apart by teamId.
            name_.text = string.Format("{0}{1}队", guildMatchRank.guildName, DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(guildMatchRank.teamId));
            // The cast assumes round rows are PRIVORARoundGuildMatchRank; any other type gives null
            // and throws on the next line.
            var roundGuildMatchRank = guildMatchRank as PRIVORARoundGuildMatchRank;
            win_.text = roundGuildMatchRank.win.ToString();
            draw_.text = roundGuildMatchRank.draw.ToString();
            fail_.text = roundGuildMatchRank.lose.ToString();
            goalDifference_.text = roundGuildMatchRank.ball.ToString();
        }
        else
        {
            name_.text = guildMatchRank.guildName;
            // Season rows must be PRIVORASeasonGuildMatchRank for the same reason.
            var seasonGuildMatchRank = guildMatchRank as PRIVORASeasonGuildMatchRank;

            oneScore_.text = ScoreShow(seasonGuildMatchRank.oneScore);
            twoScore_.text = ScoreShow(seasonGuildMatchRank.twoScore);
            threeScore_.text = ScoreShow(seasonGuildMatchRank.threeScore);
            fourScore_.text = ScoreShow(seasonGuildMatchRank.fourScore);
        }
        // The integral total is set for both layouts.
        integral_.text = guildMatchRank.score.ToString();

        // Old reward icons are cleared first, so with a null reward the strip stays empty.
        UIDFCExtend.PRIVORARemoveAllChildren(contert_);
        if (societyMatchReward != null)
        {
            // Round rows list curItemGroup and season rows list itemGroup. One
            // PRIVORANoBgRewardItem is created under contert_ for each group item.
            if (rankType == PRIVORAGuildMatchesRankType.Round)
            {
                for (int i = 0; i < societyMatchReward.curItemGroup.groupItems.Length; i++)
                {
                        CMM.current.ui.show<PRIVORANoBgRewardItem>("Prefabs/Common/", contert_).loadData(societyMatchReward.curItemGroup.groupItems[i]);
                }
            }
            else
            {
                for (int i = 0; i < societyMatchReward.itemGroup.groupItems.Length; i++)
                {
                        CMM.current.ui.show<PRIVORANoBgRewardItem>("Prefabs/Common/", contert_).loadData(societyMatchReward.itemGroup.groupItems[i]);
                }
            }
        }
    }

    /// <summary>
    /// Shortens large scores with the 万 (ten thousand) unit using integer division. For example,
    /// 10000 stays "10000", 25000 becomes "2万" and 19999 becomes "1万".
    /// </summary>
    string ScoreShow(int score)
    {
        if (score <= 10000)
        {
            return score.ToString();
        }
        else
        {
            return (score / 10000).ToString() + "万";
        }
    }
}
