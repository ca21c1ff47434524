/*
 * Lets the player choose how many of a package item to open and sends the open request to the
 * server. loadData fills the item's texts and sprites and sets the upper limit. The up and down
 * buttons step sellNumber_ by one, and max jumps to the limit; each refreshes the count and the
 * price times count through changeNumber. OnOpen sends the count and syncs the reply. It then
 * shows a reward board or a tip and destroys the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 包裹开启确认界面
/// </summary>
public class PackageOpenNumConfirm : CCMaskBehaviour
{
    [SerializeField] protected Text menoText_;
    [SerializeField] protected Text openNumText_;
    [SerializeField] protected Text userHaveNumberText_;
    [SerializeField] protected Text itemNameText_;
    [SerializeField] protected Text receiveMoneyText_;
    [SerializeField] protected Button openButton_;
    [SerializeField] protected Button upButton_;
    [SerializeField] protected Button downButton_;
    [SerializeField] protected Button maxButton_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text count_;

    protected Item item_;
    private int sellNumber_ = 1;
    /// <summary>
    /// Upper bound for the open count: the owned number capped at 50. For example, owning 120 gives
    /// 50, and owning 7 gives 7.
    /// </summary>
    private int maxNumber_;
    void Awake()
    {
        openButton_.onClick.AddListener(openClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        // The max button is hidden, but loadData still calls maxClick, so the count starts at the
        // limit.
        this.maxButton_.gameObject.SetActive(false);
    }

    public void loadData(Item item)
    {
        item_ = item;  
        sellNumber_ = 1;
        maxNumber_ = item.number < 50 ? item.number : 50;
        openNumText_.text = sellNumber_.ToString();
        menoText_.text = item.memo;
        userHaveNumberText_.text = item.number.ToString();
        itemNameText_.text = item.name;
        receiveMoneyText_.text = (item.price * sellNumber_).ToString();
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();

        switch (item.type)
        {
            case ClassType.ArmorDebris:
            case ClassType.CardSoulStone:
            case ClassType.ConsumeItemDebris:
            case ClassType.DesignScrollDebris:
                debirsAvatar_.gameObject.SetActive(true);
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                break;
        }
        // This overrides the count of 1 set above. The panel therefore opens showing the limit and
        // its price total, and the click sound plays.
        maxClick();

    }



    private void changeNumber()
    {
        openNumText_.text = sellNumber_.ToString();
        receiveMoneyText_.text = (item_.price * sellNumber_).ToString();
    }

    protected void openClick()
    {
        StartCoroutine(OnOpen());
    }

    protected void upClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Up stops at maxNumber_, and down stops when the count is 1.
        if (sellNumber_ >= maxNumber_) return;
        ++sellNumber_;
        changeNumber();
    }

    protected void downClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (sellNumber_ == 1) return;
        --sellNumber_;
        changeNumber();
    }

    protected void maxClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        sellNumber_ = maxNumber_;
        changeNumber();
    }
    /// <summary>
    /// Blocks a second request while one is in flight. It is reset on a server error so the player
    /// can try again.
    /// </summary>
    private bool isClicked = false;
    protected IEnumerator OnOpen()
    {
        if (item_ == null) yield break;
        if (isClicked) yield break;
        isClicked = true;
        var wrapper = new JerseyWrapper();
        // The request goes through JerseyWrapper with goodsType 100, the item id and the chosen
        // count.
        wrapper.goodsType = 100;
        wrapper.itemId = item_.id;
        wrapper.number = sellNumber_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            isClicked = false;
            yield break;
        }
        // 同步到内存
        wrapper.syncToMemory();

        // Item 1808 gets a fixed tip instead of the reward board built from the returned item
        // group string.
        if (item_.id != 1808)
        {
            var board = CMM.current.ui.show<CommonConfirmBoard>();
            StartCoroutine(board.loadData(wrapper.itemGroupStr));
        }
        else
        {
            CMM.current.ui.show<TipsBoard>("Prefabs/UI/DynamicReading/", "所有球员升级成功");
        }

        isClicked = false;
        DestroyImmediate(this.transform.gameObject);
    }
}
