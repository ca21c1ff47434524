/*
 * Lists the other items of the same quality that could replace the one in a lineup slot, lets the
 * player pick one, and pays for the swap in match currency. loadData starts a coroutine that
 * spawns one cell per candidate. A cell's click calls loadItemInfo, which has every cell update
 * its highlight; the matching cell calls setItemData to fill in the details. changeClick checks
 * funds and then runs IEchange, which either syncs through server wrappers or changes club memory
 * directly. IEchange then detaches the item from any card holding it, refreshes the lineup board
 * and closes the panel. Guide popups are chained through Start, setItemData and closeClick while
 * the club is not qualified.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that swaps the tactical item in one lineup slot for another of the same quality. Call
/// setPRIVORALineupBoard before a swap finishes, since IEchange uses the board without a null check.
/// </summary>
public class PRIVORAItemsChange : MonoBehaviour {

    [SerializeField]
    protected Button changeBtn;

    [SerializeField]
    protected Text changeTxt;

    [SerializeField]
    protected RectTransform content;

    [SerializeField]
    protected Text memoTxt;

    [SerializeField]
    protected Text itemNameTxt;

    [SerializeField]
    protected Button closeBtn;

    private PRIVORALineupBoard privoRaLineupBoard_;
    private PRIVORALineupItem lineupItem_;
    private PRIVORACoreGameArmor selectGameArmor;
    private PRIVORALineupCardTip privoRaLineupCardTip_;
    private PRIVORAGuideQualify_808 _privoraGuideQualify808;
    private PRIVORAGuideQualify_809 _privoraGuideQualify809;
    /// <summary>
    /// Blocks re-entry into changeClick from the first accepted tap until IEchange finishes. It is
    /// also reset on a failed funds check or server error, so the player can retry.
    /// </summary>
    private bool isClick;


    void Start()
    {
        // While unqualified, the first guide opens here; setItemData later swaps it for the second
        // guide, and closeClick closes that one.
        if(DFCGM.current.PRIVORAPlayerClub.isQualify() == false)
        {
            _privoraGuideQualify808 = CMM.current.ui.show<PRIVORAGuideQualify_808>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }
        changeBtn.onClick.AddListener(changeClick);
        closeBtn.onClick.AddListener(closeClick);
    }

    public void setPRIVORALineupBoard(PRIVORALineupBoard privoRaLineupBoard)
    {
        privoRaLineupBoard_ = privoRaLineupBoard;
    }

    public void setPRIVORALineupCardTip(PRIVORALineupCardTip privoRaLineupCardTip)
    {
        privoRaLineupCardTip_ = privoRaLineupCardTip;
    }

    public void loadData(PRIVORALineupItem lineupItem)
    {
        lineupItem_ = lineupItem;
        // Cells are built in a coroutine so the list can fill over several frames.
        StartCoroutine(IEloadData());
    }

    IEnumerator IEloadData()
    {
        // Candidates share the slot's quality, exclude the item currently in the slot and skip
        // itemType 11. For example, a slot holding item 5 of quality 3 lists every quality-3 armor
        // except id 5.
        PRIVORACoreGameArmor[] Items = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.qualityId == lineupItem_.qualityId &&
                             a.id != lineupItem_.itemId && a.itemType != 11).ToArray();
        for(int i = 0; i < Items.Length ; i++)
        {
            PRIVORACoreGameArmor gameArmor = Items[i];
            PRIVORAItemsChangeCell a = CMM.current.ui.show<PRIVORAItemsChangeCell>("Prefabs/UI/Lineup/", content);
            a.loadData(gameArmor, this);
            // One cell is created per frame.
            yield return new WaitForEndOfFrame();
        }

        // The first candidate is preselected only when qualified; during the guide the player must
        // tap a cell.
        if (DFCGM.current.PRIVORAPlayerClub.isQualify() && Items.Length > 0)
        {
            loadItemInfo(Items[0]);
        }
    }

    public void loadItemInfo(PRIVORACoreGameArmor gameArmor)
    {
        selectGameArmor = gameArmor;
        // Selection is spread across cells: each one toggles its own highlight, and the one whose
        // id matches calls setItemData back on this panel.
        PRIVORAItemsChangeCell[] privoRaItemsChangeCells = content.GetComponentsInChildren<PRIVORAItemsChangeCell>();
        foreach (PRIVORAItemsChangeCell a in privoRaItemsChangeCells)
        {
            a.SetBgImg(gameArmor.id);
        }
        
    }

    public void setItemData(PRIVORACoreGameArmor armor)
    {
        if (DFCGM.current.PRIVORAPlayerClub.isQualify() == false)
        {
            _privoraGuideQualify808.transform.PRIVORAClose();
            _privoraGuideQualify809 = CMM.current.ui.show<PRIVORAGuideQualify_809>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }
        memoTxt.text = armor.memo;
        itemNameTxt.text = armor.name;
        changeTxt.text = DFCI.MatchCodelocalize("换购") + "      " + armor.price;
    }

    void changeClick()
    {
        if (isClick) return;
        if (selectGameArmor == null) return;
        isClick = true;
        // Equal price and balance is accepted; a price of 30 with 30 currency goes through and
        // leaves 0.
        if (selectGameArmor.price > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"), 1.5f);
            isClick = false;
            return;
        }
        // Offline, the cost is deducted here; online, currency changes come from the server sync
        // in IEchange.
        if (DFCGM.current.PRIVORAPlayerClub.toServer() == false)
        {
            DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency - selectGameArmor.price;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEchange());
    }

    IEnumerator IEchange()
    {

        CMM.current.playSoundEffect("Audio/Qualify/buy");
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            PRIVORAChangeCoreGameArmorWrapper a = new PRIVORAChangeCoreGameArmorWrapper();
            a.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            a.armorId = lineupItem_.id;
            a.changeItemid = selectGameArmor.id;
            // The request is awaited before anything local changes; on error the panel stays open.
            yield return StartCoroutine(a.sync());
            if (a.hasServerError)
            {
                isClick = false;
                yield break;
            }
            a.syncToMemory();
        }

        bool isFetterChange = false;
        // The slot gets its new item only after a successful sync, or at once when offline.
        lineupItem_.itemId = selectGameArmor.id;
        // A slot whose cardId is positive is attached to a card, so it is uninstalled from that
        // card as part of the swap.
        if (lineupItem_.cardId > 0)
        {
            int lineupItemid = lineupItem_.id;
            if (DFCGM.current.PRIVORAPlayerClub.toServer())
            {
                PRIVORAUninstallArmorWrapper privoRaUninstallArmorWrapper = new PRIVORAUninstallArmorWrapper();
                privoRaUninstallArmorWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
                privoRaUninstallArmorWrapper.cardId = lineupItem_.cardId;
                privoRaUninstallArmorWrapper.armorId = lineupItem_.id;
                yield return StartCoroutine(privoRaUninstallArmorWrapper.sync());
                if (privoRaUninstallArmorWrapper.hasServerError)
                {
                    isClick = false;
                    yield break;
                }
                privoRaUninstallArmorWrapper.syncToMemory();
            }
            // The new item is looked up by the slot's type and new id; a positive fetterId means
            // the board's fetters must be recomputed.
            PRIVORACoreGameArmor gameArmor = PRIVORAEntityFactory.create(lineupItem_.itemType, lineupItem_.itemId) as PRIVORACoreGameArmor;
            if (gameArmor != null && gameArmor.fetterId > 0)
            {
                isFetterChange = true;
            }
            DFCGM.current.PRIVORAPlayerClub.uninstallArmor(lineupItem_);
            if (privoRaLineupCardTip_ != null)
            {
                // The slot is found again by its saved id in the club's list after uninstallArmor,
                // then cleared from the card and given the new item before the card tip closes.
                PRIVORALineupItem privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == lineupItemid);
                if (privoRaLineupItem != null)
                {
                    privoRaLineupItem.cardId = 0;
                    privoRaLineupItem.itemId = selectGameArmor.id;
                }
                privoRaLineupCardTip_.transform.PRIVORAClose(true);
            }
        }
        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
        if (isFetterChange)
        {
            privoRaLineupBoard_.refreshFetter();
        }
        // Both board refreshes need setPRIVORALineupBoard to have been called.
        privoRaLineupBoard_.tacticAndFormationArea.OnCardPositionChanged(1);
        privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99);
        closeClick();
        isClick = false;
    }

    public void closeClick()
    {
        // Only set when setItemData ran while unqualified, so the guide chain continues with the
        // community guide for 900 only in that case.
        if (_privoraGuideQualify809 != null)
        {
            _privoraGuideQualify809.transform.PRIVORAClose();
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(900);
        }
        transform.PRIVORAClose(true);
    }
}
