/*
 * A confirmation dialog for buying another day of attempts on one elite stage, paid in diamonds.
 * loadData works out the price of the next purchase from DiamondConsume row 5. It also checks
 * whether the player's VIP row still allows a reset, and sets the text to match. On confirm, a
 * diamond shortfall opens the currency prompt. Otherwise, an exhausted allowance opens the
 * recharge board, and a normal purchase calls BuyEliteCareerTimesWrapper.sync. The server's new
 * challenge count and buy count are then written into the player club's per-stage arrays before
 * the dialog closes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EliteCarrerBuyTimeBoard : CCMaskBehaviour
{
   [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button cancelButton_;

    [SerializeField]
    protected Text buttonTab_;

    [SerializeField]
    protected Text describeTab_;

    [SerializeField]
    protected RectTransform boardPrivilege_;

    [SerializeField]
    protected Text boardPrivilegeText_;

    [SerializeField]
    protected Text boardPrivilegeVIPLevel_;

    [SerializeField]
    protected Text leftVIPLevelText_;

    [SerializeField]
    protected Text rightVIPLevelText_;

    

    /// <summary>
    /// True when today's resets for this VIP level are used up, which sends confirm to the recharge
    /// board instead of buying.
    /// </summary>
    private bool isShowVip;
    
    private int vipLevel_;
    private int resetEliteCarrerNeedNums_;
    private Recharge recharge_;
    private ForwardBackArrowBoard forwardBackArrowBoard_;
    private EliteCareerSmall eliteCareerSmall_;
    /// <summary>
    /// Listeners are added here and removed in OnDestroy, so a destroyed board leaves no handlers
    /// on its buttons.
    /// </summary>
    void Start()
    {
        confirmButton_.onClick.AddListener(onConfirmClick);
        cancelButton_.onClick.AddListener(onCancelClick);
    }

    private void OnDestroy()
    {
        confirmButton_.onClick.RemoveListener(onConfirmClick);
        cancelButton_.onClick.RemoveListener(onCancelClick);
    }


    public void loadData(int buyTime, EliteCareerSmall eliteCareerSmall)
    {
       eliteCareerSmall_ = eliteCareerSmall;

        // The price is for the next purchase, so buyTime + 1 is priced: with two resets already
        // bought, the third one is priced.
        resetEliteCarrerNeedNums_ = getResetEliteCarrerNeedNum(buyTime + 1);

       vipLevel_ = GM.current.playerClub.vipLevel;

        VIPReward vipReward = CCEntityFactory.createBySource<VIPReward>().FirstOrDefault(a => a.id == vipLevel_);

        // The VIP row's resetEliteCareerTimes is the daily limit; buyTime at or above it means no
        // resets are left.
        if (buyTime < vipReward.resetEliteCareerTimes)
        {
            isShowVip = false;
            buttonTab_.text = string.Format(l.localize("确 定"));
            describeTab_.text = string.Format(l.localize("重置今日剩余次数需要花费{0}钻石。是否重置？今日已重置{1}次。"), resetEliteCarrerNeedNums_, buyTime);
        }
        else
        {
            isShowVip = true;
            buttonTab_.text = string.Format(l.localize("确 定"));
            // The prompt to raise the VIP level appears only below VIP level 15.
            if(GM.current.playerClub.vipLevel < 15)
            {
                describeTab_.text = string.Format(l.localize("今日已重置本关卡{0}次，重置次数不足！提升VIP等级增加重置关卡次数，前往充值？"), buyTime);
            }
            else
            {
                describeTab_.text = string.Format(l.localize("今日已重置本关卡{0}次，重置次数不足！"), buyTime);
            }
            
        }
    }

    /// <summary>
    /// Picks the price tier for the given purchase count, checking the highest threshold first so
    /// the highest one reached wins. With changeCount1 = 2 and changeCount2 = 5, a count of 3 costs
    /// changePrice1, 6 costs changePrice2, and 1 costs initialPrice.
    /// </summary>
    private int getResetEliteCarrerNeedNum(int buyTimes)
    {
        DiamondConsume diamondConsume = CCEntityFactory.createBySource<DiamondConsume>().FirstOrDefault(a => a.id == 5);

        int needNums = 0;
        if (buyTimes >= diamondConsume.changeCount4)
        {
            needNums = diamondConsume.changePrice4;
        }
        else if(buyTimes >= diamondConsume.changeCount3)
        {
            needNums = diamondConsume.changePrice3;
        }else if(buyTimes >= diamondConsume.changeCount2)
        {
            needNums = diamondConsume.changePrice2;
        }else if(buyTimes >= diamondConsume.changeCount1)
        {
            needNums = diamondConsume.changePrice1;
        }else
        {
            needNums = diamondConsume.initialPrice;
        }
        
        return needNums;
    }

    private void onConfirmClick()
    {
        // The diamond check comes first, even when resets are exhausted, so a player short of
        // diamonds sees the currency prompt instead of the recharge board.
        if (GM.current.playerClub.diamond < resetEliteCarrerNeedNums_)
        {
            CurrencyNotEnough currencyNotEnough = CMM.current.ui.show<CurrencyNotEnough>();
            currencyNotEnough.loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        { 
            if (isShowVip)
            {
               CMM.current.ui.showScale<RechargeDiamondBoard>();
            }
            else
            {
                StartCoroutine(asyncOnConfirmButtonClick());
            }
        }

    }

    private void onCancelClick()
    {
        DestroyImmediate(gameObject);
    }

    private IEnumerator asyncOnConfirmButtonClick()
    {
        BuyEliteCareerTimesWrapper buyEliteCareerWrapper = new BuyEliteCareerTimesWrapper();
        buyEliteCareerWrapper.eliteCareerId = eliteCareerSmall_.id;
        yield return StartCoroutine(buyEliteCareerWrapper.sync());
        if (buyEliteCareerWrapper.hasServerError)
        {
            yield break;
        }

        // Both per-stage arrays are indexed by stage id minus one, so stage 1 is at index 0.
        GM.current.playerClub.challengeNumber[eliteCareerSmall_.id - 1] = buyEliteCareerWrapper.eliteChallengeTimes;
        GM.current.playerClub.eliteBuyTimes[eliteCareerSmall_.id - 1] = buyEliteCareerWrapper.eliteBuyTimes;
        buyEliteCareerWrapper.syncToMemory();
        // Waits until the current frame has rendered before destroying the dialog.
        yield return new WaitForEndOfFrame();

        DestroyImmediate(gameObject);
    }
}
