/*
 * Fills one row of the cup challenge list and handles its two buttons. loadData shows the club
 * with strength raised by 10 percent and builds its border. It also records the row's lock state
 * in islock_: 0 open, 1 locked by the caller's flag, 2 locked by the club's own locking field. The
 * ranking button and the icon button share one 0.5-second debounce through time_. The ranking
 * button checks the lock state, remaining attempts and the server's challenge verdict before
 * opening the tips board. The icon button queries the challenger from the server and opens a share
 * board.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class CupRaceCellItem : CCMaskBehaviour
{
	[SerializeField]protected Text id;
    [SerializeField]protected Transform clubBorderTrans;
    [SerializeField]protected GameObject clubBorder;
	[SerializeField]protected Text ClubName;
	[SerializeField]protected Text ClubCombat;
	[SerializeField]protected Text ServerName;
	[SerializeField]protected Button IconBtn;
    [SerializeField]protected Button RankingBtn;
    [SerializeField]protected Transform outputs_;

    [SerializeField]protected GameObject player;
	[SerializeField]protected GameObject lockImg;

    protected float time_;
	protected int islock_;
    [SerializeField]protected Text rankTxt;
    private CupMatchClub cupMatchClub_;
    protected ItemGroup itemGroup;
    protected CupMatchConditions retChallenge_;
    protected Boolean isGuild_;
    private void Awake()
    {
        RankingBtn.onClick.AddListener(click); 
        player.SetActive(false);
        lockImg.SetActive(false);
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets a click at Time.time 0 through, because 0 - (-0.5) is not below
        // 0.5.
        time_ = -0.5f;
		islock_ = 0;
    }

    public void loadData(CupMatchClub club, bool haveme, Boolean isLock = false)
    {
        cupMatchClub_ = club;
        isGuild_ = false;
        // club.id is zero-based here: it is shown plus one and indexes preCupMatchResult below.
        id.text = (club.id + 1).ToString();
        
        // The player marker appears only when both club id and area id match the player's own.
        if (club.clubId == GM.current.playerClub.id && club.clubAreaId == CMM.current.user.areaId)
        {
            player.SetActive(true);
        }
        lockImg.SetActive(false);
		// Lock state is cleared before the branches below decide it again.
		islock_ = 0;

        ClubName.text = club.name;
        // Strength 905 becomes 995.5 and is rounded up to 996.
        ClubCombat.text = string.Format("{0}\n<color=red>(+10%)</color>", Math.Ceiling((double)(club.strength * 1.1f)));
        ServerName.text = club.clubAreaName;
        GameObject borderObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(club.borderId, club.clubId, club.clubAreaId));
        clubBorder = (GameObject)Instantiate(borderObj);
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        BorderAvter avter = clubBorder.GetComponent<BorderAvter>();
        avter.load(club.badgeId, MatchType.None, false, true, true);
        avter.loadWorldRank((int)club.clubId, (int)club.clubAreaId);
        avter.changImg(0.8f, 1.2f);
        itemGroup = club.moneyRequires;
		// The row is greyed out and not clickable when haveme is false, or when the result stored
		// at this club's index is 1; an empty result array skips that lookup. This branch leaves
		// the lock image hidden.
		if (!haveme || (GM.current.playerClub.preCupMatchResult.Length != 0 && GM.current.playerClub.preCupMatchResult[club.id] == 1 ))
		{
			RankingBtn.interactable = false;
            rankTxt.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else if (isLock || club.locking == 1)
        {
            // The caller's flag wins over the club's locking field when both are set.
            if (isLock)
            {
                islock_ = 1;
            }
            else if (club.locking == 1)
            {
                islock_ = 2;
            }

            this.lockImg.SetActive(true);
        }
        else
        {
			islock_ = 0;
        }
        // Only entries that are non-null with a positive number add a reward display under
        // outputs_.
        for (int i = 0, k = itemGroup.groupItems.Length; i < k; i++)
        {
            ItemGroupItem item = club.moneyRequires.groupItems[i];
            if (item != null && item.number > 0)
            {
                (CMM.current.ui.show(Type.GetType("CupMatchBoardItem"), this.outputs_) as DisplayItem).loadData(item);
            }
        }
    }

    private void click()
    {
		// Shares time_ with showEnemyInfoClick, so a press on either button blocks both for 0.5
		// seconds.
		if (Time.time - time_ < 0.5f)
		{
			return;
		}
		time_ = Time.time;
        StartCoroutine(OnClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private IEnumerator OnClick()
    {
		// Lock states are checked first, so a locked row never reaches the attempt or server
		// checks.
		if (islock_ == 1)
		{
            
            CMM.current.ui.showSingletonMessage(l.localize("您正在挑战玩家中，请稍后尝试"), 1.5f);
			yield break;
		}
		else if (islock_ == 2)
		{
            CMM.current.ui.showSingletonMessage(l.localize("当前玩家正在接受挑战，请稍后尝试"), 1.5f);
			yield break;
		}

        retChallenge_ = GM.current.playerClub.retChallenge;
        // With no attempts left, opens the buy-attempts board instead of challenging.
        if (GM.current.playerClub.preCupMatchTimes < 1)
        {
            CMM.current.ui.show<CupMatchTimeTitle>().load(GM.current.playerClub.preCupMatchBuyTimes, true, GM.current.playerClub.cupMatchSetting.buyTimeDiamondBase, false);
            yield break;
        }
		else if (retChallenge_.canChallenge == 0)
		{
			// When the server forbids the challenge, its reason code is shown on the error board.
			CMM.current.ui.show<ServerErrorBoard>(CMM.current.uiStay.gameObject.transform).setCode(retChallenge_.reason);
			yield break;
		}

        CMM.current.ui.show<CupMatchTipsBoard>().load(this.cupMatchClub_, this.itemGroup);

		yield return new WaitForEndOfFrame();
    }

    private void showEnemyInfoClick()
    {
        if(Time.time - time_ < 0.5f) 
        {
            return;
        }
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfoOnClick());
    }

    private IEnumerator showInfoOnClick()
    {
        QueryCupMatchChallengerInfo syncGame_ = new QueryCupMatchChallengerInfo();
        
        syncGame_.matchId = GM.current.playerClub.matchId;
        syncGame_.otherClubID = cupMatchClub_.clubId;
        syncGame_.otherClubAreaID = cupMatchClub_.clubAreaId;
        syncGame_.npc = cupMatchClub_.npc;

        // Compares only the club id, not the area, to decide home or away.
        if(cupMatchClub_.clubId == GM.current.playerClub.id)
        {
            syncGame_.homeoraway = 1;
        }
        else
        {
            syncGame_.homeoraway = 0;
        }

        yield return StartCoroutine(syncGame_.sync());
        // On a server error the coroutine stops without opening any board.
        if (syncGame_.hasServerError)
        {
            yield break;
        }

        syncGame_.syncToMemory();
        
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = cupMatchClub_.clubId;
        arenaClub.borderId = cupMatchClub_.borderId;
        arenaClub.clubName = cupMatchClub_.name;
        arenaClub.badgeId = cupMatchClub_.badgeId;
        arenaClub.commonAttribute = syncGame_.commonAttribute;
        arenaClub.clubAreaName = cupMatchClub_.clubAreaName;
        // NPC clubs (npc above 0) get area id -99 instead of their listed area.
        arenaClub.clubAreaId = cupMatchClub_.npc > 0 ? -99 : cupMatchClub_.clubAreaId;
        arenaClub.tmpTotalCardList = syncGame_.tmpTotalCardList;
        arenaClub.lineup = syncGame_.lineup;
        arenaClub.lineupGuest = syncGame_.lineupGuest;
        arenaClub.lineupGuestCards = syncGame_.lineupGuestCards;
        arenaClub.lineupCards = syncGame_.lineupCards;
        CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(arenaClub, syncGame_.lineupCards, cupMatchClub_.clubAreaName, false);
    }
}
