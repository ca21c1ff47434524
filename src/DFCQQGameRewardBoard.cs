/*
 * Shows a reward board with three category buttons on the left and a list of reward steps on the
 * right, chosen by a big type and a small type. LoadData sets the big type, title and membership
 * buttons, then calls Show with the Novice category. Show highlights the chosen button and
 * restarts IEShow, which starts one of six server fetches for that pair of types. When a fetch
 * finishes, and no newer Show has happened in the meantime, LoadItem rebuilds the list and may
 * clear that category's red dot. A pushed "refreshBlueVipInfo" event reruns LoadData with the
 * stored big type.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class DFCQQGameRewardBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected DFCQQGameSelectItem noviceButton_;
    [SerializeField]
    protected DFCQQGameSelectItem upgradeButton_;
    [SerializeField]
    protected DFCQQGameSelectItem everyDayButton_;
    [SerializeField]
    protected GameObject leftImageButtons_;
    [SerializeField]
    protected GameObject rightBoard_;
    [SerializeField]
    protected RectTransform content_;
    //title
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected string[] titles_;
    //介绍
    [SerializeField]
    protected Text typeText_;
    [SerializeField]
    protected string[] types_;
    [SerializeField]
    protected Image adImage_;
    [SerializeField]
    protected Sprite[] adsSprite_;
    [SerializeField]
    protected Button btnHomePage_;
    [SerializeField]
    protected Button btnBlueVip_;
    [SerializeField]
    protected Sprite[] btnBlueVipSprite_;
    [SerializeField]
    protected Button btnBlueVipYear_;
    [SerializeField]
    protected Sprite[] btnBlueVipYearSprite_;

    /// <summary>
    /// LoadData sets bigType_ and Show sets smallType_; LoadItem and RefreshRedPoint read both
    /// fields later to pick item data and red-dot kinds.
    /// </summary>
    DFCQQGameRewardType bigType_;
    DFCQQGameSelectType smallType_;

    #region public properties
    public DFCQQGameRewardType bigType
    {
        get
        {
            return this.bigType_;
        }
    }
    #endregion

    /// <summary>
    /// Wires the three buttons, plays the entry animations for both halves of the board, and
    /// subscribes to membership-info pushes.
    /// </summary>
    void Start() {
        btnHomePage_.onClick.AddListener(OnHomePageClick);
        btnBlueVip_.onClick.AddListener(OnBlueVipClick);
        btnBlueVipYear_.onClick.AddListener(OnBlueVipYearClick);

        UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimatorNotFadeAll(rightBoard_.transform);

        // OnDestroy removes this subscription by event name only.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("refreshBlueVipInfo", new System.Action(onDataChanged));
    }

    /// <summary>
    /// Reloading also resets the selection to Novice, because LoadData always ends by calling
    /// Show(Novice).
    /// </summary>
    private void onDataChanged()
    {
        LoadData(bigType_);
    }

    /// <summary>
    /// Opens an external web page in the browser, then plays the shared click sound.
    /// </summary>
    void OnHomePageClick() {
        Application.OpenURL("http://gamevip.qq.com/?ADTAG=VIP.WEB.ZQMZD");
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    /// <summary>
    /// Both membership buttons only play the click sound here.
    /// </summary>
    void OnBlueVipClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void OnBlueVipYearClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public void LoadData(DFCQQGameRewardType bigType) {
        this.bigType_ = bigType;
        // Converts enum value n to array index n-1, so a value of 1 reads titles_[0]. titles_
        // needs an entry for every big type that is passed in.
        titleText_.text = titles_[(int)bigType - 1];
        // The three membership buttons are visible only for BlueVip. The QQHall board hides them.
        btnBlueVip_.gameObject.SetActive(this.bigType_ == DFCQQGameRewardType.BlueVip);
        btnBlueVipYear_.gameObject.SetActive(this.bigType_ == DFCQQGameRewardType.BlueVip);
        btnHomePage_.gameObject.SetActive(this.bigType_ == DFCQQGameRewardType.BlueVip);

        // A flag of exactly 1 selects sprite index 1. Any other value, including 0, selects index
        // 0.
        btnBlueVip_.GetComponentInChildren<Image>(true).sprite = DFCGM.current.PRIVORAPlayerClub.blueVipInfo.isBlueVip == 1 ? btnBlueVipSprite_[1] : btnBlueVipSprite_[0];
        btnBlueVipYear_.GetComponentInChildren<Image>(true).sprite = DFCGM.current.PRIVORAPlayerClub.blueVipInfo.isYearBlueVip == 1 ? btnBlueVipYearSprite_[1] : btnBlueVipYearSprite_[0];

        // 刷新按钮
        Show(DFCQQGameSelectType.Novice);
    }

    /// <summary>
    /// showIEnumerator holds the running IEShow so the next Show can stop it. showVersion_ goes up
    /// on every Show, and each fetch compares it against the value it captured when it began.
    /// </summary>
    IEnumerator showIEnumerator;
    int showVersion_;
    public void Show(DFCQQGameSelectType smallType) {
        this.smallType_ = smallType;
        ++showVersion_;

        noviceButton_.IsSelect(smallType);
        upgradeButton_.IsSelect(smallType);
        everyDayButton_.IsSelect(smallType);

        // show
        if (showIEnumerator != null)
        {
            StopCoroutine(showIEnumerator);
        }
        // Stopping the old IEShow does not stop fetch coroutines it already started, because they
        // run on their own. Stale results are instead dropped by the version check.
        showIEnumerator = IEShow(smallType);
        StartCoroutine(showIEnumerator);
    }

    IEnumerator IEShow(DFCQQGameSelectType smallType) {
        // Uses the same n-1 mapping as the title, so adsSprite_ and types_ each need an entry for
        // every small type.
        adImage_.sprite = adsSprite_[(int)smallType - 1];
        typeText_.text = types_[(int)smallType - 1];

        // The fetch is started but not awaited. For the three known categories IEShow finishes on
        // its first step, while the default case waits one frame and shows no list.
        switch (smallType) {
            case DFCQQGameSelectType.Novice:
                if(this.bigType_ == DFCQQGameRewardType.QQHall)
                    StartCoroutine(PaymentForFirstQQ());
                else
                    StartCoroutine(PaymentForFirstQQBlueVip());
                break;
            case DFCQQGameSelectType.Upgrade:
                if (this.bigType_ == DFCQQGameRewardType.QQHall)
                    StartCoroutine(LevelPaymentActivityQQ());
                else
                    StartCoroutine(LevelPaymentActivityQQBlueVip());
                break;
            case DFCQQGameSelectType.EveryDay:
                if (this.bigType_ == DFCQQGameRewardType.QQHall)
                    StartCoroutine(PaymentForEveryDayQQ());
                else
                    StartCoroutine(PaymentForEveryDayQQBlueVip());
                break;
            default:
                yield return null;
                break;
        }
        yield break;
    }

    /// <summary>
    /// All six fetch coroutines follow this pattern. They capture the version, await
    /// wrapper.sync(), and stop on a server error, leaving the current list on screen. Otherwise
    /// they copy the result into memory and rebuild the list only if the version still matches.
    /// </summary>
    IEnumerator PaymentForFirstQQ() {
        int version = showVersion_;
        var wrapper = new PRIVORAPaymentForFirstQQWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        // Example: Show(Upgrade) bumps the version from 3 to 4 while this Novice fetch that
        // captured 3 is waiting. The Novice data is then stored but not displayed.
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }

    IEnumerator LevelPaymentActivityQQ() {
        int version = showVersion_;
        var wrapper = new PRIVORALevelPaymentActivityQQWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }

    IEnumerator PaymentForEveryDayQQ() {
        int version = showVersion_;
        var wrapper = new PRIVORAPaymentForEveryDayQQWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }

    IEnumerator PaymentForFirstQQBlueVip()
    {
        int version = showVersion_;
        var wrapper = new PRIVORAPaymentForFirstQQBlueVipWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }

    IEnumerator LevelPaymentActivityQQBlueVip()
    {
        int version = showVersion_;
        var wrapper = new PRIVORALevelPaymentActivityQQBlueVipWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }

    IEnumerator PaymentForEveryDayQQBlueVip()
    {
        int version = showVersion_;
        var wrapper = new PRIVORAPaymentForEveryDayQQBlueVipWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        if (version == showVersion_)
            LoadItem(wrapper.steps);
    }


    private void LoadItem(PRIVORAAsyncActivities[] steps) {
        // Old items are cleared first, so null or empty steps leave the list empty and skip the
        // red-dot refresh.
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        if (steps == null || steps.Length <= 0) {
            return;
        }

        // The flag starts true and turns false as soon as any step is in the getted state.
        bool isGetted = true;
        for (int index = 0, count = steps.Length; index < count; ++index) {
            // Each step gets its own item, created under content_ and given this board, plus the
            // current types, so it can reach back.
            var item = CMM.current.ui.show<DFCQQGameRewardItem>("Prefabs/UI/QQGame/", content_);
            item.LoadData(bigType_, smallType_, steps[index], this);
            if (steps[index].state == PRIVORAActiveState.getted) {
                isGetted = false;
            }
        }

        // The red dot is refreshed only when no step is in the getted state. An empty list never
        // reaches this line.
        if (isGetted)
        {
            RefreshRedPoint();
        }
    }

    /// <summary>
    /// Maps the current pair of types to one of six red-dot kinds. QQHall uses the QQHall kinds and
    /// any other big type uses the BlueVip kinds.
    /// </summary>
    void RefreshRedPoint() {
        if (bigType_ == DFCQQGameRewardType.QQHall) {
           
            switch (smallType_) {
                case DFCQQGameSelectType.Novice:
                    // ChangeRedPointState and hiding the button's dot run only while
                    // GetRedPointState reports true, so repeated loads make no further change.
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallNovice)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityQQHallNovice);
                        noviceButton_.ShowRedPoint(false);
                    }
                    break;
                case DFCQQGameSelectType.Upgrade:
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallUpgrade)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityQQHallUpgrade);
                        upgradeButton_.ShowRedPoint(false);
                    }
                    break;
                case DFCQQGameSelectType.EveryDay:
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallEveryDay)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityQQHallEveryDay);
                        everyDayButton_.ShowRedPoint(false);
                    }
                    break;
                default:
                    break;
            }
        } else {
            // Same handling as the QQHall branch above, using the BlueVip red-dot kinds.
            switch (smallType_) {
                case DFCQQGameSelectType.Novice:
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipNovice)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityBlueVipNovice);
                        noviceButton_.ShowRedPoint(false);
                    }
                    break;
                case DFCQQGameSelectType.Upgrade:
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipUpgrade)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityBlueVipUpgrade);
                        upgradeButton_.ShowRedPoint(false);
                    }
                    break;
                case DFCQQGameSelectType.EveryDay:
                    if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipEveryDay)) {
                        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityBlueVipEveryDay);
                        everyDayButton_.ShowRedPoint(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void OnDestroy()
    {
        // The manager may already be gone during shutdown, so the listener is removed only while
        // it and its player club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("refreshBlueVipInfo");
        }
    }
}
