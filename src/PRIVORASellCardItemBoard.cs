/*
 * Runs the sell panel: it orders the club's cards, builds one PRIVORASellCardItem row per card,
 * keeps the running sale total and the ids chosen for sale, and sends the sale request. loadData
 * sets the lineup board, resets the total and starts IEloadData. Rows then call countNumber on
 * each selection change and ask isNumber before allowing a new selection. sellClick starts
 * IEsellCards, which holds isClick for the whole request so rows and closeClick ignore input
 * through getClick, then updates local cards, reloads the lineup board and closes the panel. Two
 * push events refresh rows through OnUpdateDoubleRowSellCardsInfo and are unregistered in
 * OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASellCardItemBoard : MonoBehaviour 
{
    [SerializeField]
    protected GameObject bgTrans;

    [SerializeField]
    protected Button sellBtn;

    [SerializeField]
    protected Button closeBtn;

    [SerializeField]
    protected RectTransform cardRectTransform;

    [SerializeField]
    protected  Text buyNumberTxt;

    [SerializeField]
    protected Toggle selectAll_;

    /// <summary>
    /// 所有这一次需要出售的卡片
    /// </summary>
    private  List<int> allSellCardIds;

    private PRIVORACard[] privoRaCards_;

    private PRIVORALineupBoardTop PRIVORALineupBoardTop_;

    /// <summary>
    /// Sum of the sale values of the ids in allSellCardIds; countNumber changes both together so
    /// they stay matched.
    /// </summary>
    private int allNumber_ ;

    public PRIVORALineupBoard privoRaLineupBoard;


    List<PRIVORASellCardItem> privoRaSellCardItems_;

    /// <summary>
    /// Filled only by getNoSelectCardIds and never cleared here.
    /// </summary>
    List<int> NoSelectCardIds = new List<int>();

    /// <summary>
    /// 替补球员
    /// </summary>
    private List<int> lineupNoCardIds;

    private void Start()
    {
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateDoubleRowSellCardsInfo", OnUpdateDoubleRowSellCardsInfo);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleRowTeamMateLineupInfo", OnUpdateDoubleRowSellCardsInfo);
        sellBtn.onClick.AddListener(sellClick);
        closeBtn.onClick.AddListener(closeClick);
        selectAll_.onValueChanged.AddListener(onDataChanged);
        // The id list is created here, so countNumber and sellClick rely on Start having run.
        allSellCardIds = new List<int>();
    }

    /// <summary>
    /// True from the start of IEsellCards until one of its paths finishes. getClick exposes it so
    /// rows and closeClick can ignore input meanwhile.
    /// </summary>
    bool isClick;

    public  void loadData(PRIVORALineupBoardTop PRIVORALineupBoardTop, PRIVORACard[] privoRaCards)
    {
        privoRaLineupBoard = PRIVORALineupBoardTop.privoRaLineupBoard;
        allNumber_ = 0;
        setNumber();
        privoRaCards_ = privoRaCards;
        PRIVORALineupBoardTop_ = PRIVORALineupBoardTop;
        // Starting ids come from the lineup board, so this ordering and the rows' lineup labels
        // agree.
        var datas = getPrepCards(privoRaCards_, privoRaLineupBoard.generateCardStartingIds());
        StartCoroutine(IEloadData(datas));
    }
    /// <summary>
    /// 处理数据(双排赛优先显示预备球员中的算力值较高的)
    /// </summary>
    /// <param name="cardsData"></param>
    /// <param name="cardStartingIds"></param>
    /// <returns></returns>
    public PRIVORACard[] getPrepCards(PRIVORACard[] cardsData, int[] cardStartingIds)
    {
        var cardList = cardsData;
        List<PRIVORACard> cardsNoLineUp = new List<PRIVORACard>();
        List<PRIVORACard> prepDatas = new List<PRIVORACard>();

        foreach (PRIVORACard card in cardList)
        {
            // Splits the cards into starting cards and the rest, keeping input order within each
            // group.
            if (Array.IndexOf(cardStartingIds, card.id) != -1)
            {
                prepDatas.Add(card);//预备球员中的数据
            }
            else
            {
                cardsNoLineUp.Add(card);//非预备球员数据
            }
        }
        // In a double-row match, the non-starting part is replaced by the lineup board's prep
        // cards sorted by abilityValue, highest first, instead of the cards passed in.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            cardsNoLineUp.Clear();
            cardsNoLineUp.AddRange(privoRaLineupBoard.getAllPrepCards().OrderByDescending(a => a.abilityValue).ToArray());//将预备球员中的按照算力值重新排列
        }
        // Starting cards always go last. For example, cards A, B, C with A starting give B, C, A.
        cardsNoLineUp.AddRange(prepDatas);
        return cardsNoLineUp.ToArray();
    }


    /// <summary>
    /// Builds one row per frame to spread the cost; only rows for non-starting cards go into
    /// privoRaSellCardItems_, so select-all never touches starting cards.
    /// </summary>
    IEnumerator IEloadData(PRIVORACard[] privoRaCards)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(cardRectTransform);
        int[] cardIds = privoRaLineupBoard.generateCardStartingIds();
        // The list is rebuilt on each load, so a select-all made before the coroutine ends reaches
        // only the rows built so far.
        privoRaSellCardItems_ = new List<PRIVORASellCardItem>();
        for (int i = 0, len = privoRaCards.Length; i < len; i++)
        {
            var cardItem = CMM.current.ui.show<PRIVORASellCardItem>("Prefabs/UI/Lineup/", cardRectTransform);
            cardItem.loadData(this, privoRaCards[i]);
            if (Array.IndexOf(cardIds, privoRaCards[i].id) == -1)
            {
                privoRaSellCardItems_.Add(cardItem);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public  void countNumber(bool isSelect , int number,int clubid)
    {
        if (isSelect)
        {
            //防止数据计算异常
            //是否已经存在指定id的数据
            if (allSellCardIds.IndexOf(clubid) == -1)
            {
                allNumber_ += number;
                allSellCardIds.Add(clubid);
            }

        }
        else
        {
            // Subtracts only if the id was in the list, so deselecting an unselected card changes
            // nothing. Deselecting the 800 card above leaves 500.
            if (allSellCardIds.Remove(clubid))
            {
                allNumber_ -= number;
            }
        }
        setNumber();
    }

    public bool isNumber()
    {
        // Counts all loaded cards, starting ones included. With 15 cards and 4 selected, 15 - 4 =
        // 11, so this returns true and a fifth selection is refused.
        return privoRaCards_.Length - allSellCardIds.Count <= 11;
    }

    public  void setNumber()
    {
        buyNumberTxt.text = allNumber_.ToString();
    }

    public bool getClick
    {
        get
        {
            return isClick;
        }
    }

    void sellClick()
    {
        // Starts the request only when at least one card is selected; otherwise it shows a
        // localized message and plays an error sound.
        if (allSellCardIds.Count > 0)
        {
            StartCoroutine(IEsellCards());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请勾选需要出售的球员"), 1.5f);
            CMM.current.playSoundEffect("Audio/Qualify/error");
        }
    }

    IEnumerator IEsellCards()
    {
        // A second click while a request is in flight ends here.
        if (isClick)
        {
            yield break;
        }
        isClick = true;
        var mySellCardstWrapper = new PRIVORASellCardstWrapper();
        mySellCardstWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        // The wrapper gets its own array of the chosen ids, and the later RemoveCards calls read
        // the ids from the wrapper.
        mySellCardstWrapper.cardIds = allSellCardIds.ToArray();
        yield return StartCoroutine(mySellCardstWrapper.sync());

        // On a server error, the panel closes without touching local cards, and isClick is reset.
        if (mySellCardstWrapper.hasServerError)//服务器错误弹窗并关闭窗口
        {
            PRIVORALineupBoardTop_.setBtnActive(false);
            transform.PRIVORAClose();
            isClick = false;
            yield break;
        }
        //服务器中数据同步到前端数据
        mySellCardstWrapper.syncToMemory();
        // A non-zero isResult takes a separate path that ends the coroutine without running the
        // removal code below it.
        if (mySellCardstWrapper.isResult != 0)//服务器出售球员异常则直接退出
        {
            //是否抽取球员（出售中包含出售自己抽取未上阵球员）
            var isId = false;
            // isId becomes true when the first sold id found in the lineup belongs to a card in
            // the club's autoSelectCardIDs.
            foreach (var id in allSellCardIds)
            {
                PRIVORALineupPlayer PRIVORALineupPlayer = privoRaLineupBoard.getLineupData().GetLineupPlayerById(id);
                if (PRIVORALineupPlayer != null)
                {
                    var card = PRIVORALineupPlayer.card;
                    if (Array.IndexOf(DFCGM.current.PRIVORAPlayerClub.autoSelectCardIDs, card.id) != -1)
                    {
                        isId = true;
                    }
                    break; 
                }
            }

            if (isId)
            {
                // Lineup data is fetched again before the local removal and reload, and isClick
                // stays set until this callback runs.
                DFCGM.current.PRIVORAPlayerClub.GetLineupData(delegate
                {
                    privoRaLineupBoard.ClearLineUpIds();
                    DFCGM.current.PRIVORAPlayerClub.RemoveCards(DFCGM.current.PRIVORAPlayerClub.cards, mySellCardstWrapper.cardIds, null);
                    PRIVORALineupBoardTop_.privoRaLineupBoard.loadData(privoRaLineupBoard.getLineupData(), DFCGM.current.PRIVORAPlayerClub.cards, privoRaLineupBoard.getLineupMatchType());
                    PRIVORALineupBoardTop_.privoRaLineupBoard.PRIVORALineupItemsBoard_.updateData(-99, false);
                    CMM.current.playSoundEffect("Audio/Qualify/sell");

                    allSellCardIds.Clear();
                    isClick = false;
                    PRIVORALineupBoardTop_.setBtnActive(false);
                    privoRaLineupBoard.UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
                    transform.PRIVORAClose(false);
                });
            }
            else
            {
                allSellCardIds.Clear();
                isClick = false;
                PRIVORALineupBoardTop_.setBtnActive(false);
                
                // Here the lineup board resyncs its cards itself, and the panel closes with true
                // rather than false.
                PRIVORALineupBoardTop_.privoRaLineupBoard.GetSyncCards();
                transform.PRIVORAClose(true);
            }

            yield break;

        }
        //出售成功则刷新数据
        DFCGM.current.PRIVORAPlayerClub.RemoveCards(DFCGM.current.PRIVORAPlayerClub.cards, mySellCardstWrapper.cardIds, null);
        PRIVORALineupBoardTop_.privoRaLineupBoard.loadData(privoRaLineupBoard.getLineupData(), DFCGM.current.PRIVORAPlayerClub.cards, privoRaLineupBoard.getLineupMatchType());
        PRIVORALineupBoardTop_.privoRaLineupBoard.PRIVORALineupItemsBoard_.updateData(-99 ,false);
        CMM.current.playSoundEffect("Audio/Qualify/sell");

        // The selection is cleared and isClick reset only after the refresh, so rows stay locked
        // until then.
        allSellCardIds.Clear();
        isClick = false;
        PRIVORALineupBoardTop_.setBtnActive(false);
        privoRaLineupBoard.UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
        transform.PRIVORAClose(false);
        
    }

    void getNoSelectCardIds(PRIVORACard[] privoRaCards, int[] selectIds, int[] cardStartingIds)
    {
        for (int i = 0; i < privoRaCards.Length; i++)
        {
            if (Array.IndexOf(selectIds,privoRaCards[i].id) == -1 &&
                Array.IndexOf(cardStartingIds, privoRaCards[i].id) == -1)
            {
                NoSelectCardIds.Add(privoRaCards[i].id);
            }
        }
    }

    public void onDataChanged(bool changed)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Applies the toggle's new value to every sellable row.
        ChangeAllItemState(changed);
    }

    public void ChangeAllItemState(bool isSelect)
    {
        var len = privoRaSellCardItems_.Count;
        for (int i = 0; i <len ; i++)
        {
            // Each row reports to countNumber, whose id checks keep the total correct when a row
            // already had the same state.
            privoRaSellCardItems_[i].changeTogState(isSelect);
        }
    }

    public   void closeClick()
    {
        // Closing is refused during a sale request.
        if (getClick)
        {
            return;
        }
        PRIVORALineupBoardTop_.setBtnActive(false);
        bgTrans.SetActive(false);
        Vector3 sellButtonPos = PRIVORALineupBoardTop_.getSellButtonPos();
        // Closes with the sell button's position passed as the target.
        transform.PRIVORAMagicalClose(sellButtonPos, true);
    }

    /// <summary>
    /// 针对双排赛算力值变化要及时刷新卖卡中的算力值
    /// </summary>
    void OnUpdateDoubleRowSellCardsInfo()
    {
        // Reads only the rows now under the content transform, so rows that IEloadData has not
        // built yet are skipped.
        PRIVORASellCardItem[] cardItems = cardRectTransform.GetComponentsInChildren<PRIVORASellCardItem>();
        foreach (PRIVORASellCardItem card in cardItems)
        {
            card.OnSellCardsInfo();
        }
    }

    private void OnDestroy()
    {
        // Listeners are removed by event name only when the game manager and the club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateDoubleRowSellCardsInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleRowTeamMateLineupInfo");
        }
    }

}
