/*
 * Fills a club info panel with the player's club name, level, card level limit, experience
 * progress, account id and a border object built from a prefab, and wires its buttons. Start waits
 * until the player club exists, draws the panel, hides the redeem buttons until a server check
 * allows them, then subscribes to club data changes so that reload redraws the name and border.
 * Most buttons close this panel and open another board. The settings and border buttons instead
 * fetch the club's lineup from the server and open a ShareBoard. OnDestroy unsubscribes from the
 * club and removes most of the click listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;
using IFix.Core;

/// <summary>
/// The inspector assigns the serialized fields. Each button with the NoAlliance suffix gets the
/// same click handler as its counterpart.
/// </summary>
public class ClubInfoBoard : CCMaskBehaviour {

    /// <summary>
    /// This field has two jobs. Its transform is the parent of each border instance, and clicking
    /// it runs sysSetClick.
    /// </summary>
    [SerializeField]
    protected Button clubBorderTrans_;
    /// <summary>
    /// Each successful reload replaces this with a new border instance.
    /// </summary>
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text clubLevel_;
    [SerializeField]
    protected Text clubLevelUpExp_;
    [SerializeField]
    protected Text clubLevelLimit_;
    [SerializeField]
    protected Text accountId_;
    [SerializeField]
    protected Text allianceName_;
    [SerializeField]
    protected Text allianceInfo_;
    [SerializeField]
    protected Text allianceId_;
    [SerializeField]
    protected Button changeName_;
    [SerializeField]
    protected Button changeClubImg_;
    [SerializeField]
    protected Button changeBorder_;
    [SerializeField]
    protected Button quitAlliance_;
    [SerializeField]
    protected Button sysSet_;
    [SerializeField]
    protected Button sysSetNoAlliance_;
    [SerializeField]
    protected Button notice_;
    [SerializeField]
    protected Button noticeNoAlliance_;
    [SerializeField]
    protected Button redeemCode_;
    [SerializeField]
    protected Button redeemCodeNoAlliance_;
    [SerializeField]
    protected Button societyQuitButton_;
    [SerializeField]
    protected Button changeAccountButton_;
    [SerializeField]
    protected Text societyName_;
    [SerializeField]
    protected Button qualitySetttingButtonNoAlliance_;
    [SerializeField]
    protected Button phoneBindingButton_;
    [SerializeField]
    protected Button identityBindingButton_;

    /// <summary>
    /// phoneBindingClick passes this to AccountPhoneBindingBoard. It keeps the enum's default value
    /// until GetAccountInfo sets it.
    /// </summary>
    BindingType type;
    /// <summary>
    /// Holds the border instance this board last created, so the next reload can destroy it before
    /// making another.
    /// </summary>
    GameObject createdBorder_;
    //ClubInfoBoard
    IEnumerator Start() {
        // Polls once per frame until the club exists, because every step below reads
        // GM.current.playerClub.
        while (GM.current.playerClub == null) {
            yield return new WaitForEndOfFrame();
        }
        // Starts the first draw of the name and border without waiting for it to finish.
        StartCoroutine(this.reload(GM.current.playerClub.name, GM.current.playerClub.badgeId, GM.current.playerClub.borderId));

        this.changeName_.onClick.AddListener(changeNameClick);
        this.changeClubImg_.onClick.AddListener(changeImgClick);
        this.changeBorder_.onClick.AddListener(changeBorderClick);
        this.quitAlliance_.onClick.AddListener(quitAllianceClick);
        this.sysSet_.onClick.AddListener(sysSetClick);
        this.sysSetNoAlliance_.onClick.AddListener(sysSetClick);
        this.notice_.onClick.AddListener(noticeClick);
        this.noticeNoAlliance_.onClick.AddListener(noticeClick);
        this.redeemCode_.onClick.AddListener(redeemCodeClick);
        this.redeemCodeNoAlliance_.onClick.AddListener(redeemCodeClick);
        this.qualitySetttingButtonNoAlliance_.onClick.AddListener(qualitySetttingClick);
        this.phoneBindingButton_.onClick.AddListener(phoneBindingClick);
        this.identityBindingButton_.onClick.AddListener(identityBindingClick);
        this.clubBorderTrans_.onClick.AddListener(sysSetClick);

        societyQuitButton_.gameObject.SetActive(false);
        societyName_.gameObject.SetActive(false);
        redeemCode_.gameObject.SetActive(false);
        redeemCodeNoAlliance_.gameObject.SetActive(false);

        // The redeem buttons were hidden just above, so they stay hidden unless this sync succeeds
        // and reports a nonzero state. On a server error they stay hidden and Start goes on.
        var w0 = new RedeemCodeOpenStateWrapper();
        // Yielding on the sync coroutine makes the button decision below wait for the server
        // reply.
        Coroutine c0 = StartCoroutine(w0.sync());
        yield return c0;
        if(w0.hasServerError)
        {
            redeemCode_.gameObject.SetActive(false);
        }
        else
        {
            w0.syncToMemory();
            if(w0.redeemState==0)
            {
                redeemCode_.gameObject.SetActive(false);
                redeemCodeNoAlliance_.gameObject.SetActive(false);
            }
            else
            {
                redeemCode_.gameObject.SetActive(true);
                redeemCodeNoAlliance_.gameObject.SetActive(true);
            }
        }
        
        
        // Subscribes only after the first draw. Each change event runs reload, which redraws the
        // name and border, but the level, experience and account texts are set only once, below.
        GM.current.playerClub.addEventListener(onDataChanged);

        // Scans every ClubLevel entry for the one whose id equals the club level. For example, at
        // level 5 with exp 120 and a matching levelUpExp of 300, the text reads "120 / 300". If no
        // entry matches, both texts keep their previous content.
        ClubLevel[] clubLevels = CCEntityFactory.createBySource<ClubLevel>();
        clubLevel_.text = GM.current.playerClub.level.ToString();
        for (int i = 0, j = clubLevels.Length; i < j; i++)
        {
            if (GM.current.playerClub.level == clubLevels[i].id)
            {
                clubLevelLimit_.text = clubLevels[i].cardLevelLimit.ToString();
                clubLevelUpExp_.text = string.Format("{0} / {1}", GM.current.playerClub.exp, clubLevels[i].levelUpExp);
            }
        }
        accountId_.text = GM.current.playerClub.id.ToString();
        changeAccountButton_.gameObject.SetActive(false);
        phoneBindingButton_.gameObject.SetActive(false);
    }

    void OnDestroy() {
        // Checking GM.IsAlive first keeps the unsubscribe from touching GM after it has been torn
        // down.
        if (GM.IsAlive && GM.current.playerClub != null) {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }

        this.changeName_.onClick.RemoveListener(changeNameClick);
        this.changeClubImg_.onClick.RemoveListener(changeImgClick);
        this.changeBorder_.onClick.RemoveListener(changeBorderClick);
        this.quitAlliance_.onClick.RemoveListener(quitAllianceClick);
        this.sysSet_.onClick.RemoveListener(sysSetClick);
        this.sysSetNoAlliance_.onClick.RemoveListener(sysSetClick);
        this.notice_.onClick.RemoveListener(noticeClick);
        this.noticeNoAlliance_.onClick.RemoveListener(noticeClick);
        this.redeemCode_.onClick.RemoveListener(redeemCodeClick);
        this.redeemCodeNoAlliance_.onClick.RemoveListener(redeemCodeClick);
        this.qualitySetttingButtonNoAlliance_.onClick.RemoveListener(qualitySetttingClick);
    }

    void onDataChanged() {
        this.reload();
    }

    [IDTag(1)]
    protected void reload() {
        // Re-reads the club's current name, badge and border id, so every redraw shows the latest
        // data.
        StartCoroutine(reload(GM.current.playerClub.name, GM.current.playerClub.badgeId, GM.current.playerClub.borderId));
    }

    //ClubInfoBoard
    [IDTag(0)]
    protected IEnumerator reload(string changeName, int badge, int border) {
        // A null name ends the coroutine before anything changes, so the old name and border stay
        // on screen.
        if (changeName == null) {
            yield break;
        }
        clubName_.text = changeName;

        {
            // The prefab path is built from the club's current borderId. The border argument is
            // not read in this method.
            var prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
            // Any border created by an earlier reload is destroyed before the new one is made.
            if (createdBorder_ != null) {
                Destroy(createdBorder_);
            }
            // SetParent is called with worldPositionStays false, so the new border takes its
            // layout from clubBorderTrans_ rather than keeping its world position.
            clubBorder_ = Instantiate(prefab);
            createdBorder_ = clubBorder_;
            clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);

            var borderAvter = clubBorder_.GetComponent<BorderAvter>();
            borderAvter.load(badge, MatchType.None, false, true,true);
            borderAvter.loadWorldRank(-99, -99);
        }
    }

    //ClubInfoBoard
    protected void changeNameClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnChangeNameButtonClick());
    }

    //ClubInfoBoard
    protected IEnumerator OnChangeNameButtonClick() {
        {
            // Closes this panel before the rename board opens, and the coroutine then waits one
            // frame before ending.
            UIExtend.CCClose(this.transform, true);
            CMM.current.ui.show<ClubInfoChangeName>();
        }
        yield return new WaitForEndOfFrame();
    }

    //ClubInfoBoard
    protected void changeImgClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Passes the club's owned badge ids to the picker board.
        StartCoroutine(OnChangeImgButtonClick(GM.current.playerClub.badges));
    }

    //ClubInfoBoard
    protected IEnumerator OnChangeImgButtonClick(int[] badges) {
        {
            UIExtend.CCClose(this.transform, true);
            CMM.current.ui.show<ClubInfoChooseImg>().loadData(badges);
        }
        yield return new WaitForEndOfFrame();
    }

    //ClubInfoBoard
    protected void changeBorderClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Passes the club's owned border ids to the picker board.
        StartCoroutine(OnChangeBorderButtonClick(GM.current.playerClub.borders));
    }

    //ClubInfoBoard
    protected IEnumerator OnChangeBorderButtonClick(int[] borders) {
        {
            UIExtend.CCClose(this.transform, true);
            CMM.current.ui.show<ClubInfoChooseBorder>().loadData(borders);
        }
        yield return new WaitForEndOfFrame();
    }

    //ClubInfoBoard
    protected void sysSetClick() {
        // Three buttons share this handler: sysSet_, sysSetNoAlliance_ and clubBorderTrans_.
        StartCoroutine(lineupClickValue());
    }

    //ClubInfoBoard
    int getLineupCardsAbillity(Card[] cards) {
        // Adds up each card's ability value for its index in the current formation, then
        // multiplies the total by 7. For example, two cards worth 10 and 20 give (10 + 20) * 7 =
        // 210. An empty array gives 0.
        return cards.Select((a, i) => {
            return a.getAbilityValueByFormation(GM.current.playerClub.lineup.formation, i);
        }).Sum() * 7;
    }

    //ClubInfoBoard
    IEnumerator lineupClickValue() {
        // 获取, 同步玩家数据
        GetSocietyClubInfoByIdWrapper wrapper = new GetSocietyClubInfoByIdWrapper();
        // Asks the server for this player's own club by its id.
        wrapper.societyClubId = GM.current.playerClub.id;
        Coroutine c = StartCoroutine(wrapper.sync());
        yield return c;
        // On a server error, nothing opens and the panel stays as it is.
        if (wrapper.hasServerError) {
        }
        else {
            wrapper.syncToMemory();
            // The ArenaClub takes its identity fields from the local club and its lineup data from
            // the server reply. The captain id is read from wrapper.lineup, so that lineup must be
            // present.
            ArenaClub ac = new ArenaClub();
            ac.id = GM.current.playerClub.id;
            ac.borderId = GM.current.playerClub.borderId;
            ac.clubName = GM.current.playerClub.name;
            ac.badgeId = GM.current.playerClub.badgeId;
            ac.commonAttribute = wrapper.commonAttribute;
            ac.tmpTotalCardList = wrapper.tmpTotalCardList;
            ac.lineup = wrapper.lineup;
            ac.captainCardId = wrapper.lineup.captainCardId;
            ac.lineupGuest = wrapper.lineupGuest;
            ac.lineupGuestCards = wrapper.lineupGuestCards;
            ac.lineupCards = wrapper.lineupCards;
            ac.clubAreaId = CMM.current.user.areaId;
            ShareBoard sb = CMM.current.ui.show<ShareBoard>();
            sb.loadData(ac, wrapper.lineupCards);
            // The ShareBoard's name background depends on the club's qualifyRank.
            sb.setNameBg(GM.current.playerClub.qualifyRank);
            yield return new WaitForEndOfFrame();
        }
    }

    //ClubInfoBoard
    protected void quitAllianceClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // This only plays the click sound and shows a message for 1.5 seconds. No board opens.
        CMM.current.ui.showSingletonMessage(l.localize("[DEBUG ONLY]功能开发中!"), 1.5f);
    }

    //ClubInfoBoard
    protected void noticeClick() {
        UIExtend.CCClose(this.transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<LoginNoticeBoard>();
    }

    //ClubInfoBoard
    protected void redeemCodeClick() {
        UIExtend.CCClose(this.transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RedeemCodeBoard>();
    }
    //ClubInfoBoard
    protected void changeAccountClick() {
    }
    //ClubInfoBoard
    protected void qualitySetttingClick() {
        UIExtend.CCClose(this.transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
        // QualitySet is shown under the root UI transform.
        CMM.current.ui.show<QualitySet>(CMM.current.ui.transform.transform);
    }
    //ClubInfoBoard
    private IEnumerator GetAccountInfo()
    {
        // Looks up this device's binding state by its cuid.
        GetAccountDevBindInfo g = new GetAccountDevBindInfo();
        g.cuid = CMM.current.getCuid();
        yield return StartCoroutine(g.sync());

        // Start hides phoneBindingButton_, so it becomes visible again only after this sync
        // succeeds.
        if (g.hasServerError)
        {
        }
        else
        {
            g.syncToMemory();

            phoneBindingButton_.gameObject.SetActive(true);
            //划分三种情况  1、未绑定账号  2、绑定账号未绑定phone 3、绑定phone 替换绑定按钮
            if (g.isBindUsername == 0)//账号绑定
            {
                this.type = BindingType.Account;
                phoneBindingButton_.GetComponentInChildren<Text>().text = "账号绑定";
            }
            else if (g.isBindPhone == 1)// 更换手机
            {
                type = BindingType.Change;
                phoneBindingButton_.GetComponentInChildren<Text>().text = "更换手机";
            }
            else //绑定手机
            {
                type = BindingType.Phone;
                phoneBindingButton_.GetComponentInChildren<Text>().text = "手机绑定";
            }

           
        }
    }
    //ClubInfoBoard
    protected void phoneBindingClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The binding board opens before this panel closes, and it receives whatever binding type
        // was last stored.
        CMM.current.ui.show<AccountPhoneBindingBoard>().LoadData(type);
        UIExtend.CCClose(this.transform, true);
    }
    //ClubInfoBoard
    protected void identityBindingClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Unlike most handlers, this one leaves the panel open.
        CMM.current.ui.show<IdentityBindingBoard>();
    }

    private void societyQuitClick() {
    }
}
