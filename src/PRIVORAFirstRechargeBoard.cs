/*
 * Drives a multi-round recharge reward board whose look and button depend on server state. Each
 * enable calls onload, which runs received: it fetches state_ and step_ for activity 1, then load
 * picks the art for that round, fills item slots from group 150003 and sets the button text and
 * effects. The click handler branches on the same state_, so received must finish before a click
 * means anything. Claiming runs getBtn_Click, which posts the claim, opens a confirmation board
 * and calls onload again to refresh.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORAFirstRechargeBoard : MonoBehaviour
{
    [SerializeField]
    protected Button getBtn_;
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject shouzhiFx_;
    [SerializeField]
    private Transform bg_ = null;
    [SerializeField]
    private Transform meno_ = null;
    [SerializeField]
    private Transform player_ = null;

    private PRIVORAItemGroup itemGroup_;
    private PRIVORAFirstRechargeItem currtItem_;   
    private Text text_;
    private Image[] bgs_;
    private Image[] menos_;
    private Image[] players_;

    private int step_;//累充轮数    
    private PRIVORAActiveState state_;

    void Awake ()
    {
        // Child Images are gathered here before they are hidden, because GetComponentsInChildren
        // skips inactive objects by default. An Image on the root object itself would also be
        // included and shift the indices.
        bgs_ = bg_.GetComponentsInChildren<Image>();
        menos_ = meno_.GetComponentsInChildren<Image>();
        players_ = player_.GetComponentsInChildren<Image>();

        for (int i = 0; i < bgs_.Length; i++) bgs_[i].gameObject.SetActive(false);
        for (int i = 0; i < menos_.Length; i++) menos_[i].gameObject.SetActive(false);
        for (int i = 0; i < players_.Length; i++) players_[i].gameObject.SetActive (false);
    }
	void Start () {
        getBtn_.onClick.AddListener(click);
        text_ = getBtn_.GetComponentInChildren<Text>();
	}

    void OnEnable ()
    {
        onload();
    }

    /// <summary>
    /// Keeps at most one item's info panel open: the previous item is closed before the new one is
    /// opened.
    /// </summary>
    public void rushItemInfo (PRIVORAFirstRechargeItem item)
    {
        if (currtItem_ != null) currtItem_.setInfoBoard(false);        
        currtItem_ = item;
        currtItem_.setInfoBoard(true);
    }

    private void load ()
    {
        // The step_ saved by received selects which round's data is created.
        PRIVORAThreeRecharge recharge = PRIVORAEntityFactory.create<PRIVORAThreeRecharge>(step_);
        for (int i = 0; i < bgs_.Length; i++) bgs_[i].gameObject.SetActive(false);
        for (int i = 0; i < menos_.Length; i++) menos_[i].gameObject.SetActive(false);
        for (int i = 0; i < players_.Length; i++) players_[i].gameObject.SetActive (false);
        // resId is 1-based, so resId 2 shows index 1 of each array. It must be between 1 and the
        // child count, or the index is out of range.
        bgs_[recharge.resId-1].gameObject.SetActive(true);
        menos_[recharge.resId-1].gameObject.SetActive(true);
        players_[recharge.resId-1].gameObject.SetActive (true);

        this.itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(150003);
        PRIVORAFirstRechargeItem[] items = content_.GetComponentsInChildren<PRIVORAFirstRechargeItem>();
        // The loop runs over the group's entries, so content_ needs at least that many item
        // children. Any extra children keep their old data.
        for (int i = 0; i < itemGroup_.groupItems.Length; i++)
        {
            items[i].loadData(itemGroup_.groupItems[i]);
        }                
        // For a state other than these three, the text and effects stay as they were.
        if (state_ == PRIVORAActiveState.complete)
        {
            text_.text = DFCI.DFClocalize("已领取");
            if (shouzhiFx_ != null)
                shouzhiFx_.SetActive(false);
            if (fx_ != null)
                fx_.SetActive(false);
        }
        else if (state_ == PRIVORAActiveState.getted)
        {
            text_.text = DFCI.DFClocalize("领取");
            if (shouzhiFx_ != null)
                shouzhiFx_.SetActive(false);
            if (fx_ != null)
                fx_.SetActive(true);
        }
        else if (state_ == PRIVORAActiveState.irreceivable)
        {
            text_.text = DFCI.DFClocalize("充值");
            if (shouzhiFx_ != null)
                shouzhiFx_.SetActive(true);
            if (fx_ != null)
                fx_.SetActive(true);
        }
    }

    private void click ()
    {
        // The sound plays after whichever branch runs, including when no branch matches.
        if (state_ == PRIVORAActiveState.complete)
            readyGetBtn_Click();
        else if (state_== PRIVORAActiveState.getted)
            StartCoroutine(getBtn_Click());
        else if (state_ == PRIVORAActiveState.irreceivable)
            rechargeBtn_Click();
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    void rechargeBtn_Click ()
    {        
        CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
        // When the board sits inside the activity container, that container is closed so the
        // recharge board is not hidden behind it.
        PRIVORAAllActivityBoard allActivityBoard = UIDFCExtend.PRIVORAFindInParents<PRIVORAAllActivityBoard>(this);
        if (allActivityBoard != null)
        {
            allActivityBoard.transform.PRIVORAClose(true);
        }
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
    }

    /// <summary>
    /// Claims the reward for the current step_. On a server error it stops with nothing changed. On
    /// success it stores the result, updates the red point, opens a confirm board with the returned
    /// item group string, and reloads so state_ and step_ move to the next round.
    /// </summary>
    private IEnumerator getBtn_Click()
    {
        DFCgetPaymentFirstAwardsWrapper sFPFAW = new DFCgetPaymentFirstAwardsWrapper();
        sFPFAW.activityId = 1;
        sFPFAW.step = step_;
        yield return StartCoroutine(sFPFAW.sync());
        if (sFPFAW.hasServerError) {
            yield break;
        }
        
        sFPFAW.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityFirstRecharge);

        PRIVORAAllActivityBoard allActbd = UIExtend.CCFindInParents<PRIVORAAllActivityBoard>(this.transform);
        if (allActbd != null)
        {
            allActbd.ShowRedPoint(false);
        }

        PRIVORACommonConfirmBoard commonConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(commonConfirmBoard.loadData (sFPFAW.itemGroupStr));

        this.fx_.SetActive(false);
        // Refetches state, since the claim changes it on the server.
        onload();
    }

    private IEnumerator received ()
    {
        PRIVORAPaymentForFirstWrapper sPFFW = new PRIVORAPaymentForFirstWrapper();
        sPFFW.activityId = 1;
        yield return StartCoroutine(sPFFW.sync());
        if (sPFFW.hasServerError) {
            yield break;
        }

        sPFFW.syncToMemory();
        // The server value is cast straight to the enum, so its numbering must match
        // PRIVORAActiveState.
        state_ = (PRIVORAActiveState)sPFFW.state;
        // step_ feeds both load's choice of art and the step sent when claiming.
        step_ = sPFFW.step;
        if (state_ == PRIVORAActiveState.complete)
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityFirstRecharge);

        // This assumes the board sits under a PRIVORAAllActivityBoard; without one the call throws and
        // load never runs.
        GetComponentInParent<PRIVORAAllActivityBoard>().rushButtonText(step_);
        load();
    }

    public void onload()
    {
        StartCoroutine(received());
    }
}
