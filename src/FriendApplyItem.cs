/*
 * Shows one pending friend application as a list row and lets the player accept it, reject it or
 * view the applicant's club. Call loadData before any button is used, because every handler reads
 * the stored AsyncFriend. Accept and reject each run a server wrapper coroutine, apply its result
 * with syncToMemory and then close the row. The info button fetches the club's details and opens a
 * ShareBoard built from them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FriendApplyItem : MonoBehaviour
{
    [SerializeField]
    protected Image avatarImage_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Text clubLevelText_;
    [SerializeField]
    protected Text strengthText_;
    [SerializeField]
    protected Text onlineTimeText_;
    [SerializeField]
    protected Button agreeButton_;
    [SerializeField]
    protected Button rejectButton_;
    [SerializeField]
    protected Button infoButton_;

    /// <summary>
    /// Set by loadData and read by every button handler; it stays null until loadData runs.
    /// </summary>
    private AsyncFriend asyncFriend_;

    /// <summary>
    /// Listeners are added only here, so clicks reach the handlers only after Start has run.
    /// </summary>
    void Start()
    {
        agreeButton_.onClick.AddListener(agreeButton_click);
        rejectButton_.onClick.AddListener(rejectButton_click);
        infoButton_.onClick.AddListener(infoButton_click);
    }

    public void loadData(AsyncFriend asyncFriend)
    {
        asyncFriend_ = asyncFriend;

        // The badge id selects a ClubTeamLogo entity, whose resource type and id then pick the
        // avatar sprite.
        ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(asyncFriend.badgeId);
        avatarImage_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        nameText_.text = asyncFriend.clubName;
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
        strengthText_.text = asyncFriend.strength.ToString();
    }

    bool b_isAgreeClicked;
    void agreeButton_click()
    {
        StartCoroutine(agreeFriend());
    }

    bool b_isRejectClicked;
    void rejectButton_click()
    {
        StartCoroutine(rejectFriend());
    }

    IEnumerator agreeFriend()
    {
        // A second agree click while a request is in flight starts a new coroutine that exits at
        // once, leaving the first to finish.
        if (b_isAgreeClicked) yield break;
        b_isAgreeClicked = true;

        AgreeFriendApplyWrapper wrapper = new AgreeFriendApplyWrapper();
        wrapper.applyClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(wrapper.sync());

        // On error the flag is cleared so the player can retry; the row stays open and nothing is
        // written to memory.
        if (wrapper.hasServerError)
        {
            b_isAgreeClicked = false;
            yield break;
        }

        wrapper.syncToMemory();

        UIExtend.CCClose(transform);
        b_isAgreeClicked = false;
    }

    IEnumerator rejectFriend()
    {
        // Same guard as agree, with its own flag, so an agree and a reject request can run at the
        // same time.
        if (b_isRejectClicked) yield break;
        b_isRejectClicked = true;

        RejectFriendApplyWrapper wrapper = new RejectFriendApplyWrapper();
        wrapper.applyClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            b_isRejectClicked = false;
            yield break;
        }

        wrapper.syncToMemory();

        UIExtend.CCClose(transform);
        b_isRejectClicked = false;
    }

    void infoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(lineupClickValue());
    }

    /// <summary>
    /// Builds an ArenaClub from two sources: the id, border, name and badge come from the
    /// application, while attributes, cards and both lineups come from the server reply.
    /// </summary>
    IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper clubWrapper = new GetSocietyClubInfoByIdWrapper();
        clubWrapper.societyClubId = asyncFriend_.friendClubId; 
        yield return StartCoroutine(clubWrapper.sync());

        if (clubWrapper.hasServerError)
        {
            yield break;
        }

        clubWrapper.syncToMemory();

        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = asyncFriend_.friendClubId;
        arenaClub.borderId = asyncFriend_.borderId;
        arenaClub.clubName = asyncFriend_.clubName;
        arenaClub.badgeId = asyncFriend_.badgeId;
        arenaClub.commonAttribute = clubWrapper.commonAttribute;
        arenaClub.tmpTotalCardList = clubWrapper.tmpTotalCardList;
        arenaClub.lineup = clubWrapper.lineup;
        arenaClub.lineupGuest = clubWrapper.lineupGuest;
        arenaClub.lineupGuestCards = clubWrapper.lineupGuestCards;
        arenaClub.lineupCards = clubWrapper.lineupCards;
        // The area id is the current user's, not the applicant's.
        arenaClub.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, clubWrapper.lineupCards);
    }
}
