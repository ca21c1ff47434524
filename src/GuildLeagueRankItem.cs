/*
 * Fills one row of a guild league ranking list from a GuildMatchRank and an optional reward group.
 * load picks which medal icon, star and background the row shows, then fills either the round
 * columns (wins, draws, losses, goal difference) or the season columns (four scores), depending on
 * rankType. It then rebuilds the reward icons in contert_. Every call overwrites all texts and
 * clears the reward container first, so one row object can be loaded again with other data.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildLeagueRankItem : MonoBehaviour
{

    [SerializeField]
    private Image bg_;                    //背景
    [SerializeField]
    private Image star_;                  //lgo上的星星
    [SerializeField]
    private Text rank_;
    [SerializeField]
    protected Image[] ranks_;           //皇冠，银牌，铜牌
    [SerializeField]
    protected Sprite[] bgGroup_;        //#e3e3ff,#d3e0ff
    [SerializeField]
    private Image logo_;                       //界面左边的队徽
    [SerializeField]
    private Text name_;                        //公会名称
    [SerializeField]
    private Text server_;                      //区服
    [SerializeField]
    private Text grade_;                       //公会等级
    [SerializeField]
    protected GameObject RoundGroup_;          //轮次武力总和
    [SerializeField]
    private Text win_;                         //胜
    [SerializeField]
    private Text draw_;                       //平
    [SerializeField]
    private Text fail_;                        //负
    [SerializeField]
    private Text goalDifference_;             //净胜球
    [SerializeField]
    protected GameObject SeasonGroup_;         //赛季进球数
    [SerializeField]
    private Text oneScore_;            //前锋得分
    [SerializeField]
    private Text twoScore_;            //中坚得分
    [SerializeField]
    private Text threeScore_;             //后卫得分
    [SerializeField]
    private Text fourScore_;         //门将得分
    [SerializeField]
    private Text integral_;                    //公会积分
    [SerializeField]
    protected RectTransform contert_;  //奖励所在的容器
    [SerializeField]
    protected Button button_;

    /// <summary>
    /// If a patch is registered for Start, that patch runs; otherwise Start does nothing.
    /// </summary>
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33958))
        {
            IFix.WrappersManagerImpl.GetPatch(33958).__Gen_Wrap_2(this); return;
        }
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void load(GuildMatchRank guildMatchRank, SocietyMatchReward societyMatchReward, GuildMatchesRankType rankType, bool isFirstMe = false)
    {
        // A registered patch replaces the whole body below, including every UI update.
        if (IFix.WrappersManagerImpl.IsPatched(33944))
        {
            IFix.WrappersManagerImpl.GetPatch(33944).__Gen_Wrap_1372(this, guildMatchRank, societyMatchReward, rankType, isFirstMe); return;
        }

        // Only the icon at index rank - 1 is shown, so ranks 1 to 3 map to ranks_[0] to ranks_[2].
        // A rank of 4 or more, or below 1, hides every icon.
        for (int i = 0, n = ranks_.Length; i < n; i++)
        {
            if (guildMatchRank.rank - 1 == i)
            {
                ranks_[i].gameObject.SetActive(true);
            }
            else
            {
                ranks_[i].gameObject.SetActive(false);
            }

        }

        // The star needs both the guild id and the area id to match, so a guild with the same id
        // from another area gets no star.
        star_.gameObject.SetActive(guildMatchRank.id == GM.current.playerClub.societyId && guildMatchRank.areaId == CMM.current.user.areaId);
        // The highlighted background also needs isFirstMe, so only the row flagged as first for
        // the own guild uses bgGroup_[0]. Any other row of the own guild uses bgGroup_[1].
        bg_.sprite = guildMatchRank.id == GM.current.playerClub.societyId && isFirstMe ? bgGroup_[0] : bgGroup_[1];
        // The number text appears only from rank 4 on, where no medal icon is shown.
        rank_.gameObject.SetActive((guildMatchRank.rank > 3));
        rank_.text = guildMatchRank.rank.ToString();
        var item = CCEntityFactory.create<SocietyIcons>(guildMatchRank.supportClubId);
        logo_.sprite = CMM.current.ui.createSprite<SocietyIcons>(item.societyResId);
        server_.text = guildMatchRank.server;
        grade_.text = guildMatchRank.grade.ToString();
        RoundGroup_.SetActive(rankType == GuildMatchesRankType.Round);
        SeasonGroup_.SetActive(rankType == GuildMatchesRankType.Season);
        if (rankType == GuildMatchesRankType.Round)
        {
            // In round mode the name is the guild name, then getCapitalizationNum of teamId, then
            // 队.
            name_.text = string.Format("{0}{1}队", guildMatchRank.guildName, GM.current.playerClub.getCapitalizationNum(guildMatchRank.teamId));
            // Round mode reads its columns from the RoundGuildMatchRank subtype, so round rows
            // must be passed as that type.
            var rank = guildMatchRank as RoundGuildMatchRank;
            win_.text = rank.win.ToString();
            draw_.text = rank.draw.ToString();
            fail_.text = rank.lose.ToString();
            goalDifference_.text = rank.ball.ToString();
        }
        else
        {
            name_.text = guildMatchRank.guildName;
            // Season mode reads its four scores from the SeasonGuildMatchRank subtype.
            var rank = guildMatchRank as SeasonGuildMatchRank;
            oneScore_.text = ScoreShow(rank.oneScore);
            twoScore_.text = ScoreShow(rank.twoScore);
            threeScore_.text = ScoreShow(rank.threeScore);
            fourScore_.text = ScoreShow(rank.fourScore);
        }
        integral_.text = guildMatchRank.score.ToString();

        // Clearing first stops rewards from an earlier load piling up when the row is loaded
        // again.
        UIExtend.CCRemoveAllChildren(contert_);
        // With a null reward the container stays empty.
        if (societyMatchReward != null)
        {
            for (int i = 0; i < societyMatchReward.itemGroup.groupItems.Length; i++)
            {
                CMM.current.ui.show<NoBgRewardItem>(contert_).loadData(societyMatchReward.itemGroup.groupItems[i], true);
            }
        }
    }

    /// <summary>
    /// 显示一万以上数字
    /// </summary>
    private string ScoreShow(int score)
    {
        // A registered patch supplies the text instead of the rule below.
        if (IFix.WrappersManagerImpl.IsPatched(33945))
        {
            return IFix.WrappersManagerImpl.GetPatch(33945).__Gen_Wrap_244(this, score);
        }

        // Up to and including 10000 the number prints as is. Above that it is divided by 10000
        // with integer division and gets 万, so 25999 becomes "2万" and 10001 becomes "1万".
        if (score <= 10000)
        {
            return score.ToString();
        }
        return (score / 10000).ToString() + "万";
    }
}
