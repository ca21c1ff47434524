/*
 * Lets the player pick up to three unlocked cards and post a sell suggestion to the double-row
 * team chat. Start wires the buttons, keeps only the club's cards whose lockClubId is 0, and
 * spawns one item per card across frames. Each later OnEnable clears the selection, then filters
 * and rebuilds the list again. Card items report picks through addItem and removeItem into
 * selectItem, and confirClick turns that list into message text plus an id array for sendChat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAChatMatchCooperationSell : MonoBehaviour
{
    [SerializeField]
    protected Transform content;
    [SerializeField]
    protected Button okButtons;
    [SerializeField]
    protected Button noBttons;
    [SerializeField]
    protected PRIVORAChatMatchCooperation chatMatchCooperation;

    private PRIVORACard[] privoRaCard;
    /// <summary>
    /// Stays true until Start runs. Unity calls OnEnable before the first Start, so the first
    /// enable is skipped and Start does the initial load instead.
    /// </summary>
    private bool isStart = true;

    void OnEnable()
    {
        if (!isStart)
        {
            init();
        }
    }

    void Start()
    {
        okButtons.onClick.AddListener(confirClick);
        noBttons.onClick.AddListener(closeClick);
        isStart = false;
        privoRaCard = getPrepCards(DFCGM.current.PRIVORAPlayerClub.cards);
        StartCoroutine(loadData());
    }

    /** 筛选卡牌 */
    public PRIVORACard[] getPrepCards(PRIVORACard[] cardsData)
    {
        // dic is reused across calls, so it is cleared first. Dictionary.Add throws if two
        // unlocked cards share an id.
        dic.Clear();
        foreach (PRIVORACard card in cardsData)
        {
            if (card.lockClubId == 0)
            {
                dic.Add(card.id, card);
            }
        }

        return dic.Values.ToArray();
    }

    Dictionary<int, PRIVORACard> dic = new Dictionary<int, PRIVORACard>();

    IEnumerator loadData()
    {
        UIDFCExtend.PRIVORARemoveAllChildren(content);
        for (int i = 0; i < privoRaCard.Length; i++)
        {
            CMM.current.ui.show<PRIVORAChatMatchCooperationCardItem>("Prefabs/UI/Chat/", content).loadData(privoRaCard[i], this);
            // Waiting for the end of the frame after each item spreads the spawning over several
            // frames, one item per frame.
            yield return new WaitForEndOfFrame();
        }
    }

    private List<PRIVORACard> selectItem = new List<PRIVORACard>();
    void init()
    {
        selectItem.Clear();
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<PRIVORAChatMatchCooperationCardItem>().setSelectAvtive(false);
        }
        privoRaCard = getPrepCards(DFCGM.current.PRIVORAPlayerClub.cards);
        StartCoroutine(loadData());
    }

    public void addItem(PRIVORACard privoRaCard)
    {
        selectItem.Add(privoRaCard);
    }

    public void removeItem(PRIVORACard privoRaCard)
    {
        selectItem.Remove(privoRaCard);
    }

    public bool isItemLenght()
    {
        // True once three or more cards are picked.
        return selectItem.Count >= 3;
    }

    string strPos = "";
    void confirClick()
    {
        // strPos is a field that sendChat reads, so it must be rebuilt here before sendChat runs.
        // Names are joined with "、" with none after the last, so picks A, B, C give "A、B、C".
        strPos = "";
        if (selectItem.Count > 0)
        {
            for (int i = 0; i < selectItem.Count; i++)
            {
                if (i == selectItem.Count - 1)
                {
                    strPos = strPos + selectItem[i].name;
                }
                else
                {
                    strPos = strPos + selectItem[i].name + "、";
                }
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("至少选择一个球员"), 1.5f);
            return;
        }

        // Ids are passed in pick order, matching the order of the names in strPos.
        sendChat(selectItem.Select(a => a.id).ToArray());
    }

    void sendChat(int[] ids)
    {
        // The structured message carries the club's doubleRowTeamId and the picked card ids. It is
        // attached to the text message on the DoubleRowTeam channel with type DoubleRow.
        PRIVORAChatDoubleRowMsg chatDoubleRowMsg = DFCGM.current.chatManager.CreatePRIVORAChattDoubleRowMsg(DFCGM.current.PRIVORAPlayerClub.doubleRowTeamId, 0, ids, PRIVORAGameMatchType.DoubleRow);
        DFCGM.current.chatManager.SendChatInfo(("建议卖出" + strPos + "球员"), PRIVORAChatChannel.DoubleRowTeam, PRIVORAChatType.DoubleRow, 0, null, null, null, chatDoubleRowMsg, null, null);

        chatMatchCooperation.close();
    }

    void closeClick()
    {
        // Hides the panel with setActive(false), while a confirmed send goes through close().
        chatMatchCooperation.setActive(false);
    }



}
