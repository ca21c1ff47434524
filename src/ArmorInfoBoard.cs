/*
 * Displays one armor's details for a card and decides, from the card's star and level, the armor's
 * level limit and whether the club owns the armor, what the tip and the equip button show and what
 * a tap does. A tap can show a warning, slide in an ArmorOutputBoard beside this board, close the
 * board, or start the wear coroutine. loadData must run before any reload, since reload reads
 * armor_ and card_. Club data events and a one-time Update check both call reload. Wearing runs
 * three server syncs in sequence and then destroys the board, which lets OnDestroy refresh the
 * parent BallerInfoBoard.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GFDataCenter;

public class ArmorInfoBoard: CCMaskBehaviour, IBackBoard {
    [SerializeField]
    private Text title_;
    [SerializeField]
    private Text ownCount_;
    [SerializeField]
    private Text attributeInfo_;
    [SerializeField]
    private Text memo_;
    [SerializeField]
    private Text tip_;

    [SerializeField]
    private Button equipButton_;
    [SerializeField]
    private ArmorDisplayItem armorDisplayItem_;

    [SerializeField]
    private Color rightColor_ = new Color(107f/255f, 248f/255f, 143f/255f);
    [SerializeField]
    private Color wrongColor_ = new Color(1, 38f/255f, 38f/255f);

    [SerializeField]
    private GameObject guideFX;
    [SerializeField]
    private RectTransform realBoardRectTrans_;
    [SerializeField]
    private RectTransform closeTrans_;
    [SerializeField]
    private Button closeButton_;

    private Armor armor_;
    private Card card_;
    /// <summary>
    /// Sent to the server as a string in wear to identify the armor slot.
    /// </summary>
    private int idxStartFromOne_;

    private ArmorUI armorUI_;

    /// <summary>
    /// Recomputed on every reload from the club's item list; click and reloadByData read the cached
    /// value.
    /// </summary>
    private bool hasArmor_;
    private bool wearing_;
    /// <summary>
    /// Set only after a wear fully succeeds, just before the board is destroyed, so OnDestroy
    /// refreshes the parent board only in that case.
    /// </summary>
    private bool wearTapped_;

    /// <summary>
    /// Blocks re-entry into click; every path through click clears it before returning, because
    /// wear continues as a coroutine after click returns.
    /// </summary>
    private bool b_isClicked = false;
    private bool b_IEButtonIsClicked = false;

    /// <summary>
    /// Makes Update call reload once, the first frame flagOfEnterGame is true.
    /// </summary>
    private bool flagOfRefreshData = true;

    private string m0_ = l.localize("球员升至1星可装备");
    private string m1_ = l.localize("需求球员等级: {0}");
    private string m2_ = l.localize("装备后与该球员绑定");

    private string b0_ = l.localize("获得途径");
    private string b1_ = l.localize("确定");
    private string b2_ = l.localize("装备");
    private string b3_ = l.localize("合成方式");

    private void Start() {
        equipButton_.onClick.AddListener(click);
        if (GM.current.playerClub != null) {
            // Club data changes call reloadByData, which also keeps the output-board button state;
            // OnDestroy removes this listener.
            GM.current.playerClub.addEventListener(reloadByData);
        }
    }

    private void Update() {
        if (GM.current.playerClub.flagOfEnterGame && this.flagOfRefreshData) {
            this.reload();
            this.flagOfRefreshData = false;
        }
    }

    private void OnDestroy() {
        // Skips unregistering when GM is no longer alive.
        if (GM.IsAlive && GM.current.playerClub != null) {
            GM.current.playerClub.removeEventListener(reloadByData);
        }
        if (wearTapped_) {
            var board = this.transform.CCFindInParents<BallerInfoBoard>();
            if (board != null) {
                board.reload();
            }
        }
    }

    public void loadData(ArmorUI armorUI, Armor armor, Card card, int idxStartFromOne, bool wearing) {
        armorUI_ = armorUI;
        armor_ = armor;
        card_ = card;
        idxStartFromOne_ = idxStartFromOne;
        title_.text = armor.name;

        wearing_ = wearing;

        reload();
    }

    private void reload() {
        hasArmor_ = GM.current.playerClub.exist(ClassType.Armor, armor_.id);
        // Zero when the armor isn't owned; otherwise the number on the first matching Armor item.
        int amount = hasArmor_ ? GM.current.playerClub.items.First(a => a.type == ClassType.Armor && a.id == armor_.id).number : 0;
        ownCount_.text = string.Format(l.localize("拥有 <color=#7fff9f><b>{0}</b></color> 件"), amount);
        attributeInfo_.text = armor_.getFriendlyAttributeText();
        memo_.text = armor_.memo;

        armorDisplayItem_.loadDataArmor(armor_);

        tip_.gameObject.SetActive(true);
        // Checks run in priority order: a zero star shows the star message even when the level is
        // also too low; for example, star 0, level 5 and limitLevel 10 gives m0_ in wrongColor_.
        if (card_.star <= 0) {
            tip_.color = wrongColor_;
            tip_.text = this.m0_;
        } else if (card_.level < armor_.limitLevel) {
            tip_.color = wrongColor_;
            tip_.text = string.Format(this.m1_, armor_.limitLevel);
        } else {
            tip_.color = rightColor_;
            tip_.text = this.m2_;
        }

        var label = equipButton_.GetComponentInChildren<Text>();
        
        // Under the level limit, an owned armor keeps its current label; an unowned one shows b3_
        // when its composition tree has children, otherwise b0_.
        if (card_.level < armor_.limitLevel) {
            var notExisted = !hasArmor_;
            if (notExisted) {
                if (armor_.getComTree().children != null) {
                    if (label != null) {
                        label.text = this.b3_;
                    }
                } else {
                    if (label != null) {
                        label.text = this.b0_;
                    }
                }
            }
        } else if(wearing_){
            // A worn armor hides the tip and shows b1_, and click then only closes the board.
            tip_.gameObject.SetActive(false);
            if (label != null) {
                label.text = this.b1_;
            }
        } else if (hasArmor_) {
            // label keeps its current text
        } else {
            if (armor_.getComTree().children != null) {
                if (label != null) {
                    label.text = this.b3_;
                }
            } else {
                if (label != null) {
                    label.text = this.b0_;
                }
            }
        }
        // Always re-enables the button, so reloadByData has to disable it again afterwards when
        // the output board is open.
        equipButton_.CCSetButtonEnable(true);
    }

    private void reloadByData() {
        this.reload();
        Text label = equipButton_.GetComponentInChildren<Text>();
        // While an ArmorOutputBoard child is open and the armor is still unowned, this keeps the
        // b2_ label and the disabled button that outCome set.
        if(this.GetComponentInChildren<ArmorOutputBoard>() != null && !this.hasArmor_) {
            label.text = this.b2_;
            equipButton_.CCSetButtonEnable(false);
        }
    }

    private void click() {
        if (this.b_isClicked) {
            return;
        }
        this.b_isClicked = true;
        CMM.current.playSoundEffect("Audio/hitButton");

        // The level check runs before the wearing check, so an under-level card gets a warning or
        // the output board even when wearing_ is true.
        if (card_.level < armor_.limitLevel) {
            if (hasArmor_) {
                CMM.current.ui.showSingletonMessage(tip_.text, 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
            } else{
                this.outCome();
            }
            this.b_isClicked = false;
            return;
        } 

        if (wearing_) {
            this.b_isClicked = false;
            this.transform.CCCloseAnimating();
            return;
        }
        
        if (hasArmor_) {
            // Equipping needs a star; otherwise the current tip text is flashed for 1.5 seconds.
            if (card_.star > 0) {
                StartCoroutine(wear());
                CMM.current.playSoundEffect("Audio/equipArmor");
                this.b_isClicked = false;
                return;
            } else {
                CMM.current.ui.showSingletonMessage(tip_.text, 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                this.b_isClicked = false;
                return;
            }
        } else {
            this.outCome();
        }
        this.b_isClicked = false;
    }

    private void outCome() {
        // Slides the info panel and the new output board apart by 60% of the panel width over 0.15
        // seconds; with a width of 500, the output board moves +300 and the panel moves -300.
        this.closeButton_.gameObject.SetActive(false);
        var board = CMM.current.ui.show<ArmorOutputBoard>(this.transform);
        board.GetComponent<Image>().enabled = false;
        // As first sibling, the output board is drawn behind the other children of this board.
        board.transform.SetAsFirstSibling();
        board.backBoard = this;
        board.loadData(armor_);
        board.transform.runAction(new CCMoveByAP(new Vector3(realBoardRectTrans_.sizeDelta.x * 0.6f, 0f), 0.15f));
        this.realBoardRectTrans_.runAction(new CCMoveByAP(new Vector3(-realBoardRectTrans_.sizeDelta.x * 0.6f, 0f), 0.15f));
        this.closeTrans_.gameObject.SetActive(false);
        equipButton_.GetComponentInChildren<Text>().text = b2_;
        equipButton_.CCSetButtonEnable(false);
    }

    public void back() {
        // Moves the panel right by 52% of its width, which is 260 for a width of 500, and then
        // restores the close button and the labels.
        this.realBoardRectTrans_.runAction(new CCMoveByAP(new Vector3(realBoardRectTrans_.sizeDelta.x * 0.52f, 0f), 0.15f));
        this.closeTrans_.gameObject.SetActive(true);
        reload();
    }

    private IEnumerator wear() {
        if(this.b_IEButtonIsClicked) {
            yield break;
        }
        this.b_IEButtonIsClicked = true;

        // Called before any sync, with the card's new ability value times 7.
        this.armorUI_.setOldAbility(card_.newAbilityValue * 7);

        WearArmorWrapper wearWrap = new WearArmorWrapper();
        wearWrap.armorIndex = idxStartFromOne_.ToString();
        wearWrap.cardId = card_.id;
        // On a server error the board is destroyed at once without setting wearTapped_, so the
        // parent board is not reloaded.
        yield return this.StartCoroutine(wearWrap.sync());
        if (wearWrap.hasServerError) { // 服务器error
            this.b_IEButtonIsClicked = false;
            UnityEngine.Object.DestroyImmediate(this.gameObject);
            yield break;
        } else {
            wearWrap.syncToMemory();
        }

        // The card takes its new ability before the card and lineup abilities are synced.
        card_.abilityValue = card_.newAbilityValue;
        // An error inside these nested syncs only clears the flag and ends that coroutine; wear
        // itself carries on.
        yield return this.StartCoroutine(this.updateCardAbility(card_.id, card_.abilityValue));
        yield return this.StartCoroutine(this.updateLineupAbility());
        // The guide sync runs only when needGuide(544) is false, and it resets guides 548 to 550
        // and then shows guide 548.
        if (!GM.current.playerClub.needGuide(544) ) {
            GuideNotForceWrapper gnfw = new GuideNotForceWrapper();
            gnfw.guideIds = "540,541,542,543,544,548,549,550";
            yield return StartCoroutine(gnfw.sync());
            if (gnfw.hasServerError) { // 服务器error
                this.b_IEButtonIsClicked = false;
                UnityEngine.Object.DestroyImmediate(this.gameObject);
                yield break;
            } else {
                gnfw.syncToMemory();
                if (this.guideFX != null) {
                    guideFX.SetActive(false);
                }
                GM.current.playerClub.resetGuides(new int[] { 548, 549, 550 });
                CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 548 });
                if (!GM.current.playerClub.getResetState()) {
                    GM.current.SendGuideTaskId("托雷斯穿装备成功");
                }
            }
        }
        // Recalculates the card's armor, then waits for the end of the frame before telling
        // armorUI_ to stop wearing and destroying the board.
        this.card_.calArmor();
        yield return new WaitForEndOfFrame();
        this.wearTapped_ = true;
        this.armorUI_.startWearing(false);
        this.b_IEButtonIsClicked = false;
        UnityEngine.Object.DestroyImmediate(this.gameObject);
    }

    private IEnumerator updateCardAbility(int cardId, int cardAbility) {
        UpdateCardAbilityWrapper uCAW = new UpdateCardAbilityWrapper();
        // Creates one-element arrays only when they are null, so exactly one card id and ability
        // are sent.
        if (uCAW.cardIds == null) uCAW.cardIds = new int[1];
        if (uCAW.cardAbilitys == null) uCAW.cardAbilitys = new int[1];
        uCAW.cardIds[0] = cardId;
        uCAW.cardAbilitys[0] = cardAbility;
        yield return this.StartCoroutine(uCAW.sync());
        if (uCAW.hasServerError) { // 服务器error
            this.b_IEButtonIsClicked = false;
            yield break;
        } else {
            uCAW.syncToMemory();
        }
    }

    private IEnumerator updateLineupAbility() {
        UpdateLineupAbilityWrapper uLAW = new UpdateLineupAbilityWrapper();
        // Lineup index 1 fills the guest total and index 0 fills the home total.
        uLAW.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        uLAW.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return this.StartCoroutine(uLAW.sync());
        if (uLAW.hasServerError) { // 服务器error
            this.b_IEButtonIsClicked = false;
            yield break;
        } else {
            uLAW.syncToMemory();
        }
    }
}
