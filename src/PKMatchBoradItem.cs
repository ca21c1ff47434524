/*
 * Fills one row of a two-legged PK match schedule, which has a summary strip and two
 * PKMatchBoradItemInfo halves, and lets the player start a challenge from it. loadData puts the
 * player's club on the left when it is clubs[0]; otherwise it puts clubs[1] on the left and
 * mirrors the goals, discards and letBalls. It then adds letBalls to the goals of both legs to
 * show totals and a result, and passes each side's goals and a highlight sprite to the halves.
 * Clicking the rank button checks the stored state, asks for confirmation, and then runs the
 * challenge request coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKMatchBoradItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text winTxt;
    [SerializeField]
    protected Text moneytTxt;
    [SerializeField]
    protected Text rankgivescoretxt;
    [SerializeField]
    protected Text givescoretxt;

    [SerializeField]
    protected Image winordefeatImg;
    [SerializeField]
    protected Sprite[] sprites;

    [SerializeField]
    protected Button RankButton;

    [SerializeField]
    protected Text allscroeTxt;

    [SerializeField]
    protected GameObject Fx_;
    [SerializeField]
    protected GameObject giveObj;
    [SerializeField]
    protected Text scoretxt;
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    protected GameObject log;
    [SerializeField]
    protected Text ranktxt;
    [SerializeField]
    protected PKMatchBoradItemInfo left_;
    [SerializeField]
    protected PKMatchBoradItemInfo right_;

    /// <summary>
    /// Left and right clubs as loadData arranged them. The left one is clubs[0] when that is the
    /// player's club and clubs[1] otherwise, and every goal and discard field below is stored from
    /// the left club's point of view.
    /// </summary>
    private PKMatchSchedulePlayerInfo leftaInfo;
    private PKMatchSchedulePlayerInfo rightInfo;
    private PKMatchScheduleInfo info_;

    /// <summary>
    /// Goals of each leg, with -1 or any negative value meaning the leg is unplayed. A negative
    /// ourgoal0 is what shows the effect, the challenge label and lets RankButtonClick go ahead.
    /// </summary>
    private int ourgoal0;
    private int ourgoal1;
    private int emenygoal1;
    private int emenygoal0;
    private int letBalls;
    private int discardleft;
    private int discardright;
    private bool isRank_;
    /// <summary>
    /// Set while a challenge request is running so a second confirm cannot send another; it is
    /// cleared on a server error or when the request finishes.
    /// </summary>
    private bool b_isClicked;

    private void Start()
    {
        RankButton.onClick.AddListener(RankButtonClick);
    }

    public void loadData(PKMatchScheduleInfo info , bool isRank)
    {
        moneytTxt.text = info.deposit.ToString();

        isRank_ = isRank;
        
        info_ = info;
        string rank = "";
        string giveTxt = "";

        // Both branches read the same two results. The else branch swaps goal0 and goal1 and the
        // result order so the left-hand figures are always the left club's.
        if (info.clubs[0].clubId == GM.current.playerClub.id)
        {
            leftaInfo = info.clubs[0];
            rightInfo = info.clubs[1];
            ourgoal0 = info.homeGuestResults[0].goal0;
            ourgoal1 = info.homeGuestResults[0].goal1;

            emenygoal0 = info.homeGuestResults[1].goal0;
            emenygoal1 = info.homeGuestResults[1].goal1;
            letBalls = info.letBalls;

            discardleft = info.homeGuestResults[0].discard;
            discardright = info.homeGuestResults[1].discard;
        }
        else
        {
            leftaInfo = info.clubs[1];
            rightInfo = info.clubs[0];

            ourgoal0 = info.homeGuestResults[1].goal1;
            ourgoal1 = info.homeGuestResults[1].goal0;

            emenygoal0 = info.homeGuestResults[0].goal1;
            emenygoal1 = info.homeGuestResults[0].goal0;

            // Negated so that, after the swap, a positive letBalls always means goals added to the
            // right club's total and a negative one means goals added to the left club's.
            letBalls = -info.letBalls;

            discardleft = info.homeGuestResults[1].discard;
            discardright = info.homeGuestResults[0].discard;
        }
        // Rank mode shows the log when the match is over and the challenge button while it is not.
        // Outside rank mode the handicap panel is shown instead.
        log.gameObject.SetActive(info.isEnd == 1&& isRank_);
        giveObj.gameObject.SetActive(!isRank_);
        RankButton.gameObject.SetActive(info.isEnd != 1 && isRank_);

        ranktxt.text = ourgoal0>=0? "等待":"挑战";
        Fx_.gameObject.SetActive(ourgoal0 < 0);
        int totelOur = 0;
        int toteOppo = 0;

        // Unplayed legs count as 0 in the totals while the raw negative values stay in the fields
        // for the halves.
        int oOurgoal0 = ourgoal0 < 0 ? 0 : ourgoal0 ;
        int oOurgoal1 = ourgoal1 < 0 ? 0 : ourgoal1;
        int oEmenygoal0 = emenygoal0 < 0 ? 0 : emenygoal0;
        int oEmenygoal1 = emenygoal1 < 0 ? 0 : emenygoal1;

        // Example: letBalls 2 with left goals 1 and 2 against 3 and 0 gives 1+2 : 2+3+0, shown as
        // 3:5. With letBalls -1 and the same goals the result is 1+1+2 : 3+0, shown as 4:3.
        if (letBalls>=0)
        {
            rank = string.Format("让球 <color=yellow>0:{0}</color>",letBalls);
            giveTxt = string.Format("0:{0}", letBalls);
            totelOur = oOurgoal0 + oEmenygoal0;
            toteOppo = letBalls + oOurgoal1 + oEmenygoal1;
            if(letBalls ==0)
            {
                rank = "让球 <color=yellow>0:0</color>";
                giveTxt = "0:0";
            }
        }
        else
        {
            totelOur =  -letBalls + oOurgoal0 + oEmenygoal0;
            toteOppo = oOurgoal1 +  oEmenygoal1;

            giveTxt = string.Format("{0}:0", -letBalls);
            rank = string.Format("让球 <color=yellow>{0}:0</color>", -letBalls);
        }

        rankgivescoretxt.text = rank;
        givescoretxt.text = rank;
        scoretxt.text = giveTxt;
        allscroeTxt.text = string.Format("{0}:{1}", totelOur, toteOppo);

        // sprites must hold at least five entries: 0 win, 1 draw or waiting, 2 loss, and 3 and 4
        // as the plain and winner backgrounds for the halves.
        if (info.isEnd == 1)
        {
            if (totelOur > toteOppo)
            {
                winTxt.text = "胜利";
                winordefeatImg.sprite = sprites[0];

            }
            else if (totelOur < toteOppo)
            {
                winTxt.text = "失败";
                winordefeatImg.sprite = sprites[2];
            }
            else
            {
                winTxt.text = "平局";
                winordefeatImg.sprite = sprites[1];
            }
        }
        else
        {
            allscroeTxt.text = "VS";
            winTxt.text = "等待";
            winordefeatImg.sprite = sprites[1];
        }

        star_.gameObject.SetActive(true);
        // Neither club is the player's, so this is a spectator view. These settings replace the
        // rank-mode choices made above: the button and star are hidden, and the handicap or log
        // shows by match end alone.
        if (leftaInfo.clubId != GM.current.playerClub.id && rightInfo.clubId != GM.current.playerClub.id)
        {
            giveObj.gameObject.SetActive(info.isEnd != 1);
            RankButton.gameObject.SetActive(false);
            log.gameObject.SetActive(info.isEnd == 1);
            star_.gameObject.SetActive(false);
        }

        // Only the winning side of a finished match gets sprites[4]. On a draw or unfinished match
        // both sides get sprites[3]. The 0 and 1 arguments tell each half whether it is home or
        // guest for the detail request.
        left_.loadData(leftaInfo,rightInfo, ourgoal0, ourgoal1, discardleft, 0,info.id, totelOur > toteOppo && info.isEnd == 1 ? sprites[4] : sprites[3],true);
        right_.loadData(rightInfo,leftaInfo, emenygoal0, emenygoal1, discardright, 1, info.id, totelOur < toteOppo && info.isEnd == 1 ? sprites[4] : sprites[3],false);

        SetParticlesSystems[] particles = transform.GetComponentsInChildren<SetParticlesSystems>();

        if (particles != null)
        {
            for (int i = 0, Length = particles.Length; i < Length; i++)
            {
                particles[i].SetParticle(true);
            }
        }
    }

    private void RankButtonClick()
    {
        // Guards run in order: not in rank mode, then already challenged (ourgoal0 0 or more).
        // Either one only shows a message.
        if(!isRank_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛还未开始，请耐心等待"), 1.5f);
            return;
        }

        if (ourgoal0 > -1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您已挑战过，请耐心等待比赛结果"), 1.5f);
            return;
        }
       
        CMM.current.playSoundEffect("Audio/hitButton");

        var board = CMM.current.ui.show<ConfirmBoard>(
            "Prefabs/UI/DynamicReading/",
            "确认发起挑战？",
            "");

        // The request starts only after confirmation, and on this component, so it stops if the
        // row is destroyed.
        board.OnConfirm = () => StartCoroutine(OnChallegeClick());
    }

    protected IEnumerator OnChallegeClick()
    {
        if (b_isClicked) yield break;

        b_isClicked = true;

        var async = new LaunchPKMatchChallenge();
        async.enemyClubId = rightInfo.clubId;
        async.scheduleId = info_.id;

        // Waits for the server round trip before reading hasServerError or the response fields.
        yield return StartCoroutine(async.sync());

        if (async.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }
        async.syncToMemory();

        // Stores the opponent and schedule on the player's club before the team data is built,
        // since the match is set up against rightInfo.
        GM.current.playerClub.pKMatchSchedulePlayerInfo = rightInfo;
        GM.current.playerClub.pKMatchScheduleId=info_.id;

        TeamDataInfo teamdata = new TeamDataInfo();

        teamdata.clubName = rightInfo.name;
        teamdata.badgeId = rightInfo.badgeId;
        teamdata.borderId = rightInfo.borderId;
        teamdata.jerseyId = async.jerseyId;
        teamdata.coachId = async.coachId;
        teamdata.matchType = MatchType.PKMatch;
        teamdata.cards = GM.current.playerClub.PKMatchCards;
        teamdata.lineup = GM.current.playerClub.PKMatchLineup;

        StartCoroutine(LoadTeamData(teamdata));

        // Records the time of this challenge on the player's club once the team load has been
        // started.
        GM.current.playerClub.qualifyCoutdown = System.DateTime.Now;
        b_isClicked = false;

    }
}
