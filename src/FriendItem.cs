/*
 * Fills one friend-list row from an AsyncFriend and turns its buttons into friend actions: viewing
 * the friend's lineup, a friendly challenge, mail, a diamond gift and removal, while chat only
 * answers with a not-open message. loadData must be called before any button is used, since the
 * lineup, challenge, gift, mail and removal handlers read asyncFriend_. The info, challenge and
 * removal actions each run a coroutine that syncs a request wrapper, stops on a server error, and
 * otherwise calls syncToMemory before using the result. Challenge and removal show a ConfirmBoard
 * first and start their coroutine from its OnConfirm callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

/*
* 好友列表单个好友
*/
public class FriendItem : CCMaskBehaviour
{
    [SerializeField] protected Transform clubBorderTrans_;//俱乐部玩家边框
    [SerializeField] protected GameObject clubBorder_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected Text clubLevelText_;
    [SerializeField] protected Text strengthText_;
    [SerializeField] protected Text onlineTimeText_;
    [SerializeField] protected Button buttonChat_;
    [SerializeField] protected Button buttonInfo_;
    [SerializeField] protected Button buttonChallenge_;
    [SerializeField] protected Button buttonDel_;
    [SerializeField] protected Button buttonMail_;
    [SerializeField] protected Button buttonPresent_;

    private AsyncFriend asyncFriend_;
    /// <summary>
    /// Blocks a second removal request while one is pending. It is cleared again after both failure
    /// and success.
    /// </summary>
    private bool b_isDelClicked = false;
    private void Start()
    {
        buttonChat_.onClick.AddListener(buttonChat_click);
        buttonInfo_.onClick.AddListener(buttonInfo_click);
        buttonChallenge_.onClick.AddListener(buttonChallenge_click);
        buttonDel_.onClick.AddListener(buttonDel_click);
        buttonMail_.onClick.AddListener(buttonMail_click);
        buttonPresent_.onClick.AddListener(buttonPresent_click);
    }
    public void loadData(AsyncFriend asyncFriend)
    {
        asyncFriend_ = asyncFriend;

        // The prefab path ends with the id that GetBorderId picks from the friend's border id and
        // club id. The instance is parented without keeping its world position, so it takes the
        // slot's layout.
        GameObject borderOBJ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(asyncFriend.borderId, asyncFriend.friendClubId));
        clubBorder_ = Instantiate(borderOBJ);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        BorderAvter borderAvter = clubBorder_.GetComponent<BorderAvter>();
        borderAvter.load(asyncFriend.badgeId, MatchType.None, true);//没有头像框
        borderAvter.loadWorldRank(asyncFriend.friendClubId);

        nameText_.text = asyncFriend.clubName;
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
        strengthText_.text = asyncFriend.strength.ToString();
        // The online-time label is filled only when the server time differs from the fixed
        // DateTime compared here. Otherwise the label keeps the text it had.
        if (GM.current.playerClub.serverCurrentTime != new DateTime(2010, 1, 1, 1, 1, 1))
        {
            TimeSpan tsEnterGameTime = new TimeSpan(asyncFriend.enterGameTime.Ticks);
            TimeSpan tsCurrentTime = new TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
            string str = null;

            // Duration makes the gap positive whichever time is later, so the buckets below see
            // the same value either way.
            TimeSpan newts = tsEnterGameTime.Subtract(tsCurrentTime).Duration();
            //boss 与进入游戏时间差几天几小时几分
            if (newts.Days < 1)
            {
                // Hours is the hour component of a gap under a day, so 1 h 30 m still counts as
                // "just now" and 2 h 5 m shows "2小时". Within the first two hours, only a gap of 5
                // minutes or less in total reads as online, so 1 h 3 m shows "just now".
                if (newts.Hours <= 1)
                {
                    if (newts.TotalMinutes <= 5)
                        str = "在线";
                    else
                        str = "刚刚";
                }
                else if (newts.Hours > 1)
                    str = newts.Hours.ToString() + "小时";
            }
            else if (newts.Days >= 1 && newts.Days <= 7)
                str = newts.Days.ToString() + "天";
            else if (newts.Days > 7)
                str = "1周以上";

            // Gaps of one to seven whole days show the day count, so 3 days 5 hours reads 3天.
            // Eight days or more show the over-a-week text, and every branch sets str.
            onlineTimeText_.text = str;

        }
    }

    private void buttonChat_click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("暂未开放"), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
    }
    private void buttonInfo_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(lineupClickValue());
    }

    //原来这里是直接拿数据；现在是去服务器取最新数据
    private IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper jzsb = new GetSocietyClubInfoByIdWrapper();
        jzsb.societyClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(jzsb.sync());
        if (jzsb.hasServerError)
            yield break;
        jzsb.syncToMemory();
        // Identity fields come from the cached asyncFriend_, lineup and card fields from the fresh
        // server reply, and the area id from the current user.
        ArenaClub arenaClub = new ArenaClub();

        arenaClub.id = asyncFriend_.friendClubId;
        arenaClub.borderId = asyncFriend_.borderId;
        arenaClub.clubName = asyncFriend_.clubName;
        arenaClub.badgeId = asyncFriend_.badgeId;
        arenaClub.commonAttribute = jzsb.commonAttribute;
        arenaClub.tmpTotalCardList = jzsb.tmpTotalCardList;
        arenaClub.lineup = jzsb.lineup;
        arenaClub.lineupGuest = jzsb.lineupGuest;
        arenaClub.lineupGuestCards = jzsb.lineupGuestCards;
        arenaClub.lineupCards = jzsb.lineupCards;
        arenaClub.clubAreaId = CMM.current.user.areaId;
        // Nothing is shown when the request fails, since the coroutine returns before this point.
        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, jzsb.lineupCards);
    }

    private void buttonChallenge_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The request is sent only after the player confirms, from the OnConfirm callback.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "切磋不会影响排名，是否发起切磋？", "").OnConfirm = delegate ()
          {
              StartCoroutine(OnChallegeClick());
          };
    }

    protected IEnumerator OnChallegeClick()
    {
        ChallengeWrapper challengeWrapper = new ChallengeWrapper();
        challengeWrapper.enemyClubId = asyncFriend_.friendClubId;

        yield return StartCoroutine(challengeWrapper.sync());
        if (challengeWrapper.hasServerError)
            yield break;
        challengeWrapper.syncToMemory();

        // These globals record where to return to and which friend is being faced before the team
        // data loads.
        GM.current.lastShowBoard = "FriendBoard";
        GM.current.playerClub.challengeFriendBadgeId = asyncFriend_.badgeId;
        GM.current.playerClub.challengeFriendName = asyncFriend_.clubName;
        GM.current.playerClub.LoadingBusy = true;
        TeamDataInfo teadmData = new TeamDataInfo();
        teadmData.clubName = asyncFriend_.clubName;
        teadmData.badgeId = asyncFriend_.badgeId;
        teadmData.borderId = asyncFriend_.borderId;
        teadmData.jerseyId = asyncFriend_.jerseyId;
        // The coach id, cards and lineup come from the server reply. Name, badge, border and
        // jersey come from the cached friend.
        teadmData.coachId = challengeWrapper.arenaLineup.coachId;
        teadmData.matchType = MatchType.FriendChallenge;
        teadmData.cards = challengeWrapper.arenaCards;
        teadmData.lineup = challengeWrapper.arenaLineup;
        // The wrapper is handed on through setDelivery only after LoadTeamData has finished.
        yield return StartCoroutine(LoadTeamData(teadmData));
        GM.current.setDelivery<ChallengeWrapper>(challengeWrapper);

    }

    private void buttonPresent_click()
    {
        // Passes the friend's club id and the current user's area id to the gift board.
        CMM.current.ui.show<GiveDiamondBoard>().loadData(asyncFriend_.friendClubId, CMM.current.user.areaId);
    }

    private void buttonMail_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The mail board is shown first and then given the friend's identity fields as its
        // recipient.
        SysSendMailItem sMailItemBoard = CMM.current.ui.show<SysSendMailItem>();
        MailItem mailItem = new MailItem();
        mailItem.badgeId = asyncFriend_.badgeId;
        mailItem.borderId = asyncFriend_.borderId;
        mailItem.clubId = asyncFriend_.friendClubId;
        mailItem.clubName = asyncFriend_.clubName;
        sMailItemBoard.onLoad(mailItem);
    }

    private void buttonDel_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("确认将<color=red>{0}</color>移除自己的好友列表吗？"), asyncFriend_.clubName), "").OnConfirm = delegate ()
        {
            StartCoroutine(delFriend());
        };
    }

    private IEnumerator delFriend()
    {
        if (b_isDelClicked)//防止快速点击
            yield break;
        // Set before yielding, so a second confirm during the request returns at once.
        b_isDelClicked = true;
        RemoveFriendWrapper removeFriendWrapper = new RemoveFriendWrapper();
        removeFriendWrapper.friendId = asyncFriend_.friendClubId;
        yield return StartCoroutine(removeFriendWrapper.sync());
        if (removeFriendWrapper.hasServerError)
        {
            // Cleared on failure so the player can try again.
            b_isDelClicked = false;
            yield break;
        }
        removeFriendWrapper.syncToMemory();
        // After a successful removal, this row closes itself through CCClose.
        UIExtend.CCClose(this.transform, true);
        b_isDelClicked = false;
    }
}
