/*
 * Shows a quantity dialog for a consumable package item and sends the chosen open or use request.
 * loadData fills the labels and icons from the item, caps the count the player can pick, sets the
 * button and tip texts from desc_ by the item's good type, and preselects the maximum. The up,
 * down and max buttons move sellNumber_, and changeNumber redraws the count and total price after
 * each move. The open button starts OnOpen or OnUse depending on the good type. Both are guarded
 * by isClicked, wait for the server call, show a result board on success and then destroy this
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 老二级界面确认框
/// </summary>
public class PRIVORAPackageOpenNumConfirm : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text menoText_;           //物品描述
    [SerializeField]
    protected Text openNumText_;//打开的数量
    [SerializeField]
    protected Text userHaveNumberText_;//拥有的数量
    [SerializeField]
    protected Text itemNameText_;//物品名称
    [SerializeField]
    protected Text receiveMoneyText_;//回收金额
    [SerializeField]
    protected Button openButton_;//打开按钮
    [SerializeField]
    protected Button upButton_;//+按钮
    [SerializeField]
    protected Button downButton_;//-按钮
    [SerializeField]
    protected Button maxButton_;//最大按钮
    [SerializeField]
    protected Image qualityAvatar_;//品质图标
    [SerializeField]
    protected Image itemAvatar_;//图片
    [SerializeField]
    protected Image debirsAvatar_;//碎片图标
    [SerializeField]
    protected Text count_;//数量
    [SerializeField]
    protected Text selectText_;//按钮名称
    [SerializeField]
    protected Text Tip_;//提示文本

    /// <summary>
    /// desc_ must hold at least four entries: 0 and 1 are the choice and tip texts for SignPackage,
    /// and 2 and 3 are the same texts for CoachOffer.
    /// </summary>
    [SerializeField]
    protected string[] desc_;//多语言

    protected PRIVORAItem item_;
    /// <summary>
    /// Read from the item's goodsType in loadData; it decides the texts shown and which request
    /// openClick starts.
    /// </summary>
    private PRIVORAItemGoodType goodType_;
    /// <summary>
    /// Upper bound for sellNumber_: the smaller of the owned count and 50.
    /// </summary>
    private int maxNumber_;
    /// <summary>
    /// Count the player will open; loadData resets it to 1 and then raises it to maxNumber_ through
    /// maxClick.
    /// </summary>
    private int sellNumber_ = 1;

    /// <summary>
    /// Set while a request coroutine runs, so repeated clicks during the wait send no second
    /// request.
    /// </summary>
    private bool isClicked;
    /// <summary>
    /// Only listeners are wired here. maxButton_ is hidden, so the maximum is applied only through
    /// loadData's own call to maxClick.
    /// </summary>
    void Awake()
    {
        openButton_.onClick.AddListener(openClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        maxButton_.gameObject.SetActive(false);

    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    /// <param name="item">物品</param>
    public void loadData(PRIVORAItem item)
    {
        item_ = item;
        sellNumber_ = 1;
        // Caps the selection at 50: owning 120 gives 50, and owning 7 gives 7.
        maxNumber_ = item.number < 50 ? item.number : 50;
        openNumText_.text = sellNumber_.ToString();
        menoText_.text = item.memo;
        userHaveNumberText_.text = item.number.ToString();
        itemNameText_.text = item.name;
        // Price times count, so with price 20 the label reads 20 until maxClick redraws it for the
        // larger count.
        receiveMoneyText_.text = (item.price * sellNumber_).ToString();
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();
        // The fragment overlay is shown only for the four debris and soul stone types.
        switch (item.type)
        {
            case PRIVORAClassType.PRIVORAArmorDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORADesignScrollDebris:
                debirsAvatar_.gameObject.SetActive(true);
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                break;
        }

        // This cast throws if the item is not a PRIVORAConsumeItem, so only consumable items may be
        // passed in.
        goodType_ = (PRIVORAItemGoodType)((PRIVORAConsumeItem)item_).goodsType;

        // Only SignPackage and CoachOffer set texts here; CaiDan and other types keep the labels
        // from the prefab.
        if (goodType_ == PRIVORAItemGoodType.SignPackage)
        {
            openButton_.GetComponentInChildren<Text>().text = "打开";
            selectText_.text = desc_[0];
            Tip_.text = desc_[1];
        }
        else if (goodType_ == PRIVORAItemGoodType.CoachOffer)
        {
            openButton_.GetComponentInChildren<Text>().text = "使用";
            selectText_.text = desc_[2];
            Tip_.text = desc_[3];
        }
        // Selects the maximum at once, so the dialog opens showing maxNumber_ and its total price,
        // and the button sound plays.
        maxClick();
    }
    /// <summary>
    /// 改变物品数量
    /// </summary>
    private void changeNumber()
    {
        // Shared by the up, down and max buttons so that the count label and the total price
        // always match.
        openNumText_.text = sellNumber_.ToString();
        receiveMoneyText_.text = (item_.price * sellNumber_).ToString();
    }
    /// <summary>
    /// 打开包
    /// </summary>
    protected void openClick()
    {
        // These two good types send an open request; a CoachOffer click starts OnUse instead.
        if (goodType_ == PRIVORAItemGoodType.SignPackage || goodType_ == PRIVORAItemGoodType.CaiDan)//封装包
        {
            StartCoroutine(OnOpen());
        }
        else if (goodType_ == PRIVORAItemGoodType.CoachOffer)
        {
            StartCoroutine(OnUse());
        }
    }
    /// <summary>
    /// 加一
    /// </summary>
    protected void upClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // With maxNumber_ 7 and a count of 7, the click plays the sound but changes nothing.
        if (sellNumber_ >= maxNumber_)
            return;
        sellNumber_++;
        changeNumber();
    }
    /// <summary>
    /// 减一
    /// </summary>
    protected void downClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The count never drops below 1 through this button.
        if (sellNumber_ == 1)
            return;
        sellNumber_--;
        changeNumber();
    }
    /// <summary>
    /// 最大值
    /// </summary>
    protected void maxClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        sellNumber_ = maxNumber_;
        changeNumber();
    }

    /// <summary>
    /// Sends goodType_, the item id and sellNumber_. On a server error it clears isClicked so the
    /// player can retry while the dialog is still open.
    /// </summary>
    protected IEnumerator OnOpen()
    {
        if (item_ == null)
            yield break;
        if (isClicked)
            yield break;
        isClicked = true;
        var packOpenSingleAPICall = new PRIVORAJerseyWrapper();
        packOpenSingleAPICall.goodsType = (int)goodType_;
        packOpenSingleAPICall.itemId = item_.id;
        packOpenSingleAPICall.number = sellNumber_;
        // Waits for the server round trip before any result is read.
        yield return StartCoroutine(packOpenSingleAPICall.sync());
        if (packOpenSingleAPICall.hasServerError)
        {
            isClicked = false;
            yield break;
        }

        //获取服务器数据
        packOpenSingleAPICall.syncToMemory();
        // Item id 1808 shows a fixed success message instead of the item group board; any other id
        // shows the rewards from itemGroupStr.
        if (item_.id != 1808)
        {
            var board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
            board.setIsPlay(false);
            StartCoroutine(board.loadData(packOpenSingleAPICall.itemGroupStr));
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", "所有球员升级成功", "");
        }
        isClicked = false;
        // The dialog is destroyed right after success, so opening it again needs a fresh instance
        // and a new loadData call.
        DestroyImmediate(transform.gameObject);
        yield break;
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    protected IEnumerator OnUse()
    {
        // Sends only the item id; the chosen count is not part of this request.
        if (item_ == null)
            yield break;
        if (isClicked)
            yield break;
        isClicked = true;
        var packOpenSingleAPICall = new PRIVORACoachComposeWrapper();
        packOpenSingleAPICall.itemId = item_.id;
        yield return StartCoroutine(packOpenSingleAPICall.sync());
        if (packOpenSingleAPICall.hasServerError)
        {
            isClicked = false;
            yield break;
        }

        //获取服务器数据
        packOpenSingleAPICall.syncToMemory();
        var board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        board.setIsPlay(false);
        // Unlike OnOpen, this passes itemGroup rather than itemGroupStr to the board.
        StartCoroutine(board.loadData(packOpenSingleAPICall.itemGroup));
        isClicked = false;
        DestroyImmediate(transform.gameObject);
        yield break;
    }
}
