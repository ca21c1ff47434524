/*
 * Renders one day of a sign-in calendar and handles taps on it. loadData works out from the clock
 * id and the club's sign count whether the day is today's pending sign-in, already signed or still
 * ahead. It then fills the reward icon, count, quality frame and VIP badge from the clock's first
 * group item. A tap on the pending day sends the sign request, marks the day signed, clears the
 * activity red point, shows the returned rewards and tells the parent sign board its data changed.
 * A tap on any other day shows a tip for that day's reward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASignItem : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    protected Text day_;//天数
    [SerializeField]
    protected Text vipLevel_;//vip几
    [SerializeField]
    protected Image ok_;
    [SerializeField]
    protected Image qualityAvatar_;//提示物品是否选中
    [SerializeField]
    protected Image itemAvatar_;//提示物品是否选中
    [SerializeField]
    protected Image debirsAvatar_;//提示物品是否选中
    [SerializeField]
    protected Text count_;//物品数量
    [SerializeField]
    protected GameObject needSignFX_;//该签到的特效
    /// <summary>
    /// Set by loadData and read again by SyncClick to build the tip on days that are not pending.
    /// </summary>
    private PRIVORASignClock signClock_;
    /// <summary>
    /// True only for the day that is today's pending sign-in; SyncClick uses it to choose between
    /// signing and showing a tip, and clears it after a successful sign.
    /// </summary>
    private bool needSign;
    /// <summary>
    /// Parent board, looked up in OnEnable; SyncClick calls its onDataChanged after a successful
    /// sign.
    /// </summary>
    private PRIVORASignBoard signBoard_;
    [SerializeField]
    protected Image propCardImage_;
    public void loadData(PRIVORASignClock signClock)
    {
        signClock_ = signClock;
        // The day number is the last two digits of the clock id, e.g. id 1005 gives day 5.
        int _countDay = signClock_.id % 100;
        int _signCount = DFCGM.current.PRIVORAPlayerClub.signCount;
        //判断今日是否需要签到
        if (DFCGM.current.PRIVORAPlayerClub.needSignToday() && _signCount == _countDay - 1)
        {
            // A day is pending only when today is not yet signed and it directly follows the
            // signed count: with 4 days signed, day 5 becomes pending.
            _signCount = _countDay;
            needSign = true;
        }
        //判断是否已签到
        if (needSign)
        {
            ok_.gameObject.SetActive(false);
            notSign();
            //修改成播放特效
            needSignFX_.SetActive(true);
        }
        else
        {
            needSignFX_.SetActive(false);
            // Otherwise days past the signed count show as open and the rest as signed: with 4
            // days signed, day 5 onward is open and days 1 to 4 show the tick.
            if (_countDay > _signCount)
            {
                notSign();
            }
            else
            {
                alreadySign();
            }
        }
        day_.text = "D" + _countDay.ToString();
        PRIVORAClassType _itemType = signClock.itemGroup.firstGroupItem.type;
        //如果是卡片
        if (_itemType == PRIVORAClassType.Card)
        {
            // Cards take their quality frame from the club's ability value for the card rather
            // than from an item quality, and show no count or debris frame.
            PRIVORACard _card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == signClock.itemGroup.firstGroupItem.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite(_itemType, _card.resId);
            int faNumber = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(_card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, faNumber);
            debirsAvatar_.gameObject.SetActive(false);
            count_.gameObject.SetActive(false);
        }
        else if (_itemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            PRIVORAItem _item = PRIVORAEntityFactory.create(_itemType, signClock.itemGroup.firstGroupItem.id) as PRIVORAItem;
            itemAvatar_.sprite = CMM.current.ui.createSprite(_itemType, _item.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, _item.qualityId);
            debirsAvatar_.gameObject.SetActive(false);
            count_.text = signClock.itemGroup.firstGroupItem.number.ToString();
        }
        //如果是虚拟物品
        else if (_itemType == PRIVORAClassType.Money ||
            _itemType == PRIVORAClassType.Diamond ||
            _itemType == PRIVORAClassType.TacticsMoney ||
            _itemType == PRIVORAClassType.QualifyScore ||
            _itemType == PRIVORAClassType.DoubleScore)
        {
            // Currency-like rewards have no quality frame and use the type's own sprite; their
            // count is shown even when it is 1.
            qualityAvatar_.gameObject.SetActive(false);
            itemAvatar_.sprite = CMM.current.ui.createSprite(_itemType);
            count_.text = signClock.itemGroup.firstGroupItem.number.ToString();
            debirsAvatar_.gameObject.SetActive(false);
        }
        else if (_itemType == PRIVORAClassType.PRIVORAArmor ||
            _itemType == PRIVORAClassType.PRIVORAArmorDebris ||
            _itemType == PRIVORAClassType.PRIVORACardSoulStone ||
            _itemType == PRIVORAClassType.PRIVORAConsumeItem ||
            _itemType == PRIVORAClassType.PRIVORAConsumeItemDebris ||
            _itemType == PRIVORAClassType.PRIVORADesignScroll ||
            _itemType == PRIVORAClassType.PRIVORADesignScrollDebris ||
            _itemType == PRIVORAClassType.PRIVORAFreeArmorDebris ||
            _itemType == PRIVORAClassType.FreeArmorMaterial ||
            _itemType == PRIVORAClassType.PRIVORACoreGameProp ||
            _itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            PRIVORAItem _item = PRIVORAEntityFactory.create(_itemType, signClock.itemGroup.firstGroupItem.id) as PRIVORAItem;
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, _item.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(_item.type, _item.resId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, _item.qualityId);
            //如果物品数大于1，出现数量字样，否则不出现
            if (signClock.itemGroup.firstGroupItem.number > 1)
            {
                count_.text = signClock.itemGroup.firstGroupItem.number.ToString();
            }
            else
            {
                count_.text = "";
            }

            // Only the debris and soul stone types get the debris frame overlay; whole items hide
            // it.
            if (_itemType == PRIVORAClassType.PRIVORAArmorDebris ||
                _itemType == PRIVORAClassType.PRIVORACardSoulStone ||
                _itemType == PRIVORAClassType.PRIVORAConsumeItemDebris ||
                _itemType == PRIVORAClassType.PRIVORADesignScrollDebris ||
                _itemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            if (_itemType == PRIVORAClassType.PRIVORACoreGameProp)
            {
                var propItem = (PRIVORACoreGameProp)_item;
                // A core game prop whose goodsType is 10 is drawn with the sprite of the card
                // named by transferCard, and the card marker image is switched on.
                if (propItem.goodsType == 10)
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(propItem.transferCard);
                    itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                    propCardImage_.gameObject.SetActive(true);
                }
            }
        }
        //vip判断
        if (signClock.isDouble)
        {
            // The VIP badge appears only on double-reward days with a positive VIP level, e.g.
            // vipLevel 3 shows V3; in every other case its parent object is hidden.
            if (signClock.vipLevel > 0)
            {
                vipLevel_.transform.parent.gameObject.SetActive(true);
                vipLevel_.text = string.Format(DFCI.DFClocalize("V{0}"), signClock.vipLevel.ToString());
            }
            else
            {
                vipLevel_.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            vipLevel_.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        //如果为今日， 则发送签到请求
        if (needSign)
        {
            // On a server error the coroutine stops with needSign still true, so the day stays
            // pending and a later tap sends the request again.
            var _sync = new PRIVORASignClockWrapper();
            yield return StartCoroutine(_sync.sync());
            if (_sync.hasServerError)
            {
                yield break;
            }
            // needSign is cleared before the day is redrawn as signed, so a repeat tap opens the
            // tip instead of sending a second request.
            needSign = false;
            _sync.syncToMemory();
            alreadySign();
            //设置红点,签到
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivitySign);
            // The enclosing activity board, when there is one, hides its own red point as well.
            PRIVORAAllActivityBoard allActBoard = UIExtend.CCFindInParents<PRIVORAAllActivityBoard>(transform);
            if (allActBoard != null)
            {
                allActBoard.ShowRedPoint(false);
            }

            // The reward dialog shows the item group returned by the server, not the clock's own
            // item group.
            var _itemBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
            StartCoroutine(_itemBoard.loadData(_sync.itemGroup));
            // signBoard_ comes from OnEnable, so the item must have been enabled under a
            // PRIVORASignBoard before it is tapped.
            signBoard_.onDataChanged();
        }
        else
        {
            var _tipBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
            _tipBoard.loadData(signClock_.itemGroup.firstGroupItem.type, signClock_.itemGroup.firstGroupItem.id);
        }
    }

    /// <summary>
    /// Runs on every enable and again from alreadySign and notSign: it refreshes signBoard_ and
    /// resets alpha to 1 on the tick subtree when the tick is visible, otherwise on the whole item.
    /// </summary>
    void OnEnable()
    {
        signBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORASignBoard>(this);
        if (ok_.gameObject.activeSelf)
        {
            UIDFCExtend.PRIVORASetAllAlpha(ok_.transform, 1f);
        }
        else
        {
            UIDFCExtend.PRIVORASetAllAlpha(transform, 1f);
        }
    }

    /// <summary>
    /// Shows the day as signed by turning the effect off and the tick on, then reapplies the alpha
    /// reset to the tick.
    /// </summary>
    private void alreadySign()
    {
        needSignFX_.SetActive(false);
        ok_.gameObject.SetActive(true);
        OnEnable();
    }
    /// <summary>
    /// Hides the tick, so the following OnEnable call resets alpha on the whole item.
    /// </summary>
    private void notSign()
    {
        ok_.gameObject.SetActive(false);
        OnEnable();
    }
}
