/*
 * Shows the draw-card discount pop-up. Start wires the button and starts received, which requests
 * activity info through PRIVORADiscountedScoutWrapper, lets it write the discount-all flag and
 * count into PRIVORAPlayerClub, then reads them back to choose one of three layouts: the
 * all-discount layout, the turntable layout, or a per-card layout built from the first step's draw
 * card. The button and OnEnable share toDrawBoardFlag_ to give the top-line slot back to the
 * parent activity board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 七八折弹窗
/// </summary>
public class PRIVORADiscountedScoutBoard : MonoBehaviour
{
    [SerializeField] protected Text timeText_;
    [SerializeField] protected PRIVORAAllActivityBoard allActivityBoard_;
    [SerializeField] protected Button ruleBtn_;
    [SerializeField] protected Image memoImage_;
    [SerializeField] protected Image discountImage_;
    [SerializeField] protected Image currencyNumImage_;
    [SerializeField] protected Text currencyTxt_;
    [SerializeField] protected GameObject notAll; //仅限疯狂折扣购买
    [SerializeField] protected Image bgImage_;
    [SerializeField, Tooltip("0、1七八折图片 2、3七八折数量 4.5.6 普通，转盘，所有图片")] protected Sprite[] sprite_;

    /// <summary>
    /// Set by the button after it takes the parent board off the top line; once set it stays set.
    /// </summary>
    bool toDrawBoardFlag_ = false;
    PRIVORADrawCard drawCard_;

    void Start()
    {
        ruleBtn_.onClick.AddListener(discountedClick);
        onload();
    }

    void OnEnable()
    {
        // On the first enable the flag is still false, so only later enables bring the parent
        // board back on top as the last sibling.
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

    IEnumerator received()
    {
        var wrapper = new PRIVORADiscountedScoutWrapper();
        wrapper.activityId = 12;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        // Must run before the isDiscountAll check below, because it is what copies the response's
        // discountAll into PRIVORAPlayerClub; on a server error the coroutine has already stopped
        // and the board keeps its prefab defaults.
        wrapper.syncToMemory();

        //服务器对应：isDiscountAll==1  该活动开启时，客户端才能地特殊文案
        if (DFCGM.current.PRIVORAPlayerClub.isDiscountAll)
        {
            notAll.gameObject.SetActive(false);
            bgImage_.sprite = sprite_[6];
            // Any count other than 70 picks sprite_[1], for example 80 or the -99 initial value.
            discountImage_.sprite = (DFCGM.current.PRIVORAPlayerClub.discountAllCount == 70) ? sprite_[0] : sprite_[1];
        }
        else
        {
            // Only the first step is read, so this branch needs the response to carry at least one
            // step.
            drawCard_ = PRIVORAEntityFactory.create<PRIVORADrawCard>(wrapper.steps[0].rechargeId);
            var cost = wrapper.steps[0].costCount;
            discountImage_.sprite = (cost == 70) ? sprite_[0] : sprite_[1];

            if (drawCard_.type == PRIVORADrawCardType.Turntable)
            {
                notAll.gameObject.SetActive(false);
                bgImage_.sprite = sprite_[5];
            }
            else
            {
                memoImage_.sprite = CMM.current.ui.createSprite<PRIVORADrawCard>(drawCard_.resId);
                currencyNumImage_.sprite = (cost == 70) ? sprite_[2] : sprite_[3];

                var text = drawCard_.name;
                if (drawCard_.type == PRIVORADrawCardType.CardGroup)
                {
                    text = "卡组" + text;
                }
                currencyTxt_.text = string.Format("活动期间（{0}）疯狂折扣 限时", text);
                notAll.gameObject.SetActive(true);
            }
        }

        discountImage_.gameObject.SetActive(true);
        // An endTimeType of 1 hides the date range; any other value shows the raw start and end
        // strings joined by 至.
        if (wrapper.endTimeType == 1)
        {
            timeText_.gameObject.SetActive(false);
        }
        else
        {
            timeText_.text = string.Format("{0}至{1}", wrapper.startTime, wrapper.endTime);
        }
    }

    void discountedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (allActivityBoard_.displayUponTopLine)
        {
            allActivityBoard_.displayUponTopLine = false;
            toDrawBoardFlag_ = true;
        }
    }

    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        ruleBoard.load(PRIVORARuleType.DiscountedScout);
        ruleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
    }

    public void setMyParent(PRIVORAAllActivityBoard allActivityBoard)
    {
        allActivityBoard_ = allActivityBoard;
    }
}
