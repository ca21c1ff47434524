/*
 * Lets the player buy scout tickets with diamonds. Start wires the four buttons and then calls
 * loadData, which reads the ConsumeItem with id 701 for the per-purchase limit and unit price and
 * fills every label and icon. The up, down and max buttons keep buyNumber_ within the cap and
 * refresh the amount and cost labels through changeNumber. A purchase asks for confirmation first;
 * OnBuy then sends the amount to the server, syncs the result into memory and reloads the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 球探兑换
/// </summary>
public class ScoutExchangeBoard : CCMaskBehaviour
{
    private int buyNumber_ = 1;//购买球探卷的个数
    [SerializeField] protected Text buyNumberText_;
    [SerializeField] protected Text userHaveNumberText_;
    [SerializeField] protected Text itemNameText_;
    [SerializeField] protected Text itemMemoText_;
    [SerializeField] private Text maxText_;
    [SerializeField] private Text costNumText_;
    [SerializeField] protected Text buyNumText_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text count_;
    [SerializeField] protected Image fetterImage_;
    [SerializeField] protected Button buyButton_;
    [SerializeField] protected Button upButton_;
    [SerializeField] protected Button downButton_;
    [SerializeField] protected Button maxButton_;

    /// <summary>
    /// Per-purchase cap, taken from the item's useLimit in loadData; upClick and maxClick never go
    /// above it.
    /// </summary>
    private int maxNumber_;
    /// <summary>
    /// Diamond price of one ticket, read from effectId1; every shown cost is buyNumber_ times this
    /// value.
    /// </summary>
    private int costDiamond;
    /// <summary>
    /// Set while a purchase request is running so another confirm does not start a second request.
    /// </summary>
    private bool isClicked;
    void Start()
    {
        buyButton_.onClick.AddListener(buyClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        // loadData runs after the listeners are attached and sets maxNumber_ and costDiamond,
        // which the click handlers depend on.
        loadData();
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    public void loadData()
    {
        fetterImage_.gameObject.SetActive(false);
        // Clamps a negative ticket count to zero before it feeds the default purchase amount.
        GM.current.playerClub.scoutTicket = GM.current.playerClub.scoutTicket > 0 ? GM.current.playerClub.scoutTicket : 0; ;
        ConsumeItem consumeItem = CCEntityFactory.create<ConsumeItem>(701);
        maxNumber_ = consumeItem.useLimit;
        // The default amount tops the player up to the cap: with a cap of 10 and 3 tickets held it
        // is 7; holding 10 or more gives the full 10.
        if (GM.current.playerClub.scoutTicket < maxNumber_)
        {
            buyNumber_ = maxNumber_ - GM.current.playerClub.scoutTicket;
        }
        else
            buyNumber_ = maxNumber_;
        buyNumberText_.text = buyNumber_.ToString();
        buyNumText_.text = buyNumber_.ToString();
        userHaveNumberText_.text = GM.current.playerClub.scoutTicket.ToString();
        itemNameText_.text = consumeItem.name;
        itemMemoText_.text = consumeItem.memo;
        maxText_.text = string.Format(l.localize("单次最大购买数量{0}个"),consumeItem.useLimit);
        costDiamond = consumeItem.effectId1;
        costNumText_.text = (buyNumber_ * costDiamond).ToString();
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, consumeItem.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(consumeItem.type, consumeItem.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, consumeItem.qualityId);
        count_.text = "X" + GM.current.playerClub.scoutTicket.ToString();
    }
    /// <summary>
    /// 购买
    /// </summary>
    /// <returns></returns>
    protected void buyClick()
    {
        // The confirm text shows the total diamonds and ticket count; the purchase only starts
        // from the OnConfirm callback.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format("确定用{0} <sprite=Currency/Currency5 size=25/> 钻石\n购买{1} <sprite=ConsumeItem/ConsumeItem701 size=25/> 球探卷", buyNumber_ * costDiamond, buyNumber_), "").OnConfirm = () => { StartCoroutine(OnBuy()); };
    }
    protected void upClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (buyNumber_ >= maxNumber_)
            return;
        buyNumber_++;
        changeNumber();
    }
    protected void downClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (buyNumber_ <= 1)
            return;
        buyNumber_--;
        changeNumber();
    }
    protected void maxClick()
    {
        buyNumber_ = maxNumber_;
        changeNumber();
    }
    private void changeNumber()
    {
        buyNumberText_.text = buyNumber_.ToString();
        buyNumText_.text = buyNumber_.ToString();
        costNumText_.text = (buyNumber_ * costDiamond).ToString();
    }

    protected IEnumerator OnBuy()
    {
        if (isClicked)
            yield break;
        isClicked = true;
        //调用接口
        diamondBuyScoutTicketWrapper talentResetWrapper = new diamondBuyScoutTicketWrapper();
        talentResetWrapper.conversionNumber = buyNumber_;
        yield return StartCoroutine(talentResetWrapper.sync());
        if (talentResetWrapper.hasServerError)
            yield break;

        talentResetWrapper.syncToMemory();
        // The local ticket count is kept only if the synced ticket item's number is positive;
        // otherwise it is set to zero.
        GM.current.playerClub.scoutTicket = GM.current.playerClub.getScoutTicketItem().number > 0 ? GM.current.playerClub.scoutTicket : 0; ;
        isClicked = false;
        // Reloading recomputes the default amount from the new ticket count and refreshes every
        // label.
        loadData();
    }

}
