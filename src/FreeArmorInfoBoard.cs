/*
 * Shows one free armor's details in a popup and sends the equip or unsnatch request for it. A
 * caller sets the parent board with SetParent and then calls loadData. loadData fills the icon,
 * level, experience bar, attribute text and memo, and picks the action button from the open
 * position. Equip and unsnatch each run as one coroutine chain: the armor request, then a card
 * ability update, then a lineup ability update, each waiting for the one before it; the slot UI
 * then animates and the popup destroys itself. Level-up slides in a side exp board that is given
 * this board as its back board, and LevelShow, LevelUpRefresh and back are the public entry points
 * for updating and restoring this board around it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UniLinq;

public class FreeArmorInfoBoard : CCMaskBehaviour, IBackBoard
{
    [SerializeField]
    private FreeArmorItem freeArmorItem_;

    [SerializeField]
    private Text title_;

    [SerializeField]
    private Text lv_;

    [SerializeField]
    private Text xpValue_;

    [SerializeField]
    protected CCLoadingBar xpProgress_;

    [SerializeField]
    protected GameObject xpMaxTip_;

    [SerializeField]
    private Text attributeInfo_;

    [SerializeField]
    private Image[] attributeMaxs_;

    [SerializeField]
    private Text memo_;

    [SerializeField]
    private Text tip_;

    [SerializeField]
    private GameObject bottom_;

    [SerializeField]
    private Button equipButton_;
    [SerializeField]
    private Button levelUpButton_;
    [SerializeField]
    private Button unsnatchButton_;

    [SerializeField]
    private Button closeButton_;

    [SerializeField]
    private GameObject guideFX;

    [SerializeField]
    private RectTransform realBoardRectTrans_;

    [SerializeField]
    private Color rightColor_ = new Color(107.0f / 255.0f, 248.0f / 255.0f, 143.0f / 255.0f);
    [SerializeField]
    private Color wrongColor_ = new Color((float)(255.0 / 255.0), (float)(38.0 / 255.0), (float)(38.0 / 255.0));

    private BallerInfoBoard ballerInfoBoard_;
    private FreeArmor freeArmor_;
    private Card card_;
    private int idxStartFromOne_;
    /// <summary>
    /// Where the popup was opened from; it selects the equip or unsnatch button and decides how
    /// LevelUpRefresh reloads the armor.
    /// </summary>
    private OpenFreeArmorInfoPos pos_;
    private bool hasArmor_;
    private bool wearing_;
    /// <summary>
    /// Set while the equip chain runs, so repeat taps and closeClick are ignored;
    /// b_isUnsnatchClicked does the same for the unsnatch chain.
    /// </summary>
    private bool b_isClicked;
    private bool b_isUnsnatchClicked;
    // Use this for initialization
    void Start()
    {
        equipButton_.onClick.AddListener(equipClick);
        levelUpButton_.onClick.AddListener(levelUpClick);
        unsnatchButton_.onClick.AddListener(unsnatchClick);
        closeButton_.onClick.AddListener(closeClick);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDestroy()
    {
    }

    public void SetParent(BallerInfoBoard ballerInfoBoard)
    {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    public void loadData(FreeArmor freeArmor, Card card, OpenFreeArmorInfoPos pos)
    {
        freeArmor_ = freeArmor;
        Debug.Log(freeArmor_.id);
        card_ = card;
        pos_ = pos;
        // The embedded icon gets the same parent but is loaded with canClick false, so tapping it
        // inside this popup does not open another info board.
        freeArmorItem_.SetParent(ballerInfoBoard_);
		freeArmorItem_.loadData(card_, freeArmor_, false);
		title_.text = freeArmor.name;
        lv_.text = freeArmor.extra.level.ToString();
        var fls = CCEntityFactory.createBySource<FreeArmorLevel>();
        // The highest level is the id of the last FreeArmorLevel row, so the table must be
        // non-empty with its top level last. For example, if that id is 10, level 10 hides the bar
        // and shows the max tip, while level 9 finds row 9 and shows exp against that row's
        // levelUpExp.
        int maxLevel = fls[fls.Length - 1].id;
        xpProgress_.gameObject.SetActive(freeArmor.extra.level < maxLevel);
        xpMaxTip_.SetActive(freeArmor.extra.level >= maxLevel);
        if (freeArmor.extra.level < maxLevel)
        {
            var fl = fls.FirstOrDefault(a => { return a.id == freeArmor.extra.level; });
            // If no row matches the level, the bar stays visible but keeps its previous value.
            if (fl != null)
            {
                xpProgress_.setValueMask(freeArmor.extra.exp, fl.levelUpExp);
            }
        }

        // Quality picks the attribute text color; NORMAL and any unknown quality use white.
        switch (freeArmor_.extra.quality)
        { 
            case (int)FreeArmorQualityType.NORMAL:
                attributeInfo_.color = Color.white;
                break;
            case (int)FreeArmorQualityType.BRONZE:
                attributeInfo_.color = new Color((float)(29.0 / 255.0), (float)(232.0 / 255.0), (float)(12.0 / 255.0),1);
                break;
            case (int)FreeArmorQualityType.SILVER:
                attributeInfo_.color = new Color((float)(2.0 / 255.0), (float)(204.0 / 255.0), (float)(251.0 / 255.0), 1);
                break;
            case (int)FreeArmorQualityType.GOLD:
                attributeInfo_.color = new Color((float)(251.0 / 255.0), (float)(52.0 / 255.0), (float)(213.0 / 255.0), 1);
                break;
            case (int)FreeArmorQualityType.COLORITE:
                attributeInfo_.color = new Color((float)(255.0 / 255.0), (float)(215.0 / 255.0), (float)(0.0 / 255.0),1);
                break;
            default:
                attributeInfo_.color = Color.white;
                break;
        }
        attributeInfo_.text = freeArmor_.getFriendlyAttributeText();
        // getMaxAttribute yields one line per attribute. A line parsing to 1 tints the marker at
        // the same index white, empty or missing lines leave that marker unchanged, and lines
        // beyond attributeMaxs_ are ignored.
        string[] maxs = freeArmor_.getMaxAttribute().Split('\n');
        for (int i = 0; i < attributeMaxs_.Length; ++i)
        {
            if (maxs != null && maxs.Length > i && maxs[i] != "")
            {
                if (int.Parse(maxs[i])==1)
                {
                    attributeMaxs_[i].color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 1.0f);
                }
            }
        }
        memo_.text = freeArmor_.memo;

        // Opened from the armor list, the popup offers equip; opened from a card, it offers
        // unsnatch; any other position shows neither.
        equipButton_.gameObject.SetActive(pos == OpenFreeArmorInfoPos.FreeArmor);
        unsnatchButton_.gameObject.SetActive(pos == OpenFreeArmorInfoPos.Card);
    }

    void equipClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEEquip());
    }

    IEnumerator IEEquip()
    {
        // A second tap while the chain runs starts a coroutine that ends at once, so only one
        // equip request is in flight.
        if (b_isClicked)
        {
            yield break;
        }
        b_isClicked = true;
        FreeArmorUI ui = ballerInfoBoard_.GetFreeArmorUI(freeArmor_.armorType);
        // The old ability is recorded on the slot UI before the request and syncToMemory run.
        ui.setOldAbility(card_.newAbilityValue * 7);

        // 发送装备请求
        var freeArmorEquipWrapper = new FreeArmorEquipWrapper();
        freeArmorEquipWrapper.id = freeArmor_.id;
        freeArmorEquipWrapper.itemId = freeArmor_.itemId;
        freeArmorEquipWrapper.itemType = freeArmor_.itemType;
        freeArmorEquipWrapper.cardId = card_.id;
        freeArmorEquipWrapper.armorIndex = freeArmor_.armorType;
        yield return StartCoroutine(freeArmorEquipWrapper.sync());
		// On a server error the flag is cleared and the popup is destroyed without touching card_
		// or the slot UI.
		if (freeArmorEquipWrapper.hasServerError)
		{
            b_isClicked = false;
			DestroyImmediate(gameObject);
		    yield break;
		}
        freeArmorEquipWrapper.syncToMemory();
        // After syncToMemory, newAbilityValue is copied into abilityValue, and that copied value
        // is what updateCardAbility sends.
        card_.abilityValue = card_.newAbilityValue;
		// The card and lineup updates run one after the other; the wearing animation and list
		// refresh start only after both coroutines finish.
		yield return StartCoroutine(updateCardAbility(card_.id, card_.abilityValue));
		yield return StartCoroutine(updateLineupAbility());
		ui.startWearing(freeArmor_);
        ballerInfoBoard_.ballerFreeArmorsBoard_.RefreshCurrentType();
        b_isClicked = false;
        DestroyImmediate(gameObject);
    }

    void unsnatchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEUnsnatch());
    }

    void closeClick()
    {
		// Closing is ignored while either request chain is running, so the popup is not closed
		// under a coroutine that will destroy it itself.
		if(!b_isClicked && !b_isUnsnatchClicked)
		{
	        CMM.current.playSoundEffect("Audio/hitButton");
    	    UIExtend.CCClose(transform);
		}
    }

    IEnumerator IEUnsnatch()
    {
        if (b_isUnsnatchClicked)
        {
            yield break;
        }
        b_isUnsnatchClicked = true;
        FreeArmorUI ui = ballerInfoBoard_.GetFreeArmorUI(freeArmor_.armorType);
        // Same order as IEEquip: record the old ability, send a request carrying only the card id
        // and armor slot, then update card and lineup ability.
        ui.setOldAbility(card_.newAbilityValue * 7);

        var freeArmorUnsnatchWrapper = new FreeArmorUnsnatchWrapper();
        freeArmorUnsnatchWrapper.cardId = card_.id;
        freeArmorUnsnatchWrapper.armorIndex = freeArmor_.armorType;
        yield return StartCoroutine(freeArmorUnsnatchWrapper.sync());
		if (freeArmorUnsnatchWrapper.hasServerError)
		{
            b_isUnsnatchClicked = false;
			DestroyImmediate(gameObject);
		    yield break;
		}
        
        freeArmorUnsnatchWrapper.syncToMemory();
        card_.abilityValue = card_.newAbilityValue;
        yield return StartCoroutine(updateCardAbility(card_.id, card_.abilityValue));
		yield return StartCoroutine(updateLineupAbility());
		ui.startUnsnatch();
        ballerInfoBoard_.ballerFreeArmorsBoard_.RefreshCurrentType();
        b_isUnsnatchClicked = false;
        DestroyImmediate(gameObject);
    }

    void levelUpClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        bottom_.SetActive(false);
        closeButton_.gameObject.SetActive(false);
        var b = CMM.current.ui.show<BallerFreeArmorExpBoard>(transform);
        // As the first child, the exp board draws beneath the main panel that slides away from it.
        b.transform.SetAsFirstSibling();
        b.backBoard = this;
        b.pos_ = pos_;
        b.SetParent(ballerInfoBoard_);
        b.reload(freeArmor_, card_);
        // Both panels move by 70% of the main panel's width over 0.15 seconds, the exp board right
        // and the main panel left; for a 600-wide panel that is 420 units. back moves the main
        // panel right by the same amount to restore it.
        b.transform.runAction(new CCMoveByAP(new Vector3(realBoardRectTrans_.sizeDelta.x * 0.7f, 0), 0.15f));
        realBoardRectTrans_.runAction(new CCMoveByAP(new Vector3(-realBoardRectTrans_.sizeDelta.x * 0.7f, 0), 0.15f));
    }

    public void LevelUpRefresh()
    {
        // From the armor list the same freeArmor_ object is reloaded. From a card, the armor in
        // that card's slot is read again, and nothing is reloaded if the slot is empty.
        if (pos_ == OpenFreeArmorInfoPos.FreeArmor)
        {
            loadData(freeArmor_, card_, pos_);
        }
        else
        {
            FreeArmor fa = card_.getFreeArmorItem(freeArmor_.armorType);
            if (fa != null)
            {
                loadData(fa, card_, pos_);
            }
        }
    }

    /// <summary>
    /// Previews a level and exp on the label and bar using the same max-level rule as loadData,
    /// without changing freeArmor_; the attribute text is still read from freeArmor_.
    /// </summary>
    public void LevelShow(int level, int exp)
    {
        lv_.text = level.ToString();
        var fls = CCEntityFactory.createBySource<FreeArmorLevel>();
        int maxLevel = fls[fls.Length - 1].id;
        xpProgress_.gameObject.SetActive(level < maxLevel);
        xpMaxTip_.SetActive(level >= maxLevel);
        if (level < maxLevel)
        {
            var fl = fls.FirstOrDefault(a => { return a.id == level; });
            if (fl != null)
            {
                xpProgress_.setValueMask(exp, fl.levelUpExp);
            }
        }
        attributeInfo_.text = freeArmor_.getFriendlyAttributeText();
    }

    public void back()
    {
        realBoardRectTrans_.runAction(new CCMoveByAP(new Vector3(realBoardRectTrans_.sizeDelta.x * 0.7f, 0), 0.15f));
        closeButton_.gameObject.SetActive(true);
        bottom_.SetActive(true);
        // Reloading also restores the level and exp that LevelShow may have overwritten.
        loadData(freeArmor_, card_, pos_);
    }

    IEnumerator updateCardAbility(int cardId, int cardAbility)
    {
        var card = new UpdateCardAbilityWrapper();
        // Each request array is created with one slot when absent, so the request carries a single
        // card id and its ability.
        if (card.cardIds == null)
        {
            card.cardIds = new int[1];
        }
        if (card.cardAbilitys == null)
        {
            card.cardAbilitys = new int[1];
        }
        card.cardIds[0] = cardId;
        card.cardAbilitys[0] = cardAbility;

        yield return StartCoroutine(card.sync());

        // On error both busy flags are cleared and syncToMemory is skipped.
        if (card.hasServerError)
        {
            b_isClicked = false;
            b_isUnsnatchClicked = false;
            yield break;
        }
        card.syncToMemory();
    }

    IEnumerator updateLineupAbility()
    {
        var lin = new UpdateLineupAbilityWrapper();
        // The total ability of lineup 1 goes in the guest field and that of lineup 0 in the home
        // field.
        lin.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        lin.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return StartCoroutine(lin.sync());
        if (lin.hasServerError)
        {
            b_isClicked = false;
            b_isUnsnatchClicked = false;
            yield break;
        }
        lin.syncToMemory();
    }
}
