/*
 * Shows one side of a guild cup match, either the player's own guild or the opponent, and opens a
 * detail board when the guild button is clicked. Show is called first: it fills the logo, name,
 * server, league points and win/loss/draw text, and keeps the ready-info response (plus the
 * player's Society on the own side) in fields. SocietyClick later reads those fields to build or
 * pick the MatchSociety it hands to CupMatchGuildInfoBoard. Until Show has stored a response, a
 * click does nothing but play the sound.
 */
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

public class CupMatchGuildPlayerInfo : MonoBehaviour
{
    [SerializeField] protected Image GuildLogo_;             //工会联赛Logo
    [SerializeField] protected Text GuildName_;              //工会名字
    [SerializeField] protected Text Server_;                 //工会服务器
    [SerializeField] protected Text GuildRank_;              //工会评级（a~c）
    [SerializeField] protected Text SocietyLeaguePoints_;    //工会联赛点数
    [SerializeField] protected Text BattleResult_;           //战绩（n胜m负g平）

    [SerializeField] protected Button BtnSociety_;           //工会信息按钮

    /// <summary>
    /// Set on every Show call, even when the arguments fail the null checks, so it can disagree
    /// with the stored fields.
    /// </summary>
    private bool isMe_;
    private Society society_;
    private GetSocietyCupMatchReadyInfo wrapper_;

    void Start()
    {
        BtnSociety_.onClick.AddListener(SocietyClick);
    }

    private void SocietyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Own side needs both the response and the Society; the opponent side needs only the
        // response, whose oppositeSociety is passed on as it is.
        if (wrapper_ == null || (isMe_ == true && society_ == null)) return;
        var board = CMM.current.ui.show<CupMatchGuildInfoBoard>();
        MatchSociety data = null;
        if (isMe_ == true)
        {
            // Own side: the record is put together from the Society and the response's "my"
            // fields.
            data = new MatchSociety();
            data.id = society_.id;
            data.areaId = CMM.current.user.areaId;
            data.name = society_.name;
            // The leader name comes from the first club holding the Leader privilege; if there is
            // none, leaderName stays unset.
            var list = society_.clubs.FirstOrDefault(a => a.societyPrivilegeId == SocietyPrivilege.Leader);
            if (list != null)
            {
                data.leaderName = list.name;
            }
            data.server = wrapper_.myServer;
            data.societyRank = society_.societyRank;
            data.societyLeaguePoints = wrapper_.mySocietyLeaguePoints;
            data.result = wrapper_.myResult;
            data.supportClubId = society_.supportClubId;
        }
        else
        {
            data = wrapper_.oppositeSociety;
        }
        board.LoadData(data, SocietyCupMatchType.Record, false);
    }


    /// <summary>
    /// When the null checks fail, the fields and texts keep whatever a previous call set.
    /// </summary>
    public void Show(bool isMe, Society mySociety, GetSocietyCupMatchReadyInfo wrapper)
    {
        isMe_ = isMe;
        if (isMe == true)
        {
            if (mySociety != null && wrapper != null)
            {
                wrapper_ = wrapper;
                society_ = mySociety;
                // A supportClubId of 0 leaves the current logo sprite in place.
                if (mySociety.supportClubId != 0)
                {
                    SocietyIcons society = CCEntityFactory.create<SocietyIcons>(mySociety.supportClubId);
                    GuildLogo_.sprite = CMM.current.ui.createSprite<SocietyIcons>(society.societyResId);
                }
                GuildName_.text = mySociety.name;
                Server_.text = wrapper_.myServer;             
                SocietyLeaguePoints_.text = wrapper.mySocietyLeaguePoints.ToString();
                // Result order is wins at index 0, draws at index 1, losses at index 2, so [5,1,2]
                // shows "战绩：5胜2负1平". Arrays shorter than 3 leave the old text.
                if (wrapper.myResult.Length > 2)
                {
                    BattleResult_.text = string.Format("战绩：{0}胜{1}负{2}平", wrapper.myResult[0], wrapper.myResult[2], wrapper.myResult[1]);
                }
            }
        }
        else
        {
            if (wrapper != null && wrapper.oppositeSociety != null)
            {
                wrapper_ = wrapper;
                if (wrapper_.oppositeSociety.supportClubId != 0)
                {
                    SocietyIcons emeny = CCEntityFactory.create<SocietyIcons>(wrapper_.oppositeSociety.supportClubId);
                    GuildLogo_.sprite = CMM.current.ui.createSprite<SocietyIcons>(emeny.societyResId);
                }
                GuildName_.text = wrapper_.oppositeSociety.name;
                Server_.text = wrapper_.oppositeSociety.server;
                SocietyLeaguePoints_.text = wrapper_.oppositeSociety.societyLeaguePoints.ToString();
                if (wrapper_.oppositeSociety.result.Length > 2)
                {
                    BattleResult_.text = string.Format("战绩：{0}胜{1}负{2}平", wrapper_.oppositeSociety.result[0], wrapper_.oppositeSociety.result[2], wrapper_.oppositeSociety.result[1]);
                }
            }
        }
    }
}
