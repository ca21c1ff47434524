/*
 * One armor slot of a card. It shows the armor worn for a given type, or a "not wearing" marker. A
 * click opens either the armor list filtered to that type or the info board for the worn armor.
 * startWearing and startUnsnatch change the slot visuals at once; a coroutine then waits, shows
 * one floating text per line of the armor's attribute text over the card, and finally refreshes
 * the parent board's ability display. Any non-zero old ability is passed on to the board before
 * that refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeArmorUI : CCButtonClickBehaviour {
    [SerializeField]
    private FreeArmorItem freeArmorItem_;
    [SerializeField]
    private RectTransform rectNoWearing_;

    private Card card_;
    private int armorIndex_;

    private BallerInfoBoard ballerInfoBoard_;
    private FreeArmor realFreeArmor;

    private Int32 oldAbility_ = 0;


    /// <summary>
    /// 设置父级
    /// </summary>
    /// <param name="ballerInfoBoard">父级面板</param>
    public void SetParent(BallerInfoBoard ballerInfoBoard) {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="card">BallerItem</param>
    /// <param name="armorIndex">该值属于FreeArmorType=(int)type</param>
    public void loadData(Card card, int armorIndex) {
        // Returns before any field is set, so an inactive parent keeps the previous card and armor
        // index.
        if (!transform.parent.gameObject.activeSelf) {
            return;
        }
        card_ = card;
        armorIndex_ = armorIndex;

        realFreeArmor = card.getFreeArmorItem(armorIndex);
        // The marker and the armor item are shown in turn, never both at once.
        rectNoWearing_.gameObject.SetActive(realFreeArmor == null);
        freeArmorItem_.gameObject.SetActive(realFreeArmor != null);
        if (realFreeArmor != null) {
            freeArmorItem_.loadData(card_, realFreeArmor, false);
        }
        //贵宾卡上阵隐藏叹号
        if (GM.current.playerClub.isRentCardId(card.id)) {
            rectNoWearing_.gameObject.SetActive(false);
        }
    }

    protected override System.Collections.IEnumerator SyncClick() {
        // An empty slot opens the armor list for this slot's type; a filled slot opens the info
        // board for the worn armor.
        if (realFreeArmor == null) {
            ballerInfoBoard_.ballerFreeArmorsBoard_.ShowByType(armorIndex_);
        }
        else {
            FreeArmorInfoBoard freeArmorInfoBoard = CMM.current.ui.showScale<FreeArmorInfoBoard>(ballerInfoBoard_.gameObject.transform);
            freeArmorInfoBoard.SetParent(ballerInfoBoard_);
            freeArmorInfoBoard.loadData(realFreeArmor, card_, OpenFreeArmorInfoPos.Card);
        }
        yield return null;
    }

    /// <summary>
    /// A value of 0 means "none": both animations pass it to the board only when it is non-zero.
    /// </summary>
    public void setOldAbility(Int32 oldAbility) {
        oldAbility_ = oldAbility;
    }

    //穿
    public void startWearing(FreeArmor freeArmor) {
        rectNoWearing_.gameObject.SetActive(false);
        realFreeArmor = freeArmor;
        freeArmorItem_.gameObject.SetActive(true);
        freeArmorItem_.loadData(card_, realFreeArmor, false);

        CMM.current.ui.show<ArmorFX>(transform);
        StartCoroutine(wearingAnimation(0.5f));
    }

    IEnumerator wearingAnimation(float d) {
        yield return new WaitForSeconds(d);
        var ballerInfoBoard = UIExtend.CCFindInParents<BallerInfoBoard>(transform);
        var cardAnchor = ballerInfoBoard.cardRectTrans;
        // Each line of the attribute text becomes its own floating number, 0.5 s apart. With two
        // lines, the first delay plus two waits makes about 1.5 s before the refresh.
        var args = realFreeArmor.getFriendlyAttributeText().Split(new char[] { '\n' });
        for (int i = 0; i < args.Length; i++) {
            var t = CMM.current.ui.show<NumberFX>(cardAnchor);
            t.text = args[i];
            yield return new WaitForSeconds(0.5f);
        }

        if (oldAbility_ != 0) {
            ballerInfoBoard.setOldAbility(oldAbility_);
        }
        ballerInfoBoard.RefreshAbilityShow();
    }

    //脱
    public void startUnsnatch() {
        rectNoWearing_.gameObject.SetActive(true);
        freeArmorItem_.gameObject.SetActive(false);
        StartCoroutine(unsnatchAnimation(0.5f));
    }

    IEnumerator unsnatchAnimation(float d) {
        yield return new WaitForSeconds(d);
        var ballerInfoBoard = UIExtend.CCFindInParents<BallerInfoBoard>(transform);
        var cardAnchor = ballerInfoBoard.cardRectTrans;
        var args = realFreeArmor.getFriendlyAttributeText().Split(new char[] { '\n' });

        for (int i = 0; i < args.Length; i++) {
            var t = CMM.current.ui.show<NumberDownFX>(cardAnchor);
            // Turns gains into losses for display; for example, "ATK+5" is shown as "ATK-5".
            t.text = args[i].Replace("+", "-");
            yield return new WaitForSeconds(0.5f);
        }

        // Cleared only here, after its text has been read, so until this coroutine ends the slot
        // still counts as wearing the armor when clicked.
        realFreeArmor = null;

        if (oldAbility_ != 0) {
            ballerInfoBoard.setOldAbility(oldAbility_);
        }
        ballerInfoBoard.RefreshAbilityShow();
    }
}
