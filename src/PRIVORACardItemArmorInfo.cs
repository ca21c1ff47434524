/*
 * Shows one card's armor and skill-book slots and lets the player equip an item by dropping a
 * lineup board cell onto them. OnDrop checks the dragged item and the card, then hands off to
 * changeHaveArmor. That method asks before replacing a same-category armor, rejects a full card,
 * or goes straight to swap. change unequips the occupying item first and then starts swap. swap
 * waits on IEChangeArmor, which sends unequip and wear requests to the server when toServer() is
 * true, updates the card's coreGameItems in memory and refreshes fetters once if any armor
 * involved has a fetter.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// coreGameItems is read here with indexes 0 to 2 as armor slots and index 3 as the skill-book
/// slot.
/// </summary>
public class PRIVORACardItemArmorInfo : MonoBehaviour, IDropHandler
{
    [SerializeField]
    protected PRIVORACardItem privoRaCrdItem;
    [SerializeField]
    protected Image[] armorBgImg;
    [SerializeField]
    protected Image[] armorImg;
    /// <summary>
    /// The item dragged in by the most recent drop; isHaveArmod, isHaveSkill, getHaveArmor,
    /// changeHaveArmor and swap all read it, so a later drop changes what a pending confirm will
    /// equip.
    /// </summary>
    PRIVORALineupItem privoRaLineupItem_;
    /// <summary>
    /// Handle to the running drag-reset timer, kept so a new drop can stop it before starting
    /// another.
    /// </summary>
    IEnumerator waitForSelfActionEndIEnumerator_;
    /// <summary>
    /// Set when any armor removed or worn during one equip has fetterId &gt; 0, so IEChangeArmor
    /// calls refreshFetter only once at the end.
    /// </summary>
    bool isRefreshFetter;
    /// <summary>
    /// Requires armorBgImg and armorImg to be at least as long as coreGameItems, since slot i
    /// writes to image i. Nothing is drawn when coreGameItems is null.
    /// </summary>
    public void loadDada(PRIVORACard privoRaCard)
    {
        if (privoRaCard.coreGameItems != null)
        {
            for (int i = 0; i < privoRaCard.coreGameItems.Length; i++)
            {
                if (privoRaCard.coreGameItems[i].id > 0)
                {
                    // The entity built from type and itemId supplies qualityId for the background
                    // sprite and resId for the icon.
                    var privoRaItem = PRIVORAEntityFactory.create(privoRaCard.coreGameItems[i].itemType, privoRaCard.coreGameItems[i].itemId) as PRIVORAItem;
                    armorBgImg[i].gameObject.SetActive(true);
                    armorBgImg[i].sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, privoRaItem.qualityId);
                    armorImg[i].sprite = CMM.current.ui.createSprite(privoRaCard.coreGameItems[i].itemType, privoRaItem.resId);
                }
                else
                {
                    // An empty slot only hides its background object; armorImg keeps its previous
                    // sprite.
                    armorBgImg[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only drops that come from a lineup board cell which still holds a dragging icon are handled;
    /// all others are ignored.
    /// </summary>
    public void OnDrop(PointerEventData data)
    {
        if (data.pointerDrag != null)
        {
            PRIVORALineupItemsBoardCell lineupItem = data.pointerDrag.GetComponent<PRIVORALineupItemsBoardCell>();
            if (lineupItem != null && lineupItem.isExistDraggingIcon())
            {
                // The timer restarts before any check, so every drop, accepted or rejected, clears
                // the card's drag flag about 0.5 s later.
                if (waitForSelfActionEndIEnumerator_ != null)
                {
                    StopCoroutine(waitForSelfActionEndIEnumerator_);
                }
                waitForSelfActionEndIEnumerator_ = waitForSelfActionEnd();
                StartCoroutine(waitForSelfActionEndIEnumerator_);

                privoRaLineupItem_ = lineupItem.getLineupItem();
                var card = privoRaCrdItem.getBagCard();
                // Items that are neither armor nor skill books are ignored without sound.
                if (privoRaLineupItem_.itemType != PRIVORAClassType.PRIVORACoreGameArmor && privoRaLineupItem_.itemType != PRIVORAClassType.PRIVORACoreGameSkillBook)
                {
                    return;
                }
                // isLineup is true when the card is not among the starting ids, so only starting
                // cards accept equipment; a duplicate armor or skill also plays the error sound.
                if (isHaveArmod(card) || isHaveSkill(card) || isLineup(card))
                {
                    CMM.current.playSoundEffect("Audio/Qualify/error");
                    return;
                }
                // Before qualifying, only cards with id 456 or 344 proceed, and they skip the
                // replace and full-slot checks in changeHaveArmor, going straight to swap.
                if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
                {
                    //如果在新手阶段，只有领取球衣和签名的时候可以替换装备，其他都显示穿戴限制
                    if (card.id != 456 && card.id != 344)
                    {
                        return;
                    }
                    UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
                    StartCoroutine(swap(lineupItem, card));
                    return;
                }
                changeHaveArmor(lineupItem, card);
            }
        }
    }
    /// <summary>
    /// Holds the card's drag state for at least 0.5 s of unscaled time before clearing it, so
    /// repeated OnDrop calls from one pointer event, which would each reach the server sync in
    /// PRIVORAPlayerClub, are absorbed; a new drop restarts the wait.
    /// </summary>
    IEnumerator waitForSelfActionEnd()
    {
        //防止event选择到多个card，多次调用onDrop（）
        //ondrop里会调用playerclub里的与服务器交互的方法，event
        float timer = 0f;
        while (timer <= 0.5f)
        {
            timer += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        this.privoRaCrdItem.setIsDrag(false);
    }

    /// <summary>
    /// Returns true when the card id is absent from generateCardStartingIds().
    /// </summary>
    bool isLineup(PRIVORACard privoRaCard)
    {
        return System.Array.IndexOf(privoRaCrdItem.lineupBoard.generateCardStartingIds(), privoRaCard.id) == -1;
    }

    /// <summary>
    /// 判断是否有同种装备
    /// </summary>
    bool isHaveArmod(PRIVORACard privoRaCard)
    {
        // Compares instance ids, so this matches only when this exact armor instance is already in
        // one of slots 0 to 2.
        var armors = privoRaCard.coreGameItems;
        return privoRaLineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameArmor &&
               (privoRaLineupItem_.id == armors[0].id ||
               privoRaLineupItem_.id == armors[1].id ||
               privoRaLineupItem_.id == armors[2].id);
    }
    /// <summary>
    /// 判断技能是否已经穿戴上了
    /// </summary>
    bool isHaveSkill(PRIVORACard privoRaCard)
    {
        // Compares itemId rather than id, so any copy of the same book already in slot 3 counts as
        // worn.
        PRIVORALineupItem skillItem = privoRaCard.coreGameItems[3];
        return skillItem.id > 0 && privoRaLineupItem_.itemId == skillItem.itemId && privoRaLineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook;
    }
    /// <summary>
    /// 同种类型
    /// </summary>
    PRIVORALineupItem getHaveArmor(PRIVORACard privoRaCard)
    {
        var armors = privoRaCard.coreGameItems;
        // Category matching uses the itemType of armor entities built from itemId. For example, if
        // the dragged armor and the armor in slot 1 build to the same itemType, the club's lineup
        // item with slot 1's id is returned.
        var build = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(privoRaLineupItem_.itemId);
        // Stops at Length - 1 so the skill slot is never considered.
        for (int i = 0; i < armors.Length - 1; i++)
        {
            if (armors[i].id > 0)
            {
                var once = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(armors[i].itemId);
                if (once.itemType == build.itemType)
                {
                    // Returns the club's own lineup item object rather than the card's copy; this
                    // can be null when no club item has that id.
                    return DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == armors[i].id);
                }
            }
        }
        return null;
    }
    /// <summary>
    /// swap既穿戴交换
    /// change替换
    /// </summary>
    public void changeHaveArmor(PRIVORALineupItemsBoardCell lineupItem, PRIVORACard privoRaCard_)
    {
        // The confirm callback captures the found item and card, but the item to wear is read from
        // privoRaLineupItem_ only when swap runs.
        if (privoRaLineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
        {
            PRIVORALineupItem item = getHaveArmor(privoRaCard_);
            var armors = privoRaCard_.coreGameItems;
            if (item != null)
            {
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize("同个类型的装备只能穿戴一件\n是否替换?"), "").OnConfirm = () =>
                {
                    StartCoroutine(change(lineupItem, item, privoRaCard_));
                };
                return;
            }
            // Reached only when no same-category armor is worn; all three armor slots filled means
            // there is no free slot.
            if (armors[0].id > 0 && armors[1].id > 0 && armors[2].id > 0)
            {
                CMM.current.playSoundEffect("Audio/Qualify/error");
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("装备已满"), 1.5f);
                return;
            }
            StartCoroutine(swap(lineupItem, privoRaCard_));
        }
        else if (privoRaLineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            // An occupied skill slot is replaced without a confirm dialog.
            if (privoRaCard_.coreGameItems[3].id > 0)
            {
                var item = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == privoRaCard_.coreGameItems[3].id);
                StartCoroutine(change(lineupItem, item, privoRaCard_));
            }
            else
            {
                StartCoroutine(swap(lineupItem, privoRaCard_));
            }
        }
    }
    public IEnumerator change(PRIVORALineupItemsBoardCell Cell, PRIVORALineupItem lineupItem, PRIVORACard privoRaCard_)
    {
        //卸下
        isRefreshFetter = false;
        // The fetter flag is cleared just above so it covers only this replacement. A server error
        // ends the coroutine with nothing unequipped locally and no swap started.
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            PRIVORAUninstallArmorWrapper wrapper = new PRIVORAUninstallArmorWrapper();
            wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            wrapper.cardId = privoRaCard_.id;
            wrapper.armorId = lineupItem.id;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                yield break;
            }

            wrapper.syncToMemory();
            wrapper = null;
        }

        var coreArmor = PRIVORAEntityFactory.create(lineupItem.itemType, lineupItem.itemId) as PRIVORACoreGameArmor;
        if (coreArmor != null && coreArmor.fetterId > 0)
        {
            isRefreshFetter = true;
        }

        // swap is started without being awaited, so change finishes while the wear sequence is
        // still running.
        DFCGM.current.PRIVORAPlayerClub.uninstallArmor(lineupItem);
        //穿上
        StartCoroutine(swap(Cell, privoRaCard_));
    }
    /// <summary>
    /// lineupItem here is the board cell the drag came from; the item worn is privoRaLineupItem_.
    /// </summary>
    public IEnumerator swap(PRIVORALineupItemsBoardCell lineupItem, PRIVORACard privoRaCard_)
    {
        CMM.current.playSoundEffect("Audio/Qualify/wear");
        lineupItem.setPRIVORADragDropManager();

        // The board updates below wait for the equip to finish. They still run when IEChangeArmor
        // stops early on a server error.
        yield return StartCoroutine(IEChangeArmor(privoRaLineupItem_, privoRaCard_));
        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;

        privoRaCrdItem.lineupBoard.tacticAndFormationArea.OnCardPositionChanged(8);
        privoRaCrdItem.lineupBoard.lineupArea.resumeCardLineupItemState();

        lineupItem.updateDropdown();
        // Guide windows appear only before qualifying. Card 456 shows guide 805; any other card
        // shows 903 and 904, and clicking that window resets guides 10000 to 10006 and opens the
        // next guide.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            //只有领取球衣和签名的时候穿戴装备出现提示
            if (privoRaCard_.id == 456)
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 805 });
            }
            else
            {
                var speakwindow = CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
                speakwindow.loadData(new int[] { 903, 904 });
                speakwindow.OnClick = () =>
                {
                    DFCGM.current.PRIVORAPlayerClub.resetGuides(new int[] { 10000
                    , 10001, 10002, 10003
                    , 10004, 10005, 10006
                    });

                    CMM.current.ui.show<PRIVORAGuideQualify_507>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
                    privoRaCrdItem.lineupBoard.privoRaLineupBoardTop_.setStartTime();
                };
            }
        }
    }


    /// <summary>
    /// If the item is already on another card, it is first unequipped there, then worn on this
    /// card. Each server step stops the coroutine on error before memory is touched.
    /// </summary>
    public IEnumerator IEChangeArmor(PRIVORALineupItem privoRaLineupItem, PRIVORACard privoRaCard_)
    {
        // 取下装备
        if (privoRaLineupItem.cardId > 0)
        {
            if (DFCGM.current.PRIVORAPlayerClub.toServer())
            {
                var wrapper = new PRIVORAUninstallArmorWrapper();
                wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
                wrapper.cardId = privoRaLineupItem.cardId; // 取下的是哪一个card
                wrapper.armorId = privoRaLineupItem.id;
                yield return StartCoroutine(wrapper.sync());
                if (wrapper.hasServerError)
                {
                    yield break;
                }

                wrapper.syncToMemory();
                wrapper = null;
            }

            // Only checked while the flag is still false, so an armor already found with a fetter
            // is not rebuilt.
            if (!isRefreshFetter)
            {
                var coreArmor = PRIVORAEntityFactory.create(privoRaLineupItem.itemType, privoRaLineupItem.itemId) as PRIVORACoreGameArmor;
                if (coreArmor != null && coreArmor.fetterId > 0)
                {
                    isRefreshFetter = true;
                }
            }

            DFCGM.current.PRIVORAPlayerClub.uninstallArmor(privoRaLineupItem);//privoRaLineupItem这个id相当于清零操作了
        }
        //安装装备
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            // armorId is the instance id, which stays valid after the local uninstall above.
            var wrapper = new PRIVORAWearlArmorWrapper();
            wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            wrapper.cardId = privoRaCard_.id;
            wrapper.armorId = privoRaLineupItem.id;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                yield break;
            }

            wrapper.syncToMemory();
            wrapper = null;
        }

        // These fields are set on the club's item itself; the card slot then receives a shallow
        // copy of it.
        privoRaLineupItem.isActive = 1;
        privoRaLineupItem.cardId = privoRaCard_.id;
        if (privoRaLineupItem.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
        {
            // The armor goes into the first empty slot among 0 to 2. For example, slot ids [12, 0,
            // 0] place it at index 1. If none is empty, the card's slots stay unchanged.
            for (int i = 0; i < privoRaCard_.coreGameItems.Length - 1; i++)
            {
                if (privoRaCard_.coreGameItems[i].id <= 0)
                {
                    privoRaCard_.coreGameItems[i] = privoRaLineupItem.ShallowCopy();
                    break;
                }
            }

            if (!isRefreshFetter)
            {
                var coreArmor = PRIVORAEntityFactory.create(privoRaLineupItem.itemType, privoRaLineupItem.itemId) as PRIVORACoreGameArmor;
                if (coreArmor != null && coreArmor.fetterId > 0)
                {
                    isRefreshFetter = true;
                }
            }

            CheckSayHello(privoRaLineupItem);
        }
        else if (privoRaLineupItem.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            // The skill slot is overwritten outright, and the club item's itemNumber drops by one.
            privoRaCard_.coreGameItems[3] = privoRaLineupItem.ShallowCopy();
            DFCGM.current.PRIVORAPlayerClub.setLineupItemSkillAvtive(privoRaLineupItem.id, privoRaCard_.id);
            privoRaLineupItem.itemNumber = privoRaLineupItem.itemNumber - 1;
        }

        // A single fetter refresh covers both the removed and the worn armor.
        if (isRefreshFetter)
        {
            privoRaCrdItem.lineupBoard.refreshFetter();
        }
    }

    /// <summary>
    /// Runs only when weak guidance is on and the club has qualified. A card with GK in any of its
    /// three positions wearing armor whose armorType is not 8, 9 or 10 shows an ArmorWrong tip.
    /// </summary>
    void CheckSayHello(PRIVORALineupItem privoRaLineupItem)
    {
        if (!DFCGM.current.showWeakGuidance || !DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            return;
        }
        var card = privoRaCrdItem.getBagCard();
        bool isGK = card.footballerPosition1 == PRIVORACardPostion.GK || card.footballerPosition2 == PRIVORACardPostion.GK || card.footballerPosition3 == PRIVORACardPostion.GK;
        bool isArmorGK = privoRaLineupItem.armorType == 8 || privoRaLineupItem.armorType == 9 || privoRaLineupItem.armorType == 10;
        if (isGK && !isArmorGK)
        {
            int position = privoRaCrdItem.getLineupFormationIndex();
            var formations = privoRaCrdItem.lineupBoard.getLineupData().formation.positions;
            // Guards against a negative index or one past the formation's positions before reading
            // its tip background.
            if (position >= 0 && formations.Length > position)
            {
                var bgType = (PRIVORAGuideTipBgType)formations[position].tipBg;
                privoRaCrdItem.SayHello(privoRaCrdItem.transform, bgType, PRIVORAGuideTipType.ArmorWrong);
            }
        }
    }
}
