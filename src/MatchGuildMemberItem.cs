/*
 * Fills one row of a guild-match member list from a MatchSocietyClub and handles the row's two
 * buttons. loadData stores the isMe flag, the club and the society in fields. It writes the row's
 * texts and builds a border object under clubBorderTrans_. The click handlers read those fields
 * later, so loadData must run before either button is used. isMe_ decides whether area ids come
 * from the player's own side or from GM.current.playerClub.oppositeSociety, and which server
 * request the row click sends before it opens a ShareBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MatchGuildMemberItem : MonoBehaviour {

    [SerializeField] protected Text MemberNameText_;           //成员姓名
    /// <summary>
    /// Parent transform for the border instance that loadData creates.
    /// </summary>
    [SerializeField] protected Transform clubBorderTrans_;
    /// <summary>
    /// Replaced by a newly instantiated prefab each time loadData runs with a club.
    /// </summary>
    [SerializeField] protected GameObject clubBorder_;         //徽章
    [SerializeField] protected Text JobText_;                  //头衔
    [SerializeField] protected Text CombatText_;               //战斗力
    [SerializeField] protected Text ClubLvlText_;              //等级
    [SerializeField] protected Text ResultText_;               //成绩
    [SerializeField] protected Text PointText_;                //积分
    [SerializeField] protected Button ItemButton_;              //点击详细资料
    [SerializeField] protected Button buttonMail_;             //发邮件按钮显示控制
    private MatchSocietyClub societyClub_;                  //工会Club
    private MatchSociety matchSociety_;                     //工会
    /// <summary>
    /// True for rows of the player's own society; it changes the area ids, the detail request and
    /// whether mail can be shown.
    /// </summary>
    private bool isMe_;

    /// <summary>
    /// Indexed by societyPrivilegeId minus one, so ids 1 to 4 map to these entries in order.
    /// </summary>
    protected string[] jobs = { "会长", "副会长", "会员", "新人" };
    private BorderAvter borderAvter;

    private void Awake () {

        // Listeners are added once here, so loading new data into the same row does not add more
        // handlers.
        ItemButton_.onClick.AddListener (click);
        buttonMail_.onClick.AddListener (buttonMail_click);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void loadData (bool isMe, MatchSocietyClub societyClub, MatchSociety matchSociety) {
        isMe_ = isMe;
        societyClub_ = societyClub;
        matchSociety_ = matchSociety;

        // With a null club only the three fields change, and the row's texts keep their previous
        // values.
        if (societyClub_ != null) {
            MemberNameText_.text = societyClub_.name;
            string clubBorderPath = string.Empty;
            if (isMe_) {
                // The own side passes -99 where the other side passes the opposing society's
                // areaId; loadWorldRank below uses the same pair.
                clubBorderPath = "Prefabs/Border/" + GM.current.playerClub.GetBorderId(societyClub.borderId, societyClub.id, -99);
            } else {
                clubBorderPath = "Prefabs/Border/" + GM.current.playerClub.GetBorderId(societyClub.borderId, societyClub.id,GM.current.playerClub.oppositeSociety.areaId);
            }
            GameObject clubBorderPrefab = ZalsaRexManager.loadAsset<GameObject> (clubBorderPath);
            clubBorder_ = GameObject.Instantiate<GameObject> (clubBorderPrefab);
            // Passing false keeps the prefab's local layout relative to the new parent instead of
            // its world position.
            clubBorder_.transform.SetParent (clubBorderTrans_.transform, false);

            borderAvter = clubBorder_.GetComponent<BorderAvter> ();
            borderAvter.load (societyClub.badgeId, MatchType.None, false, true, true);
            if (isMe_) {
                borderAvter.loadWorldRank (societyClub.id, -99);
            } else {
                borderAvter.loadWorldRank (societyClub.id, GM.current.playerClub.oppositeSociety.areaId);
            }

            // Ids outside 1 to 4 leave JobText_ unchanged; for example, id 2 selects jobs[1].
            int privilegeId = (ushort) societyClub_.societyPrivilegeId;
            if (privilegeId > 0 && privilegeId <= 4) {
                JobText_.text = jobs[privilegeId - 1];
            }
            CombatText_.text = societyClub_.strength.ToString ();
            ClubLvlText_.text = societyClub_.level.ToString ();
            PointText_.text = societyClub_.singlePoint.ToString ();
            // The format writes index 0, then 2, then 1, so {5,1,3} is shown as 5, 3, 1; arrays of
            // length 2 or less leave ResultText_ unchanged.
            if (societyClub_.singleResult.Length > 2) {
                ResultText_.text = string.Format ("{0}胜{1}负{2}平", societyClub_.singleResult[0], societyClub_.singleResult[2], societyClub_.singleResult[1]);
            }

            // Privilege ids below 3 count as rights; mail shows only on own-side rows, never on
            // the player's own row.
            bool hadRights = GM.current.playerClub.societyPrivilegeId < 3;
            buttonMail_.gameObject.SetActive (hadRights && societyClub_.id != GM.current.playerClub.id && isMe_);
        }
    }

    /// <summary>
    /// 邮件事件
    /// </summary>
    private void buttonMail_click () {
        // The same rule is checked again at click time, using the current privilege id rather than
        // the one from load time.
        bool hadRights = GM.current.playerClub.societyPrivilegeId < 3;
        if (hadRights && societyClub_.id != GM.current.playerClub.id && isMe_) {
            CMM.current.playSoundEffect ("Audio/hitButton");
            // show returns the panel, and onLoad then fills it with the target club's badge,
            // border, id and name.
            var sysSendMailItem = CMM.current.ui.show<SysSendMailItem> ();

            var mailItem = new MailItem ();
            mailItem.badgeId = societyClub_.badgeId;
            mailItem.borderId = societyClub_.borderId;
            mailItem.clubId = societyClub_.id;
            mailItem.clubName = societyClub_.name;

            sysSendMailItem.onLoad (mailItem);
        }
    }

    /// <summary>
    /// 点击查看工会信息
    /// </summary>
    protected void click () {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // The detail request waits on the server, so it runs as a coroutine.
        StartCoroutine (OnClick ());
    }

    IEnumerator OnClick () {
        // The basic fields come from the cached list data, and the server response adds attributes
        // and lineups.
        var club = new ArenaClub ();
        club.id = societyClub_.id;
        club.borderId = societyClub_.borderId;
        club.clubName = societyClub_.name;
        club.badgeId = societyClub_.badgeId;

        if (isMe_) {
            var getSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper ();
            getSocietyClubInfoByIdWrapper.societyClubId = societyClub_.id;
            // Waits for the request to finish; on a server error the coroutine stops and no board
            // opens.
            yield return StartCoroutine (getSocietyClubInfoByIdWrapper.sync ());
            if (getSocietyClubInfoByIdWrapper.hasServerError)
                yield break;
            getSocietyClubInfoByIdWrapper.syncToMemory ();

            club.commonAttribute = getSocietyClubInfoByIdWrapper.commonAttribute;
            // Own-side clubs use the current user's area, and enemy clubs use the opposing
            // society's area.
            club.clubAreaId = CMM.current.user.areaId;

            club.tmpTotalCardList = getSocietyClubInfoByIdWrapper.tmpTotalCardList;
            club.lineup = getSocietyClubInfoByIdWrapper.lineup;
            club.lineupGuest = getSocietyClubInfoByIdWrapper.lineupGuest;
            club.lineupGuestCards = getSocietyClubInfoByIdWrapper.lineupGuestCards;
            club.lineupCards = getSocietyClubInfoByIdWrapper.lineupCards;

            CMM.current.ui.show<ShareBoard> ().loadDataFromGuildMatch (club, getSocietyClubInfoByIdWrapper.lineupCards, matchSociety_.server, false);
        } else {
            var getEnemySocietyClubInfoByIdWrapper = new GetEnemySocietyClubDetailedWrapper ();
            getEnemySocietyClubInfoByIdWrapper.societyClubId = societyClub_.id;
            // The enemy request also sends the player's showTeamId.
            getEnemySocietyClubInfoByIdWrapper.teamId = GM.current.playerClub.showTeamId;
            yield return StartCoroutine (getEnemySocietyClubInfoByIdWrapper.sync ());
            if (getEnemySocietyClubInfoByIdWrapper.hasServerError)
                yield break;
            getEnemySocietyClubInfoByIdWrapper.syncToMemory ();

            club.commonAttribute = getEnemySocietyClubInfoByIdWrapper.commonAttribute;
            club.clubAreaId = GM.current.playerClub.oppositeSociety.areaId;

            club.tmpTotalCardList = getEnemySocietyClubInfoByIdWrapper.tmpTotalCardList;
            club.lineup = getEnemySocietyClubInfoByIdWrapper.lineup;
            club.lineupGuest = getEnemySocietyClubInfoByIdWrapper.lineupGuest;
            club.lineupGuestCards = getEnemySocietyClubInfoByIdWrapper.lineupGuestCards;
            club.lineupCards = getEnemySocietyClubInfoByIdWrapper.lineupCards;

            // Both branches pass lineupCards separately as well as inside club, together with the
            // society's server.
            CMM.current.ui.show<ShareBoard> ().loadDataFromGuildMatch (club, getEnemySocietyClubInfoByIdWrapper.lineupCards, matchSociety_.server, false);
        }

    }

}
