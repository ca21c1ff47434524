/*
 * Drives the replacement-card prop panel. loadData reads the prop entity for the lineup item,
 * shows its name and memo, puts the card the prop grants in the fixed top item, and IEloadData
 * then adds one selectable item per matching owned card. Choosing an item calls loadItemInfo,
 * which stores the id and refreshes the backgrounds. On confirm, IEchange sends the prop use to
 * the server, updates the club's cards, puts the granted card into the chosen card's starting
 * slot, reloads the lineup board and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 道具卡-球员替换卡片
public class PRIVORAPropChangeCard : MonoBehaviour
{
    [SerializeField]
    protected Button changeBtn;
    [SerializeField]
    protected RectTransform content;
    [SerializeField]
    protected Text memoTxt;
    [SerializeField]
    protected Text itemNameTxt;
    [SerializeField]
    protected Button closeBtn;
    [SerializeField]
    protected PRIVORAPropChangeCardItem cardItem;
    /// <summary>
    /// Must be set before loadData, because IEloadData and IEchange use it without a null check.
    /// </summary>
    public PRIVORALineupBoard privoRaLineupBoard_;
    
    private PRIVORALineupItem lineupItem_;
    private PRIVORACoreGameProp coreGames;
    private bool isClick;
    /// <summary>
    /// -99 means nothing is chosen yet; changeClick rejects any id of zero or less.
    /// </summary>
    int selectCardId = -99;

    // Use this for initialization
    void Start()
    {
        changeBtn.onClick.AddListener(changeClick);
        closeBtn.onClick.AddListener(closeClick);
    }

    public void setPRIVORALineupBoard(PRIVORALineupBoard privoRaLineupBoard)
    {
        this.privoRaLineupBoard_ = privoRaLineupBoard;
    }

    public void loadData(PRIVORALineupItem lineupItem)
    {
        lineupItem_ = lineupItem;
        coreGames = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(lineupItem_.itemId);
        memoTxt.text = coreGames.memo;
        itemNameTxt.text = coreGames.name;
        PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(coreGames.transferCard);
        cardItem.loadData(card, this);
        cardItem.setSelect();
        StartCoroutine(IEloadData());
    }
    
    private IEnumerator IEloadData()
    {
        // Keeps owned cards whose ability value equals the lineup item's quality id, leaving out
        // the granted card itself; e.g. qualityId 3 keeps only cards with value 3.
        var newCards = privoRaLineupBoard_.GetHaveCards().Where(a => (int)a.FIFAAbilityEnumValue 
            == lineupItem_.qualityId && a.id != coreGames.transferCard).ToArray();
        // In double-row matches only cards locked to this club are offered.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            newCards = newCards.Where(a => a.lockClubId == DFCGM.current.PRIVORAPlayerClub.id).ToArray();
        }
        for (int i = 0; i < newCards.Length; i++)
        {
            CMM.current.ui.show<PRIVORAPropChangeCardItem>("Prefabs/UI/Lineup/", content).loadData(newCards[i], this);
            // Items are added one per frame rather than all at once.
            yield return new WaitForEndOfFrame();
        }
    }

    public void loadItemInfo(int cardId)
    {
        selectCardId = cardId;
        // Each item under content receives the chosen id so it can set its own background.
        var items = content.GetComponentsInChildren<PRIVORAPropChangeCardItem>();
        foreach (var item in items)
        {
            item.SetBgImg(cardId);
        }
    }
    private void changeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The selection check runs before the click guard, so a missing choice does not set
        // isClick.
        if (selectCardId <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请选择要替换的球员"));
            return;
        }
        if (isClick)
        {
            return;
        }
        isClick = true;
        StartCoroutine(IEchange());
    }

    private IEnumerator IEchange()
    {
        CMM.current.playSoundEffect("Audio/Qualify/buy");
        var wrapper = new PRIVORAUsePropWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.itemId = lineupItem_.itemId;
        wrapper.cardId = selectCardId;
        yield return StartCoroutine(wrapper.sync());

        // On a server error the panel closes without touching the lineup.
        if (wrapper.hasServerError)
        {
            closeClick();
            isClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
	    int cardIndex = PRIVORAEntityFactory.create<PRIVORACard>(selectCardId).id;
        PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(coreGames.transferCard);
        int[] ids = { cardIndex };
        // Passes the chosen card's id together with the granted card to the club's RemoveCards.
        DFCGM.current.PRIVORAPlayerClub.RemoveCards(DFCGM.current.PRIVORAPlayerClub.cards, ids, card);
        int[] cardStartingIds = privoRaLineupBoard_.generateCardStartingIds();
        
        PRIVORALineup privoraLineup = privoRaLineupBoard_.getLineupData();
        // Replaces only the first starting slot holding the chosen card; e.g. {5, 12, 7} with 12
        // chosen and transferCard 40 becomes {5, 40, 7}, and stays unchanged if 12 is not in the
        // array.
        for (int i = 0; i < cardStartingIds.Length; i++)
        {
            if (cardStartingIds[i] == selectCardId)
            {
                cardStartingIds[i] = coreGames.transferCard;
                break;
            }
        }
        privoraLineup.cardStartingIds = cardStartingIds;

        privoRaLineupBoard_.loadData(privoraLineup, DFCGM.current.PRIVORAPlayerClub.cards, privoRaLineupBoard_.getLineupMatchType());
        
        privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);
        privoRaLineupBoard_.UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
        isClick = false;
        closeClick();
    }
    public void closeClick()
    {
        transform.PRIVORAClose();
    }
}
