/*
 * Activity panel for discounted card draws. Start wires the rule button to discountedClick and
 * runs received. received requests activity 12, applies it to memory and picks sprites from
 * sprite_ by whether the discount covers all draws or one draw card. It then shows the date range
 * unless endTimeType is 1. Clicking opens DrawBoard on the tab matching drawCard_'s type and
 * lowers the parent AllActivityBoard; OnEnable raises it again later.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 活动折扣抽卡
/// </summary>
public class DiscountedScoutBoard : MonoBehaviour
{
    [SerializeField]
    protected Text timeText_;
    [SerializeField]
    protected AllActivityBoard allActivityBoard_;


    [SerializeField]
    protected Button ruleBtn_;

    [SerializeField]
    protected Image memoImage_;
    [SerializeField]
    protected Image discountImage_;

    [SerializeField]
    protected Image currencyNumImage_;

    [SerializeField]
    protected Text currencyTxt_;
    [SerializeField]
    protected GameObject notAll;
    [SerializeField]
    protected Image bgImage_;
    [SerializeField]
    [Tooltip("0、1七八折图片 2、3七八折数量 4.5.6 普通，转盘，所有图片")]
    protected Sprite[] sprite_;

    /// <summary>
    /// Set when discountedClick lowered the parent's displayUponTopLine, so OnEnable knows to raise
    /// it again.
    /// </summary>
    private bool toDrawBoardFlag_ = false;

    /// <summary>
    /// Stays null in the discount-all case or before received finishes; discountedClick then opens
    /// the normal tab.
    /// </summary>
    private DrawCard drawCard_;
    // Unity method

    void Start()
    {

        ruleBtn_.onClick.AddListener(discountedClick);
        onload();
    }
    private void OnEnable()
    {
        // Restores the parent only if this panel lowered it and it is still down; SetAsLastSibling
        // draws it above its siblings.
        if (toDrawBoardFlag_ && allActivityBoard_ != null && !allActivityBoard_.displayUponTopLine)
        {
            allActivityBoard_.displayUponTopLine = true;
            allActivityBoard_.transform.SetAsLastSibling();
        }
    }
    public void onload()
    {
        StartCoroutine(received());
    }

    private IEnumerator received()
    {
        DiscountedScoutWrapper discountedScoutWrapper = new DiscountedScoutWrapper();
        discountedScoutWrapper.activityId = 12;

        yield return StartCoroutine(discountedScoutWrapper.sync());
        if (discountedScoutWrapper.hasServerError)
        {
            yield break;
        }

        discountedScoutWrapper.syncToMemory();
        if (GM.current.playerClub.isDiscountAll) //打九折的时候 零钻为0时 显示九折卡牌图
        {
            notAll.gameObject.SetActive(false);
            bgImage_.sprite = sprite_[6];
            // A discount count of 70 picks sprite_[0]; any other value picks sprite_[1].
            discountImage_.sprite = GM.current.playerClub.discountAllCount == 70 ? sprite_[0] : sprite_[1];

        }
        else
        {
            // Only the first step is used. Its costCount picks sprite_[0] and sprite_[2] when it
            // is 70, otherwise sprite_[1] and sprite_[3]; a cost of 80 gives sprite_[1] and
            // sprite_[3].
            drawCard_ = CCEntityFactory.create<DrawCard>(discountedScoutWrapper.steps[0].rechargeId);
            int count = discountedScoutWrapper.steps[0].costCount;
            discountImage_.sprite = count == 70 ? sprite_[0] : sprite_[1];
            // Turntable draws get background sprite_[5] and no detail section.
            if (drawCard_.type == DrawCardType.Turntable)
            {
                notAll.gameObject.SetActive(false);
                bgImage_.sprite = sprite_[5];
            }
            else
            {
                memoImage_.sprite = CMM.current.ui.createSprite<DrawCard>(drawCard_.resId);
                currencyNumImage_.sprite = count == 70 ? sprite_[2] : sprite_[3];
                string str = drawCard_.name;
                // Card-group draws have their name prefixed before it goes into the promotional
                // text.
                if (drawCard_.type == DrawCardType.CardGroup)
                {
                    str = "卡组" + str;
                }
                currencyTxt_.text = string.Format("活动期间（{0}）疯狂折扣 限时", str);
                notAll.gameObject.SetActive(true);
            }


        }
        discountImage_.gameObject.SetActive(true);
        // endTimeType 1 hides the time text instead of showing the range.
        if (discountedScoutWrapper.endTimeType !=1)
        {
            timeText_.text = string.Format("{0}至{1}", discountedScoutWrapper.startTime, discountedScoutWrapper.endTime);
        }
        else
        {
            timeText_.gameObject.SetActive(false);
        }

    }

    private void discountedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Lowers the parent before DrawBoard opens and records it for OnEnable.
        if (allActivityBoard_.displayUponTopLine)
        {
            allActivityBoard_.displayUponTopLine = false;
            toDrawBoardFlag_ = true;
        }
        var db = CMM.current.ui.show<DrawBoard>();

        // A null drawCard_ or an unlisted type falls back to the normal tab.
        if (drawCard_ == null)
        {
            db.BtnNormal_click();
            return;
        }

        switch (drawCard_.type)
        {
            case DrawCardType.FetterLevelUp:
                db.BtnFetterLevelUp_click();
                break;
            case DrawCardType.CardGroup:
                db.BtnCardGroup_click();
                break;
            case DrawCardType.FixTime:
                db.BtnFixTime_click();
                break;
            case DrawCardType.Turntable:
                db.BtnCardTurntable_click();
                break;
            default:
                db.BtnNormal_click();
                break;
        }
    }

    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RuleBoard>().onload((int)RuleType.DiscountedScout);
    }
    /// <summary>
    /// Replaces the serialized parent reference used by OnEnable and discountedClick.
    /// </summary>
    public void setMyParent(AllActivityBoard allActivityBoard)
    {
        allActivityBoard_ = allActivityBoard;
    }
}
