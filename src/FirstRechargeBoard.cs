/*
 * Shows a reward panel for the first-recharge activity in several steps, with a background, a
 * label image, a player picture and a featured card that change with each step. received() asks
 * the server for the current step and state, updates the parent AllActivityBoard's button text and
 * then calls load(). load() reads the step's config, switches on the matching art, builds the card
 * display from the first item of the step's item group, and sets the claim, recharge or completed
 * images. click() then chooses by state: it shows a notice, claims the step's reward and shows a
 * confirm popup, or opens the recharge board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeBoard : MonoBehaviour
{
    //领取点击按钮
    [SerializeField]
    protected Button getBtn_;
    //领取图标
    [SerializeField]
    protected Image getImage_;
    //充值图标
    [SerializeField]
    protected Image rechargeImage_;
    //已完成充值图标
    [SerializeField]
    protected Image completeImage_;
    [SerializeField]
    protected RectTransform content_;

    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject cardFx_;
    [SerializeField]
    protected GameObject cardFx1_;
    [SerializeField]
    protected GameObject shouzhiFx_;

    //礼包对象
    private ItemGroup itemGroup_;

    [SerializeField]
    private Transform bg_;
    private Image[] bgs_;
    [SerializeField]
    private Transform meno_;
    private Image[] menos_;
    [SerializeField]
    private Transform player_;
    private Image[] players_;

    [SerializeField]
    protected Image cardBgImg_;
    [SerializeField]
    protected Image cardCellBgImg_;
    [SerializeField]
    protected Text cardName_;
    [SerializeField]
    protected Image avatarImg_;
    [SerializeField]
    protected Text cardPosition_;
    [SerializeField]
    protected Text cardStrength_;

    [SerializeField]
    protected Image cardBgImg1_;
    [SerializeField]
    protected Image cardCellBgImg1_;
    [SerializeField]
    protected Text cardName1_;
    [SerializeField]
    protected Image avatarImg1_;
    [SerializeField]
    protected Text cardPosition1_;
    [SerializeField]
    protected Text cardStrength1_;

    //步数：第一次，第二次，第三次
    private int step_;
    //充值状态
    private ActiveState state_;

    void Awake()
    {
        // GetComponentsInChildren by default also returns an Image on the root object itself and
        // skips inactive children, so each array holds only the Images that are active when Awake
        // runs.
        bgs_ = bg_.GetComponentsInChildren<Image>();
        menos_ = meno_.GetComponentsInChildren<Image>();
        players_ = player_.GetComponentsInChildren<Image>();

        // Both card layouts and all step art start hidden, so nothing shows until load() picks a
        // step.
        cardBgImg1_.gameObject.SetActive(false);
        cardBgImg_.gameObject.SetActive(false);
        cardCellBgImg_.gameObject.SetActive(false);
        cardCellBgImg1_.gameObject.SetActive(false);

        for (int i = 0; i < bgs_.Length; i++)
        {
            bgs_[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < menos_.Length; i++)
        {
            menos_[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < players_.Length; i++)
        {
            players_[i].gameObject.SetActive(false);
        }

    }

    void Start()
    {
        if (rechargeImage_ != null)
        {
            rechargeImage_.gameObject.SetActive(false);
        }
        if (completeImage_ != null)
        {
            completeImage_.gameObject.SetActive(false);
        }
        if (getImage_ != null)
        {
            getImage_.gameObject.SetActive(false);
        }
        // The handler is added once in Start, so enabling the board again does not add a second
        // handler.
        getBtn_.onClick.AddListener(click);
    }

    /// <summary>
    /// Runs on every enable so the step and state are fetched again; load() hides the images shown
    /// for an earlier step before the new one is shown.
    /// </summary>
    void OnEnable()
    {
        onload();
    }

    private void load()
    {
        //bg_
        ThreeRecharge tr = CCEntityFactory.create<ThreeRecharge>(step_);
        for (int i = 0; i < bgs_.Length; i++) bgs_[i].gameObject.SetActive(false);
        for (int i = 0; i < menos_.Length; i++) menos_[i].gameObject.SetActive(false);
        for (int i = 0; i < players_.Length; i++) players_[i].gameObject.SetActive(false);
        // resId starts at 1: a config with resId 2 switches on element 1 of each array. All three
        // arrays must therefore hold at least resId entries, in the same order.
        bgs_[tr.resId-1].gameObject.SetActive(true);
        menos_[tr.resId - 1].gameObject.SetActive(true);
        players_[tr.resId - 1].gameObject.SetActive(true);
        // itemGroup_ is stored so that getBtn_Click() can later pass the same group to the confirm
        // popup.
        itemGroup_ = CCEntityFactory.create<ItemGroup>(tr.itemGroupId);
        // The featured card is always the group's first item.
        Card card = CCEntityFactory.create<Card>(itemGroup_.firstGroupItem.id);


        // The returned value selects the card's color sprites below.
        int cardColor = GM.current.playerClub.getCardFIFAAbility(card, true);

        // Step 1 uses the widget set with the "1" suffix, and every other step uses the set
        // without it. Only the chosen set is switched on.
        if (step_ == 1)
        {
            cardBgImg1_.gameObject.SetActive(true);
            cardBgImg_.gameObject.SetActive(false);
            cardCellBgImg1_.gameObject.SetActive(true);
            cardCellBgImg_.gameObject.SetActive(false);

            cardBgImg1_.sprite = CMM.current.ui.createSprite<CardColor>(cardColor);
            // The cell background uses the same color offset by 100; for example, color 3 gives
            // the frame sprite 3 and the cell sprite 103.
            cardCellBgImg1_.sprite = CMM.current.ui.createSprite<CardColor>(cardColor + 100);
            cardName1_.text = card.name;
            avatarImg1_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
            // The shown strength is the card value times seven; for example, a newAbilityValue of
            // 12 is shown as "84".
            cardStrength1_.text = (card.newAbilityValue*7).ToString();
            cardPosition1_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);

            // In step 1 only cardFx1_ is switched on; the other branch switches on both card
            // effects.
            cardFx1_.SetActive(true);
        }
        else
        {
            cardBgImg_.gameObject.SetActive(true);
            cardBgImg1_.gameObject.SetActive(false);
            cardCellBgImg_.gameObject.SetActive(true);
            cardCellBgImg1_.gameObject.SetActive(false);

            cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(cardColor);
            cardCellBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(cardColor + 100);
            cardName_.text = card.name;
            avatarImg_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
            // The CardNew sprite is the one that stays on the avatar, because it is assigned last.
            avatarImg_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
            cardStrength_.text = (card.newAbilityValue*7).ToString();
            cardPosition_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);

            cardFx_.SetActive(true);
            cardFx1_.SetActive(true);
        }


        // The state images and effects follow the same rules in every step: complete shows the
        // done image, getted shows the claim image with fx_, and recharge shows the recharge image
        // together with the hand and highlight effects.
        if (state_ == ActiveState.complete)
        {
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(false);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(true);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(false);
            }

            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }

            if (fx_ != null)
            {
                fx_.SetActive(false);
            }
        }
        //领取按钮和领取图标
        else if (state_ == ActiveState.getted)
        {
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(false);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(false);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(true);
            }
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
        else if (state_ == ActiveState.recharge)
        {
            //充值按钮和充值图标
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(true);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(false);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(false);
            }
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(true);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
    }

    private void click()
    {
        if (state_ == ActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == ActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == ActiveState.recharge)
        {
            rechargeBtn_Click();
        }
        // The click sound plays whichever branch runs, even when state_ matches none of them.
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void rechargeBtn_Click()
    {

        CMM.current.ui.show<RechargeDiamondBoard>();
        // After the recharge board opens, the enclosing AllActivityBoard, if any, is closed with
        // CCClose(true).
        AllActivityBoard board = this.CCFindInParents<AllActivityBoard>();
        if (board != null)
            board.transform.CCClose(true);
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"), 1.5f);
     }

    private IEnumerator getBtn_Click()
    {
        getPaymentFirstAwardsWrapper wrapper = new getPaymentFirstAwardsWrapper();
        wrapper.activityId=1;
        // The claim is sent for the step last fetched by received(), so the server is told which
        // step's reward to hand out.
        wrapper.step = step_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // itemGroup_ comes from the most recent load(), which received() runs right after setting
        // step_, so the popup shows the group for the step that was just claimed.
        CMM.current.ui.show<FirstRechargeItemConfirm>(transform).loadData(itemGroup_,step_);

        // After a successful claim, all three effects are turned off; the images change only after
        // a later fetch.
        cardFx_.SetActive(false);
        cardFx1_.SetActive(false);
        fx_.SetActive(false);
    }

    private IEnumerator received()
    {
        // Activity id 1 is hard-coded in both the status request and the claim request, so the two
        // requests refer to the same activity.
        PaymentForFirstWrapper wrapper = new PaymentForFirstWrapper();
        wrapper.activityId = 1;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // The server's integer is cast straight to ActiveState, so the two sets of values must
        // match.
        state_ = (ActiveState)wrapper.state;
        // step_ must be set before load() runs, because load() picks the config, the art and the
        // card from it.
        step_ = wrapper.step;
        // The global first-recharge notification flag is cleared only once the whole activity
        // reports complete.
        if (state_ == ActiveState.complete)
        {
            CCGlobalVariable.notifyFirstRecharge = false;
        }

        // The parent activity board gets the new step before the panel is redrawn, so its button
        // text matches the fetched step.
        this.transform.GetComponentInParent<AllActivityBoard>().rushButtonText(step_);
        load();
    }

    /// <summary>
    /// Public so other code can force a refresh; each call starts a separate fetch that ends in its
    /// own load().
    /// </summary>
    public void onload()
	{
        StartCoroutine(received());
    }
}
