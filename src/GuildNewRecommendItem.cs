/*
 * Shows one recommended club in a guild recruitment list and lets the player invite it or open its
 * details. loadData must run first: it stores the RecommendClub that both click handlers read,
 * fills the labels and spawns a border prefab under clubBorderTrans_. Inviting sends an
 * InviteClubWrapper request, grays the button and asks an enclosing GuildNewRecommendBoard to
 * refresh. Tapping the row fetches the club's lineup and opens a ShareBoard with it.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class GuildNewRecommendItem : CCMaskBehaviour
{
    [SerializeField] protected Text memberNameText_;

    [SerializeField] protected Transform clubBorderTrans_;
    [SerializeField] protected GameObject clubBorder_;

    [SerializeField] protected Text rankText_;
    [SerializeField] protected Text offLineText;
    [SerializeField] protected Text combatText_;
    [SerializeField] protected Text clubLvlText_;
    [SerializeField] protected Text vipText_;
    [SerializeField] protected Button inviteButton_;
    [SerializeField] protected Button itemButton_;
    /// <summary>
    /// Cleared by SetInviteGray and never set back to true here, so once a club is invited every
    /// later tap only shows a message.
    /// </summary>
    private bool canInvite_ = true;
    private RecommendClub recommendClub_;


    void Awake()
    {
        inviteButton_.onClick.AddListener(OnInviteClick);
        itemButton_.onClick.AddListener(OnItemClick);

    }
    void OnEnable()
    {
        // Unity stops running coroutines when the object is disabled, so a request cut off
        // mid-flight would otherwise leave these guards set and block every later click.
        isExe = false;
        isExe1 = false;
    }
    public void loadData(RecommendClub recommendClub)
    {

        // A null input leaves the labels and the stored club from any earlier call unchanged.
        if (recommendClub == null)
        {
            return;
        }

        recommendClub_ = recommendClub;

        memberNameText_.text = recommendClub.name;

        // Each call instantiates a new border under clubBorderTrans_, and GetBorderId supplies the
        // prefab name.
        GameObject boardFrameGo = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(recommendClub.borderId, recommendClub.id, -99));
        clubBorder_ = GameObject.Instantiate(boardFrameGo);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        BorderAvter mBorderAvter = clubBorder_.GetComponent<BorderAvter>();
        mBorderAvter.load(recommendClub.badgeId);
        mBorderAvter.loadWorldRank(recommendClub.id);

        rankText_.text = recommendClub.worldRank.ToString();

        combatText_.text = recommendClub.highest.ToString();
        clubLvlText_.text = recommendClub.level.ToString();
        vipText_.text = recommendClub.vipLevel.ToString();

        offLineText.text = GM.current.playerClub.GetOffLineTime(recommendClub.enterGameTime);
        // The text is white when the offline-time string is the online label, otherwise it takes
        // the colour with RGB 39, 55, 64 out of 255.
        offLineText.color = offLineText.text.Equals("在线") ? Color.white : new Color(39/255.0f,55/255.0f,64/255.0f);

        // An invited value of 1 starts the row in the already-invited state.
        if (recommendClub.invited == 1)
            SetInviteGray();
    }

    protected void OnInviteClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (canInvite_)
        {
            // A club id of 0 sends no request and gives no feedback.
            if (recommendClub_.id != 0)
                StartCoroutine(InviteClub());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("您已经邀请过了"), 1.5f);
        }
    }

    bool isExe = false;

    IEnumerator InviteClub()
    {
        // Stops a second tap from starting a duplicate invite while the first request is pending.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        InviteClubWrapper mInviteClubWrapper = new InviteClubWrapper();
        mInviteClubWrapper.societyId = GM.current.playerClub.societyId;
        mInviteClubWrapper.clubIds = new int[] { recommendClub_.id };

        yield return StartCoroutine(mInviteClubWrapper.sync());
        if (mInviteClubWrapper.hasServerError)
        {
            // After a server error the guard is released so the player can retry, and the button
            // stays active.
            isExe = false;
            yield break;
        }
        mInviteClubWrapper.syncToMemory();
        SetInviteGray();

        CMM.current.ui.showSingletonMessage(l.localize("邀请成功！"), 1.5f);

        // The board is searched for among the parents, so an item outside a GuildNewRecommendBoard
        // still grays itself but triggers no list refresh.
        var arenaBoard = transform.CCFindInParents<GuildNewRecommendBoard>();


        if (arenaBoard != null)
        {
            arenaBoard.RefreshRecommendClubs(recommendClub_.id);
            arenaBoard.GetAllInviteState();
        }
        isExe = false;
    }
    
    public void SetInviteGray()
    {
        canInvite_ = false;
        Debug.Log(inviteButton_.GetComponent<Image>().material);
        // A new material is created on every call rather than shared.
        Material mat = new Material(Shader.Find("Sprites/Gray"));
        inviteButton_.GetComponent<Image>().material = mat;
        inviteButton_.GetComponentInChildren<Text>().text = "已邀请";
    }

    protected void OnItemClick()
    {
        StartCoroutine(OnClick());
    }

    bool isExe1 = false;
    IEnumerator OnClick()
    {
        // This is the same double-tap guard as in InviteClub, with its own flag, so inviting and
        // viewing can run side by side.
        if (isExe1)
        {
            yield break;
        }
        isExe1 = true;
        GetSocietyClubInfoByIdWrapper mGetSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper();
        mGetSocietyClubInfoByIdWrapper.societyClubId = recommendClub_.id;

        yield return StartCoroutine(mGetSocietyClubInfoByIdWrapper.sync());

        if (mGetSocietyClubInfoByIdWrapper.hasServerError)
        {
            isExe1 = false;
			
            yield break;
        }
        mGetSocietyClubInfoByIdWrapper.syncToMemory();

        // Id, name, border and badge come from the stored recommendation. Attributes, cards and
        // both lineups come from the fresh server reply, and the area is the current user's.
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = recommendClub_.id;
        arenaClub.borderId = recommendClub_.borderId;
        arenaClub.clubName = recommendClub_.name;
        arenaClub.badgeId = recommendClub_.badgeId;
        arenaClub.commonAttribute = mGetSocietyClubInfoByIdWrapper.commonAttribute;
        arenaClub.tmpTotalCardList = mGetSocietyClubInfoByIdWrapper.tmpTotalCardList;
        arenaClub.lineup = mGetSocietyClubInfoByIdWrapper.lineup;
        arenaClub.lineupGuest = mGetSocietyClubInfoByIdWrapper.lineupGuest;
        arenaClub.lineupGuestCards = mGetSocietyClubInfoByIdWrapper.lineupGuestCards;
        arenaClub.lineupCards = mGetSocietyClubInfoByIdWrapper.lineupCards;
        arenaClub.clubAreaId = CMM.current.user.areaId;

        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, mGetSocietyClubInfoByIdWrapper.lineupCards);
        isExe1 = false;
    }
}
