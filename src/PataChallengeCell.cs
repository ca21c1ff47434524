/*
 * Drives one floor row of a tower-challenge list. loadData stores the 1-based floor, its gift and
 * box, and sets the challenge button, lock and claimed marker against the player's pataRank. Start
 * wires the four buttons and starts a once-per-second coroutine that cycles an opponent label
 * through the floors below this one. Button handlers either open read-only boards or run server
 * calls as coroutines; each call stops on a server error and otherwise syncs the reply to memory
 * before changing state. A challenge copies the opponent returned by the server into the shared
 * player club and then starts loading the match.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PataChallengeCell : CCMaskBehaviour
{
    /// <summary>
    /// Direction of the opponent-name rotation: true counts shownNameIndex up, false counts it down.
    /// </summary>
    private bool isZheng = true;

    [SerializeField] protected Text LayerNumTxt;
    [SerializeField] protected Transform clubBorderTrans;
    [SerializeField] protected Button RankingBtn;
    [SerializeField] protected Button BoxBtn;
    [SerializeField] protected Button ClubInfoBtn;
    [SerializeField] protected Text BoxTxt;
    [SerializeField] protected Button GiftBtn;
    [SerializeField] protected Text GiftTxt;
    [SerializeField] protected GameObject getGift;
    [SerializeField] protected Scrollbar Bar;
    [SerializeField] protected GameObject Suo;
    /// <summary>
    /// Ticks of the rotation coroutine since the last name change; the name changes on the tick
    /// after this exceeds 2.
    /// </summary>
    private int Seconds;
    private int index_;
    private int shownNameIndex;
    private float times;
    /// <summary>
    /// Time.time of the last accepted challenge click, used by the 0.5-second double-click guard in
    /// StartGame.
    /// </summary>
    private float time_;
    /// <summary>
    /// Created once in Start and refilled on every successful challenge before it is stored in
    /// playerClub.pataChallengers.
    /// </summary>
    protected QualifyChallengersClub qualifyClubClub_;

    private ItemGroup gift_;
    private ItemGroup box_;
    private GiftState state_;


    void Start()
    {
        qualifyClubClub_ = new QualifyChallengersClub();
        ClubInfoBtn.onClick.AddListener(ClubInfo);
        RankingBtn.onClick.AddListener(StartGame);
        GiftBtn.onClick.AddListener(GiftClick);
        BoxBtn.onClick.AddListener(BoxClick);

        // Shows index 0 first; the rotation coroutine replaces it later.
        loadItem(shownNameIndex);
        StartCoroutine(delaySetValue());
        // Repeats the check in loadData, so the marker matches state_ whichever of the two runs
        // first.
        getGift.SetActive(state_ == GiftState.complete);
    }

    public void loadData(int index, ItemGroup gift, GiftState giftState, ItemGroup box)
    {
        // index is zero-based and index_ is the floor number shown to the player, so index 0
        // becomes floor 1.
        index_ = index + 1;
        gift_ = gift;
        box_ = box;
        state_ = giftState;

        getGift.SetActive(state_ == GiftState.complete);

        // With pataRank 4, floor 5 is the next floor to challenge and gets the button, floors 6
        // and up get the lock, and floors 1 to 4 get neither.
        if (index_ == GM.current.playerClub.pataRank + 1)
        {
            RankingBtn.gameObject.SetActive(true);
        }
        if (index_ > (GM.current.playerClub.pataRank + 1))
        {
            Suo.SetActive(true);
        }
        LayerNumTxt.text = index_ + "层";
    }

    void loadItem(int index)
    {
        // Each call clears the container first, so only one name label exists at a time.
        UIExtend.CCRemoveAllChildren(clubBorderTrans);
        CMM.current.ui.show<PataChallengeCellClubInfo>(clubBorderTrans).loadData(index);


    }

    System.Collections.IEnumerator delaySetValue()
    {
        // Floor 1 never loops, so its name stays at shownNameIndex 0; otherwise the loop runs as long as the
        // object lives.
        while (index_ > 1)
        {
            // shownNameIndex bounces between 0 and index_ - 1; on floor 3 it goes 0,1,2,1,0,...
            if (shownNameIndex >= index_ - 1)
            {
                isZheng = false;
            }
            if (shownNameIndex <= 0)
            {
                isZheng = true;
            }
            // Seconds counts 0, 1, 2, 3; on 3 the index steps and the counter resets, so the name
            // changes every fourth one-second wait.
            if (Seconds > 2)
            {
                if (isZheng)
                {
                    shownNameIndex = shownNameIndex + 1;
                }
                else
                {
                    shownNameIndex = shownNameIndex - 1;
                }

                loadItem(shownNameIndex);
                Seconds = 0;
            }
            else
            {
                Seconds = Seconds + 1;
            }
            yield return new WaitForSeconds(1);
        }
    }

    private void ClubInfo()
    {
        CMM.current.ui.show<PataLayInfoBoard>().load(index_);
    }

    private void BoxClick()
    {
        CMM.current.ui.show<ShowPackageConfirm>().loadData(box_);
    }

    private void GiftClick()
    {
        // A complete gift shows the already-claimed message, getted sends the claim request and
        // error shows the gift contents; any other state does nothing but still plays the click
        // sound.
        if (state_ == GiftState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == GiftState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == GiftState.error)
        {
            showBtn_Click();
        }

        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void showBtn_Click()
    {
        CMM.current.ui.show<ShowPackageConfirm>().loadData(gift_);
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("今日已领取"), 1.5f);
    }

    /// <summary>
    /// On a server error state_ and the marker stay as they were; on success the state becomes
    /// complete, so a later click only shows the already-claimed message, and the reward board
    /// waits until its items are loaded.
    /// </summary>
    private System.Collections.IEnumerator getBtn_Click()
    {
        OpenPataLayerReward api = new OpenPataLayerReward();
        api.layerId = index_;
        yield return StartCoroutine(api.sync());
        if (api.hasServerError)
            yield break;
        api.syncToMemory();

        state_ = GiftState.complete;
        getGift.SetActive(true);
        RechargeGiftItemConfirm confirmBoard = CMM.current.ui.show<RechargeGiftItemConfirm>();
        yield return StartCoroutine(confirmBoard.onLoadData(api.itemGroup));
    }


    #region   挑战+商店购买

    protected void StartGame()
    {
        if (Time.time - time_ < 0.5f) //双击保护
        {
            return;
        }
        time_ = Time.time;

        // Attempts are checked before the floor, so with no attempts left even locked or finished
        // floors offer the purchase prompt.
        if (GM.current.playerClub.pataTimes < 1)
        {
            // Diamonds are compared when the player confirms, not when the prompt opens; with too
            // few, the shortage board opens and nothing is bought.
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石增加爬塔赛次数吗?"), GM.current.playerClub.pataRefreshCurrency), "").OnConfirm = () =>
              {
                  //钻石不足
                  if (GM.current.playerClub.diamond < GM.current.playerClub.pataRefreshCurrency)
                  {
                      CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                      return;
                  }
                  StartCoroutine(addClick());
              };
        }
        else if (index_ > (GM.current.playerClub.pataRank + 1))
        {
            // Both floor mismatches open a notice whose confirm does nothing.
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "不可跃层挑战", "").OnConfirm = () =>
              {
              };
        }
        else if (index_ < (GM.current.playerClub.pataRank + 1))
        {
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "已挑战过", "").OnConfirm = () =>
              {
              };
        }
        else
        {
            StartCoroutine(OnChallegeClick());
        }

        // Plays for every branch; only a click stopped by the double-click guard stays silent.
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private System.Collections.IEnumerator addClick()
    {// buy
        BuyPataTimes api = new BuyPataTimes();
        yield return StartCoroutine(api.sync());
        if (api.hasServerError)
            yield break;
        api.syncToMemory();
        // Needs a PataMatchBoard among the parents to refresh the remaining-attempts text.
        GetComponentInParent<PataMatchBoard>().rushSurplusNumTxt();
    }

    protected System.Collections.IEnumerator OnChallegeClick()
    {
        LaunchPataMatchChallenge api = new LaunchPataMatchChallenge();
        yield return StartCoroutine(api.sync());
        if (api.hasServerError)
            yield break;
        api.syncToMemory();
        qualifyClubClub_.clubName = api.clubName;
        qualifyClubClub_.badgeId = api.badgeId;
        qualifyClubClub_.borderId = api.borderId;
        qualifyClubClub_.jerseyId = api.clothId;
        qualifyClubClub_.coachId = api.coachId;

        // The opponent is stored on the shared player club and LoadingBusy is raised before any
        // team data loads.
        GM.current.playerClub.pataChallengers = qualifyClubClub_;
        GM.current.playerClub.LoadingBusy = true;
        // Only when insertId is above -99 does qualifyChallengers get a new record, and that
        // record carries just border, name and badge.
        if (api.insertId > -99)
        {
            QualifyChallengersClub challeng = new QualifyChallengersClub();
            challeng.borderId = api.borderId;
            challeng.clubName = api.clubName;
            challeng.badgeId = api.badgeId;
            GM.current.playerClub.qualifyChallengers = challeng;
        }
        // Name and cosmetics come from the opponent, while cards and lineup are the player's arena
        // ones.
        var teamData = new TeamDataInfo
        {
            clubName = qualifyClubClub_.clubName,
            badgeId = qualifyClubClub_.badgeId,
            borderId = qualifyClubClub_.borderId,
            jerseyId = qualifyClubClub_.jerseyId,
            coachId = qualifyClubClub_.coachId,
            matchType = MatchType.Pata,
            cards = GM.current.playerClub.arenaCards,
            lineup = GM.current.playerClub.arenaLineup,
        };

        // Started without waiting, so the countdown stamp and setDelivery run right after the
        // coroutine's first step rather than after loading ends.
        StartCoroutine(LoadTeamData(teamData));
        GM.current.playerClub.qualifyCoutdown = System.DateTime.Now;
        GM.current.setDelivery(api);
    }
    #endregion
}
