/*
 * Shows one club's side of a log row: its name, result text, home or away tag and an instantiated
 * border avatar. The watch button requests that club's challenger info and opens a share board
 * with its lineups. Show must run before the watch button is used, because OnClick reads the club
 * and isMe_ that Show stores.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CupMatchGuildLogPlayerInfo : MonoBehaviour {
    [SerializeField] protected Text ClubName_;
    [SerializeField] protected Text resultText_;
    [SerializeField] protected Text MatchStateText_;
    [SerializeField] protected Transform ClubBorderTrans_;
    /// <summary>
    /// This is reassigned to the newly instantiated border on every Show call.
    /// </summary>
    [SerializeField] protected GameObject ClubBorder_;
    [SerializeField] protected Button BtnWatch_;
    protected CupMatchGuildLogClub guildMatchLogClub_;
    private bool isMe_;

    private void Awake() {
        BtnWatch_.onClick.AddListener(WatchClick);
    }

    public void Show(CupMatchGuildLogClub guildMatchLogClub, int goals, bool isHome, bool isMe, bool isRank = false) {
        guildMatchLogClub_ = guildMatchLogClub;
        ClubName_.text = guildMatchLogClub.Name;
        isMe_ = isMe;
        // When isRank is true, resultText_ keeps its earlier text and color.
        if (!isRank) {
            if (isMe) {
                // goals is my score minus the opponent's. The own side reads it directly and the
                // opponent side reads it inverted, so a goals value of 2 shows a win for me and a
                // loss for the opponent.
                resultText_.color = goals == 0 ? new Color(0f, 0f, 0f, 0.8f) : new Color(1f, 1f, 1f, 1f);
                resultText_.text = goals < 0 ? "负" : goals > 0 ? "胜" : "平";
            } else {
                resultText_.color = new Color(0f, 0f, 0f, 0.8f);
                resultText_.text = goals > 0 ? "负" : goals < 0 ? "胜" : "平";
            }
        }
        // The clamp writes back into the passed club object, so later reads of BorderId, including
        // the one in OnClick, see at least 25.
        if (guildMatchLogClub.BorderId < 25) {
            guildMatchLogClub.BorderId = 25;
        }
        var borderAsset = ZalsaRexManager.loadAsset<GameObject>(
          "Prefabs/Border/" + GM.current.playerClub.GetBorderId(guildMatchLogClub.BorderId, guildMatchLogClub.Id, guildMatchLogClub.areaId));
        ClubBorder_ = Instantiate(borderAsset);
        ClubBorder_.transform.SetParent(ClubBorderTrans_.transform, false);
        BorderAvter borderAvter = ClubBorder_.GetComponent<BorderAvter>();
        borderAvter.load(guildMatchLogClub.BadgeId, MatchType.None, false, false, true);
        borderAvter.loadWorldRank(guildMatchLogClub.Id, guildMatchLogClub.areaId);
        MatchStateText_.text = isHome ? "主" : "客";
    }

    void WatchClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnClick());
    }

    IEnumerator OnClick() {
        QuerySocietyCupMatchChallengerInfo request = new QuerySocietyCupMatchChallengerInfo();
        request.matchId = GM.current.playerClub.matchId;
        request.otherClubID = guildMatchLogClub_.Id;
        request.otherClubAreaID = guildMatchLogClub_.areaId;
        request.npc = guildMatchLogClub_.npcId;
        if (isMe_) {
            // homeoraway comes from isMe_, not from the isHome flag: it is 0 for the own club and
            // 1 for the opponent.
            request.homeoraway = 0;
        } else {
            request.homeoraway = 1;
        }
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) { yield break; }
        request.syncToMemory();
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = guildMatchLogClub_.Id;
        arenaClub.borderId = guildMatchLogClub_.BorderId;
        arenaClub.clubName = guildMatchLogClub_.Name;
        arenaClub.badgeId = guildMatchLogClub_.BadgeId;
        arenaClub.commonAttribute = request.commonAttribute;
        arenaClub.clubAreaName = guildMatchLogClub_.clubAreaName;
        // When the reply has a positive npc value, the real area id is replaced with -99.
        arenaClub.clubAreaId = request.npc > 0 ? -99 : guildMatchLogClub_.areaId;
        arenaClub.tmpTotalCardList = request.tmpTotalCardList;
        arenaClub.lineup = request.lineup;
        arenaClub.lineupGuest = request.lineupGuest;
        arenaClub.lineupGuestCards = request.lineupGuestCards;
        arenaClub.lineupCards = request.lineupCards;
        // lineupCards is passed both inside arenaClub and as a separate argument.
        CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(arenaClub, request.lineupCards,
          guildMatchLogClub_.clubAreaName, false);
    }
}
