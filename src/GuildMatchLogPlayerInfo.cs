/*
 * Fills one side of a match-log row: club name, win/draw/loss text, home/away mark and a club
 * border with badge and world rank. Show stores the club and whether it is this player's side.
 * Own-side lookups use area id -99; the opposing side uses the opposite society's area id, or -99
 * when there is none. The watch button runs a coroutine that builds an ArenaClub from the stored
 * club. It fetches lineup data through a different wrapper for each side and opens the share
 * board. Show must run before the button is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IFix.Core;

public class GuildMatchLogPlayerInfo : MonoBehaviour {

    [SerializeField]
    protected Text ClubName_;
    [SerializeField]
    protected Text resultText_;
    [SerializeField]
    protected Text MatchStateText_;
    [SerializeField]
    protected Transform ClubBorderTrans_;
    [SerializeField]
    protected GameObject ClubBorder_;
    [SerializeField]
    protected Button BtnWatch_;

    protected GuildMatchLogClub guildMatchLogClub_;
    /// <summary>
    /// Set by Show and read by OnClick to choose between own-side and opposite-side requests.
    /// </summary>
    bool isMe_;
    void Awake() {
        this.BtnWatch_.onClick.AddListener(this.WatchClick);
    }

    public void Show(GuildMatchLogClub guildMatchLogClub, int goals, bool isHome, bool isMe)
    {
        guildMatchLogClub_ = guildMatchLogClub;
        ClubName_.text = guildMatchLogClub.Name;
        isMe_ = isMe;
        
        // BorderId values below 25 are raised to 25 before they are used for the border path.
        if ( guildMatchLogClub.BorderId < 25) {
            guildMatchLogClub.BorderId =  25;
        }

        string resource = string.Empty;
        // -99 is the same area id the own side always passes, used here when no opposite society
        // is known.
        var oppositeAreaId = GM.current.playerClub.oppositeSociety != null ? GM.current.playerClub.oppositeSociety.areaId : -99;

        if (isMe_) {
            resultText_.color = (goals == 0)? new  Color(0.0f, 0.0f, 0.0f, 0.8f) : new Color(1.0f, 1.0f, 1.0f, 1.0f);
            // goals is the difference from the player's side, so a result of 2 shows 胜 here while
            // the opposite panel shows 负 for the same value. A draw gets the dimmed black colour.
            resultText_.text = (goals < 0)? "负" : goals > 0 ? "胜" : "平";
            resource = "Prefabs/Border/" + GM.current.playerClub.GetBorderId(guildMatchLogClub.BorderId, guildMatchLogClub.Id, -99);
        } else {
            resultText_.color = new Color(0.0f, 0.0f, 0.0f, 0.8f);
            resultText_.text = (goals > 0)? "负" : goals < 0 ? "胜" : "平";
            resource = "Prefabs/Border/"+ GM.current.playerClub.GetBorderId(guildMatchLogClub.BorderId, guildMatchLogClub.Id, oppositeAreaId);
        }

        GameObject objClubBorder = ZalsaRexManager.loadAsset<GameObject>(resource);
        // Each call adds a new border instance under ClubBorderTrans_. The field holds only the
        // latest one.
        ClubBorder_ = Instantiate(objClubBorder);
        ClubBorder_.transform.SetParent(ClubBorderTrans_.transform, false);
        BorderAvter border = ClubBorder_.GetComponent<BorderAvter>();
        // The badge id is cast to ushort before being loaded.
        border.load((ushort)guildMatchLogClub.BadgeId,MatchType.None,false,false,true);
        if (isMe) {
            border.loadWorldRank(guildMatchLogClub.Id, -99);
        } else {
            border.loadWorldRank(guildMatchLogClub.Id,  oppositeAreaId);
        }

        MatchStateText_.text = isHome ? "主" : "客";
    }

    void WatchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnClick());
    }

    IEnumerator OnClick()
    {
        MatchSociety society;
        // The own side gets a fresh MatchSociety copied from the player's society and server. The
        // other side reuses the stored opposite society.
        if (isMe_) {
            society = new MatchSociety();
            society.id = GM.current.playerClub.society.id;
            society.name = GM.current.playerClub.society.name;
            society.supportClubId = GM.current.playerClub.society.supportClubId;
            society.server =  GM.current.playerClub.myServer;
        } else {
            society = GM.current.playerClub.oppositeSociety;
        }
        // Without a known society the coroutine ends and no board opens.
        if (society == null) {
            yield break;
        }
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = guildMatchLogClub_.Id;
        arenaClub.borderId = guildMatchLogClub_.BorderId;
        arenaClub.clubName = guildMatchLogClub_.Name;
        arenaClub.badgeId = guildMatchLogClub_.BadgeId;
        if (isMe_) {
            // Own club: looked up by club id alone, with the area taken from the current user.
            GetSocietyClubInfoByIdWrapper wp = new GetSocietyClubInfoByIdWrapper();
            wp.societyClubId = guildMatchLogClub_.Id;
            yield return StartCoroutine(wp.sync());

            if (wp.hasServerError) {
                yield break;
            }

            wp.syncToMemory();
            arenaClub.commonAttribute = wp.commonAttribute;
            arenaClub.clubAreaId = CMM.current.user.areaId;
            arenaClub.tmpTotalCardList = wp.tmpTotalCardList;
            arenaClub.lineup = wp.lineup;
            arenaClub.lineupGuest = wp.lineupGuest;
            arenaClub.lineupGuestCards = wp.lineupGuestCards;
            arenaClub.lineupCards = wp.lineupCards;
            CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(arenaClub, wp.lineupCards, society.server, false);
        } else {
            // Opposing club: the request also carries the team id being shown, and the area comes
            // from the opposite society.
            GetEnemySocietyClubDetailedWrapper wp = new GetEnemySocietyClubDetailedWrapper();
            wp.teamId = GM.current.playerClub.showTeamId;
            wp.societyClubId = guildMatchLogClub_.Id;
            yield return StartCoroutine(wp.sync());

            if (wp.hasServerError) {
                yield break;
            }

            wp.syncToMemory();
            arenaClub.commonAttribute = wp.commonAttribute;
            arenaClub.clubAreaId = GM.current.playerClub.oppositeSociety.areaId;
            arenaClub.tmpTotalCardList = wp.tmpTotalCardList;
            arenaClub.lineup = wp.lineup;
            arenaClub.lineupGuest = wp.lineupGuest;
            arenaClub.lineupGuestCards = wp.lineupGuestCards;
            arenaClub.lineupCards = wp.lineupCards;
            CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(arenaClub, wp.lineupCards, society.server, false);
        }
    }
}
