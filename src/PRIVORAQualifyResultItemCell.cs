/*
 * Displays one prop in the qualifying prop panel: its icons, price, memo, and how many the player
 * holds, found in the club's coreGamePror list by goods type and id. A held prop selects itself on
 * the board when loaded; clicking a prop that is not held shows a message instead. The exchange
 * path checks diamonds, asks for confirmation, sends the exchange, and reloads the cell.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyResultItemCell : MonoBehaviour {
    [SerializeField] protected Image qualityAvatar_; // 物品品质图标
    [SerializeField] protected Image itemAvatar_; // 物品图片
    [SerializeField] protected Text numberTxt; // 物品数量
    [SerializeField] protected Text diamondTxt; // 物品钻石价格
    [SerializeField] protected Text memoTxt; // 物品备注（名称）
    [SerializeField] protected Button itemButton_; // 物品展示点击
    [SerializeField] protected Button addButton_; // 兑换按钮
    [SerializeField] protected Image selectAvatar_;

    private PRIVORAQualifyResultItemBorad board_;

    private PRIVORACoreGameProp privoRaCoreGameProp_;

    void Start() {
        itemButton_.onClick.AddListener(itemClick);
        addButton_.onClick.AddListener(addClick);
    }

    public void loadData(PRIVORACoreGameProp privoRaCoreGameProp, PRIVORAQualifyResultItemBorad board) {
        glow.SetActive(false);
        addButton_.gameObject.SetActive(false);
        privoRaCoreGameProp_ = privoRaCoreGameProp;
        board_ = board;
        qualityAvatar_.gameObject.SetActive(true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, privoRaCoreGameProp.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(privoRaCoreGameProp.type, privoRaCoreGameProp.resId);

        // Matches on both propType and itemId; no match, or a count of zero or less, shows 0 and
        // counts as not held.
        var row = DFCGM.current.PRIVORAPlayerClub.coreGamePror
            .FirstOrDefault(a => a.propType == privoRaCoreGameProp.goodsType && a.itemId == privoRaCoreGameProp.id);
        numberTxt.text = row != null && row.itemNumber > 0 ? row.itemNumber.ToString() : "0";
        diamondTxt.text = privoRaCoreGameProp.price.ToString();
        memoTxt.text = privoRaCoreGameProp.memo;
        
        if (row != null && row.itemNumber > 0) {
            isHava = true;
            // The board creates cells in descending id order, so the last held cell loaded, the
            // one with the lowest id, ends up selected. This call also plays the click sound once
            // per held cell.
            itemClick();
            glow.SetActive(true);
        }
        else {
            selectAvatar_.gameObject.SetActive(false);
            isHava = false;
            glow.SetActive(false);
        }


    }

    /// <summary>
    /// Overwritten by every loadData call before a click can read it.
    /// </summary>
    private bool isHava = true;
    public void SetBgImg(int index) {
        // The highlight shows only on the cell whose prop id equals the board's selected id.
        selectAvatar_.gameObject.SetActive(privoRaCoreGameProp_.id == index);
    }

    [SerializeField] protected GameObject glow;

    private void itemClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isHava) {
            board_.loadItemInfo(privoRaCoreGameProp_.id);
        }
        else {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("还未拥有物品，物品可通过彩蛋开启获得"), 1.5f);
        }
    }

    private void addClick() {
        // When diamonds fall short, the currency panel opens and no request is sent.
        if (privoRaCoreGameProp_.price > DFCGM.current.PRIVORAPlayerClub.diamond) {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/")
                .loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
            return;
        }

        string cont =  string.Format(DFCI.DFClocalize("是否使用{0}<sprite=PRIVORACurrency/PRIVORACurrency5 size=25/> 钻石兑换1个{1}"),
            privoRaCoreGameProp_.price, privoRaCoreGameProp_.name);
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", cont, "").OnConfirm = delegate {
            StartCoroutine(IEaddClick());
        };
    }

    private IEnumerator IEaddClick() {
        PRIVORAExchangePropWrapper privoraExchangePropWrapper = new PRIVORAExchangePropWrapper();
        privoraExchangePropWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        privoraExchangePropWrapper.itemId = privoRaCoreGameProp_.id;
        yield return StartCoroutine(privoraExchangePropWrapper.sync());
        if (privoraExchangePropWrapper.hasServerError) {
            // On a server error the cell keeps its old data.
            yield break;
        }

        privoraExchangePropWrapper.syncToMemory();
        // Reloading rereads the count just synced to memory, so a newly held prop becomes
        // selectable and selects itself.
        loadData(privoRaCoreGameProp_, board_);
    }
}
