/*
 * Shows a leaf item's drops. Up to three stage slots come from the item's outCome1..outCome3
 * values; otherwise outCome1's memo or a "no drop" text is shown. For card soul stones it also
 * shows the count held against the count needed. The view reloads each time the player club fires
 * its listeners, which are registered in Start and removed in OnDestroy. A debug button sends a GM
 * command to add 100 of the item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PRIVORAItemOutputs : MonoBehaviour {
    [SerializeField]
    private PRIVORAItemComposeDisplayItem currentComposeDisplayItem_;
    [SerializeField]
    private RectTransform outcomes_;
    [SerializeField]
    private Button debugGetButton_;
    [SerializeField]
    private Text debrisText_;
    [SerializeField]
    private Text otherOutcome_;

    private PRIVORAItem item_;

    void Start() {
        debugGetButton_.onClick.AddListener(debugClick);
        if (DFCGM.current.PRIVORAPlayerClub != null) {
            DFCGM.current.PRIVORAPlayerClub.addEventListener(reload);
        }
    }
    void OnDestroy() {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(reload);
        }
    }

    void OnEnable() {
        // Nothing has been loaded before the first loadData, so item_ null skips this. When the
        // elite flag is set, the club's listeners are fired and the view reloads again directly.
        if (item_ != null && DFCGM.current.PRIVORAPlayerClub.flagOfEliteEnterGame) {
            DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
            reload();
        }
    }
    private void reload() {
        loadData(item_);
    }
    /// <summary>
    /// 加载道具的输出的数据
    /// </summary>
    /// <param name="item">Item.</param>
    public void loadData(PRIVORAItem item) {
        item_ = item;
        currentComposeDisplayItem_.loadData(item);
        bool isCareer = false;
        // Slot i - 1 shows outCome{i}, so outcomes_ needs at least three children. A slot appears
        // only for a normal or elite small stage whose careerSmall is not null.
        for (int i = 1; i <= 3; i++) {
            var oc = item.getValue<PRIVORAOutCome>("outCome" + i);
            var displayItem = outcomes_.GetChild(i - 1).GetComponent<PRIVORAItemOutCome>();
            if (oc != null && (oc.levelType == PRIVORAOutComeType.PRIVORACareerSmall || oc.levelType == PRIVORAOutComeType.HardCareerSmall) && oc.careerSmall != null) {
                isCareer = true;
                displayItem.gameObject.SetActive(true);
                displayItem.loadData(oc);
            }
            else
                displayItem.gameObject.SetActive(false);
        }
        // If any stage slot is shown, the memo text is hidden. Otherwise the text comes from
        // outCome1 even when outCome2 or outCome3 exists.
        if (isCareer) {
            otherOutcome_.gameObject.SetActive(false);
        }
        else {
            otherOutcome_.gameObject.SetActive(true);
            if (item.outCome1 != null) {
                otherOutcome_.text = item.outCome1.memo;
            }
            else {
                otherOutcome_.text = l.localize("暂无掉落");
            }
        }
        if (item_.type == PRIVORAClassType.PRIVORACardSoulStone) {
            var card = DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault(a => a.id == item.id);
            // An owned card supplies its current star level. An unowned card falls back to the
            // source definition's beginStar. Ability is computed from whichever card was used.
            int star = 0;
            int ability = 0;
            if (card != null) {
                star = card.star;
                ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);
            }
            else {//当没有该卡的时候使用原始数值
                var c = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == item.id);
                star = c.beginStar;
                ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(c, false);
            }
            // The count appears only below 5 stars; at 5 or more the text is hidden.
            if (star < 5) {//进化碎片
                debrisText_.gameObject.SetActive(true);
                var value = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.type == PRIVORAClassType.PRIVORACardSoulStone && a.id == item.id);
                var call = value == null ? 0 : value.number;
                // The requirement row is matched on both ability level and star level.
                // callSoulStoneCount is used when the card is not owned, and soulStoneCount
                // replaces it when it is.
                int callS = PRIVORAEntityFactory.createBySource<PRIVORACardStarEvolution>().Where(a => a.FIFAAbilityLevel == ability)
                    .FirstOrDefault(a => a.starLevel == star).callSoulStoneCount;//需求

                if (card != null) {
                    callS = PRIVORAEntityFactory.createBySource<PRIVORACardStarEvolution>().Where(a => a.FIFAAbilityLevel == ability)
                        .FirstOrDefault(a => a.starLevel == star).soulStoneCount;
                }
                // Example: holding 12 against a need of 20 gives "(12/20)" with 12 in red. Holding
                // 25 against 20 gives "(25/20)" with no colour.
                if (call >= callS) {
                    debrisText_.text = string.Format("({0}/{1})", call, callS);
                }
                else {
                    debrisText_.text = string.Format("(<color=#cc0000>{0}</color>/{1})", call, callS);
                }
            }
            else {
                debrisText_.gameObject.SetActive(false);
            }
        }
        else
            debrisText_.gameObject.SetActive(false);

        // The debug button's second child shows the item id in brackets, for example "[1003]".
        debugGetButton_.transform.GetChild(1).GetComponent<Text>().text = string.Format("[{0}]", item_.id);
    }

    private void debugClick() {

        // addarmor is the default for every type not matched below.
        string command = "addarmor";
        if (item_.type == PRIVORAClassType.PRIVORAArmorDebris) {
            command = "addarmordebris";
        }
        else if (item_.type == PRIVORAClassType.PRIVORADesignScroll) {
            command = "adddesignscroll";
        }
        else if (item_.type == PRIVORAClassType.PRIVORADesignScrollDebris) {
            command = "adddesignscrolldebris";
        }
        else if (item_.type == PRIVORAClassType.PRIVORACardSoulStone) {
            command = "addcardsoulstone";
        }
        // Example: a card soul stone with id 1003 sends "addcardsoulstone 1003 100".
        string param = string.Format("{0} {1} 100", command, item_.id);
        DFCGM.current.chatManager.SendGMCommed(param);

    }
}
