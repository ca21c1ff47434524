/*
 * Drives the panel that turns fragments into a finished item. loadData fills the fragment and
 * result views, reads the per-batch fragment and coin cost for the three fragment kinds, and works
 * out the largest quantity the player can make. The up, down and max buttons, wired in Awake, move
 * compositeNumber_ between 1 and maxNumber_, and changeNumber redraws the total cost after each
 * change. compositeClick checks coins and fragments, then OnComposite sends the request, applies
 * the reply to local data and closes the panel. loadData must run before any button handler, since
 * they all read item_.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

#region 游戏系统代码类

public class DebrisBagComposite : CCMaskBehaviour
{
    [SerializeField]
    protected Text titleText_;            //标题名

    [SerializeField]
    protected Text costMoneyText_;           //消耗金币

    [SerializeField]
    protected Text compositeNumberText_;           //合成需要数量

    [SerializeField]
    protected Text userHaveNumberText_;            //用户拥有

    [SerializeField]
    protected Text itemNameText_;            //物品名字

    [SerializeField]
    protected Button compositeButton_;            //合成


    [SerializeField]
    protected Image debrisQualityAvatar_;         //碎片品质图像
    [SerializeField]
    protected Image debrisItemAvatar_;            //碎片图像
    [SerializeField]
    protected Image debirsImageAvatar_;           //碎片image图
    [SerializeField]
    protected Text debrisCount_;           //碎片数量

    [SerializeField]
    protected Image qualityAvatar_;         //品质
    [SerializeField]
    protected Image itemAvatar_;            //物品图片
    [SerializeField]
    protected Image debirsAvatar_;           //物品碎片图
    [SerializeField]
    protected Text count_;           //合成需要物品数量

    [SerializeField]
    protected Button upButton_;            //数量向上按钮
    [SerializeField]
    protected Button downButton_;            //数量向下按钮
    [SerializeField]
    protected Button maxButton_;             //数量最大按钮
    [SerializeField]
    protected Text compositeTotalCount_;             //总合成数量

    /// <summary>
    /// Fragment shown by the panel; set by loadData and read by every handler, so a click before
    /// loadData finds it null.
    /// </summary>
    protected Item item_;                                   //道具

    /// <summary>
    /// The chosen quantity starts at 1 and is reset to 1 by loadData, so a reused panel does not
    /// keep the quantity from the previous item.
    /// </summary>
    private int compositeNumber_ = 1;       //合成数量
    /// <summary>
    /// Upper bound for compositeNumber_, set per fragment type in loadData; for a type outside the
    /// three handled cases it keeps the value from the previous load.
    /// </summary>
    private int maxNumber_;                 //可合成数量

    void Awake()
    {
        compositeButton_.onClick.AddListener(compositeClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
    }


    //载入数据
    public void loadData(Item item)
    {
        item_ = item;
        compositeNumber_ = 1;
        titleText_.text = "合成" + item.name;

        userHaveNumberText_.text = item.number.ToString();          //碎片拥有数量

        debrisQualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);       //碎片品质
        debrisItemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);                        //碎片图片
        debirsImageAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);      //碎片image图片
        debrisCount_.text = item.number.ToString();                                                           //碎片数量

        debirsImageAvatar_.gameObject.SetActive(true);

        // Each case writes the per-batch fragment and coin cost; a type outside these three leaves
        // the cost, required count, result name and maxNumber_ as an earlier load left them.
        switch (item.type)
        {
            case ClassType.ArmorDebris:
                var armorDebris = item_ as ArmorDebris;
                compositeNumberText_.text = armorDebris.consumeNumber.ToString();                      //碎片消耗数量
                costMoneyText_.text = armorDebris.consumeMoney.ToString();                              //碎片合成消耗金币

                var armor = CCEntityFactory.create<Armor>(item_.id);
                itemNameText_.text = armor.name.ToString();

                // Integer division gives whole batches: 25 fragments at 10 each gives 2. Fewer
                // than 10 gives 0, and then upClick and maxClick return at once, so the quantity
                // stays 1.
                maxNumber_ = item.number / armorDebris.consumeNumber;
                break;
            case ClassType.ConsumeItemDebris:
                var consumeItemDebris = item_ as ConsumeItemDebris;
                compositeNumberText_.text = consumeItemDebris.consumeNumber.ToString();
                costMoneyText_.text = consumeItemDebris.consumeMoney.ToString();

                // The result name comes from the entity the fragment converts into; if
                // conversionItemType matches neither checked value, itemNameText_ keeps its
                // earlier text.
                if (consumeItemDebris.conversionItemType == 26)
                {
                    var jersey = CCEntityFactory.create<AssistantJersey>(consumeItemDebris.conversionItemId);
                    itemNameText_.text = jersey.name.ToString();
                }
                if (consumeItemDebris.conversionItemType == 22)
                {
                    var conItem = CCEntityFactory.create<ConsumeItem>(consumeItemDebris.conversionItemId);
                    itemNameText_.text = conItem.name.ToString();
                }

                maxNumber_ = item.number / consumeItemDebris.consumeNumber;
                // Consume-item fragments are also capped by playNumber: 40 fragments at 5 each
                // with playNumber 3 gives maxNumber_ 3 rather than 8.
                if (maxNumber_ > consumeItemDebris.playNumber)
                {
                    maxNumber_ = consumeItemDebris.playNumber;
                }
                break;
            case ClassType.DesignScrollDebris:
                var designScrollDebris = item_ as DesignScrollDebris;
                compositeNumberText_.text = designScrollDebris.consumeNumber.ToString();
                costMoneyText_.text = designScrollDebris.consumeMoney.ToString();

                var scroll = CCEntityFactory.create<DesignScroll>(item_.id);
                itemNameText_.text = scroll.name.ToString();

                maxNumber_ = item.number / designScrollDebris.consumeNumber;
                break;
        }

        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);           //品质
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);                            //图片
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);          //image图片

        count_.text = item.number.ToString();                                                           //合成数量
        // Shows the reset quantity of 1, while costMoneyText_ still holds the one-batch cost until
        // changeNumber multiplies it.
        compositeTotalCount_.text = compositeNumber_.ToString();
    }

    //修改金币数量
    private void changeNumber()
    {
        // Cost is consumeMoney times the chosen quantity, so 50 coins at quantity 3 shows 150.
        // compositeClick later parses this text as the amount to pay, so it must stay a plain
        // integer.
        userHaveNumberText_.text = item_.number.ToString();               //碎片拥有数量
        switch (item_.type)
        {
            case ClassType.ArmorDebris:
                var armorDebris = item_ as ArmorDebris;
                costMoneyText_.text = (armorDebris.consumeMoney * compositeNumber_).ToString();   //碎片合成消耗金币
                break;
            case ClassType.ConsumeItemDebris:
                var consumeItemDebris = item_ as ConsumeItemDebris;
                costMoneyText_.text = (consumeItemDebris.consumeMoney * compositeNumber_).ToString();   //碎片合成消耗金币
                break;
            case ClassType.DesignScrollDebris:
                var designScrollDebris = item_ as DesignScrollDebris;
                costMoneyText_.text = (designScrollDebris.consumeMoney * compositeNumber_).ToString();   //碎片合成消耗金币
                break;
        }

        compositeTotalCount_.text = compositeNumber_.ToString();
    }

    //数量自加
    protected void upClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Stops at maxNumber_; the click sound plays even when the quantity cannot change.
        if (compositeNumber_ >= maxNumber_)
            return;

        compositeNumber_++;
        changeNumber();
    }

    //数量自减
    protected void downClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (compositeNumber_ == 1)
            return;

        compositeNumber_--;
        changeNumber();
    }

    //最大值
    protected void maxClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Jumps straight to maxNumber_; when maxNumber_ is at or below the current quantity, such
        // as 0, the quantity is left as it is.
        if (compositeNumber_ >= maxNumber_)
            return;

        compositeNumber_ = maxNumber_;
        changeNumber();
    }

    //合成
    protected void compositeClick()
    {
        //钱不足
        if (!GM.current.playerClub.canPay(ClassType.Money, Convert.ToInt32(costMoneyText_.text)))
        {
            //如果等级到达12级直接弹出点金手
            if (GM.current.playerClub.level >= 12)
            {
                // Coins are checked against the number shown in costMoneyText_, so the amount is
                // whatever loadData or changeNumber wrote last. At level 12 or above the player
                // gets the CurrencyNotEnough board instead of a short message.
                var currencyNotEnough = CMM.current.ui.show<CurrencyNotEnough>();
                currencyNotEnough.loadData(ClassType.Money, string.Format(l.localize("金币不足(需要{0}金币), 无法合成！使用点金手？"), Convert.ToInt32(costMoneyText_.text)));
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("金币不足(需要{0}金币), 无法合成！"), Convert.ToInt32(costMoneyText_.text)), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");

            return;
        }

        // Owned fragments are compared with the per-batch requirement in compositeNumberText_, a
        // value changeNumber never multiplies by the quantity.
        if (item_.number < Convert.ToInt32(compositeNumberText_.text))
        {
            CMM.current.ui.showSingletonMessage(l.localize("碎片不足！"), 1.5f);
            return;
        }

        StartCoroutine(OnComposite());
    }

    protected IEnumerator OnComposite()
    {
        if (item_ == null)
        {
            yield break;
        }

        // Consume-item fragments use a separate conversion request whose reply carries an
        // itemGroup for the confirm board. The other fragment types share ItemCompositeWrapper,
        // which also sends the item type.
        if(item_.type == ClassType.ConsumeItemDebris)
        {
            var consumeItemDebrisConversion = new ConsumeItemDebrisConversionWrapper();
            consumeItemDebrisConversion.itemId = item_.id;
            consumeItemDebrisConversion.itemNumber = compositeNumber_;
            yield return StartCoroutine(consumeItemDebrisConversion.sync());
            // On a server error the coroutine stops before syncToMemory, so local data is not
            // updated and the panel stays open.
            if (consumeItemDebrisConversion.hasServerError)
            {
                yield break;
            }
            consumeItemDebrisConversion.syncToMemory();

            //打开弹窗
            var board = CMM.current.ui.show<CommonConfirmBoard>();
            // The board's loading coroutine is started but not awaited, so the sound and the close
            // follow at once.
            StartCoroutine(board.loadData(consumeItemDebrisConversion.itemGroup));

            consumeItemDebrisConversion = null;
        }
        else
        {
            var itemComposite = new ItemCompositeWrapper();
            itemComposite.itemType = item_.type;
            itemComposite.itemId = item_.id;
            itemComposite.itemNumber = compositeNumber_;
            yield return StartCoroutine(itemComposite.sync());
            if (itemComposite.hasServerError)
            {
                yield break;
            }
            itemComposite.syncToMemory();
            itemComposite = null;
        }

        CMM.current.playSoundEffect("Audio/itemCompose");

        UIExtend.CCClose(transform, true);
    }
}

#endregion
