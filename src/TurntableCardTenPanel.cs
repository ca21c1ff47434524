/*
 * Shows the results of a ten-spin in a grid, adding one DrawCardItem per non-null reward and one
 * per frame, and sorts the rewards into lists by type. Afterwards four coroutines post chat
 * messages for Legend, DiamondCard and GodCard rewards to the player's area BigHorn and World
 * channels. Each coroutine then clears the list it used. Card rewards are queued only when their
 * id matches a SignBaller entry and they have one of those three rarities.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurntableCardTenPanel : CCMaskBehaviour
{
    [SerializeField]
    RectTransform gridObject_;
    [SerializeField]
    Button closeBtn_;

    ItemGroup itemGroup_;

    List<Card> allCardList = new List<Card>();
    List<Card> signCardList = new List<Card>();
    List<Card> cardToCardSoulStoneList = new List<Card>();
    List<Card> signCardNoSignBoardList = new List<Card>();
    List<Card> cardSoulStoneList = new List<Card>();
    List<Card> fetterLevelList = new List<Card>();

    bool isItem = true;

    void Start()
    {
        closeBtn_.onClick.AddListener(closeClick);
    }

    public void loadData(ItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;
        this.gameObject.SetActive(true);
        StartCoroutine(IELoadData(itemGroup_));
    }

    public IEnumerator IELoadData(ItemGroup itemGroup)
    {
        // isItem is true only on the first call, so only that call waits one frame before building
        // the grid.
        if (isItem)
        {
            isItem = false;
            yield return new WaitForEndOfFrame();
        }

        // Removes the previous spin's cells before the new results are added.
        UIExtend.CCRemoveAllChildren(gridObject_);

        // Loaded once per call and scanned linearly for each card reward.
        SignBaller[] signBallers = CCEntityFactory.createBySource<SignBaller>();

        for (int i = 0, count = itemGroup.groupItems.Length; i < count; i++)
        {
            ItemGroupItem groupItem = itemGroup.groupItems[i];

            if (groupItem == null)
            {
                continue;
            }

            // Every reward, whatever its type, is created as a Card from its id, which supplies
            // the name and rarity used in the messages.
            Card card = CCEntityFactory.create<Card>(groupItem.id);

            allCardList.Add(card);

            if (itemGroup.groupItems[i].type == ClassType.Card)
            {
                for (int j = 0, maxCount = signBallers.Length; j < maxCount; j++)
                {
                    if (card.id == signBallers[j].cardId)
                    {
                        signCardList.Add(card);

                        FIFAAbilityEnum color = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card, false);

                        // Only these three rarities are queued for a message; signCardList also
                        // keeps matched cards of other rarities.
                        if (color == FIFAAbilityEnum.Legend || color == FIFAAbilityEnum.DiamondCard || color == FIFAAbilityEnum.GodCard)
                        {
                            signCardNoSignBoardList.Add(card);
                        }

                        break;
                    }
                }
            }
            else if (itemGroup.groupItems[i].type == ClassType.CardToCardSoulStone)
            {
                cardToCardSoulStoneList.Add(card);
            }
            else if (itemGroup.groupItems[i].type == ClassType.CardSoulStone)
            {
                cardSoulStoneList.Add(card);
            }
            else if (itemGroup.groupItems[i].type == ClassType.FetterLevelUpDebris)
            {
                fetterLevelList.Add(card);
            }

            // The reward type is passed so the cell can display it. The yield spreads the cells
            // over frames, so ten rewards take ten frames.
            CMM.current.ui.show<DrawCardItem>(gridObject_).loadData(card, null, itemGroup.groupItems[i].type);
            yield return new WaitForEndOfFrame();
        }

        // The four coroutines run side by side, each reading its own list field and clearing it
        // when finished.
        StartCoroutine(addCardInfo(fetterLevelList, AddDrawCardType.FetterLevelUpHorse));
        StartCoroutine(addCardInfo(signCardNoSignBoardList, AddDrawCardType.DrawCardHorse));
        StartCoroutine(addCardInfo(cardToCardSoulStoneList, AddDrawCardType.CardToCardSoulStoneHorse));
        StartCoroutine(addCardInfo(cardSoulStoneList, AddDrawCardType.CardSoulStoneHorse));
    }

    private void addCard(string FIFAAbilityLevel, string color, string cardName, AddDrawCardType type)
    {
        string chatContent = "";

        switch (type)
        {
            case AddDrawCardType.FetterLevelUpHorse:
                chatContent = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>默契卡<color={2}>{3}</color>。"), color, FIFAAbilityLevel, color, cardName);
                break;
            case AddDrawCardType.CardSoulStoneHorse:
                chatContent = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星合约碎片<color={2}>{3}</color>。"), color, FIFAAbilityLevel, color, cardName);
                break;
            case AddDrawCardType.CardToCardSoulStoneHorse:
                // This label matches the DiamondCard rarity passed by addCardInfo. That rarity
                // uses a longer template with the fixed colour #ffb100 and adds the club name and
                // a source label as {4} and {5}.
                if (FIFAAbilityLevel.Equals("世界级"))
                    chatContent = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{4}</color>俱乐部从<color=#ff7200>{5}</color>获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，升星在即。"), "#ffb100", FIFAAbilityLevel, "#ffb100", cardName, GM.current.playerClub.name, "球探转盘");
                else
                    chatContent = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，升星在即。"), color, FIFAAbilityLevel, color, cardName);

                break;
            case AddDrawCardType.DrawCardHorse:
                if (FIFAAbilityLevel.Equals("世界级"))
                    chatContent = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{4}</color>俱乐部从<color=#ff7200>{5}</color>获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，球队实力大增。"), "#ffb100", FIFAAbilityLevel, "#ffb100", cardName, GM.current.playerClub.name, "球探转盘");
                else
                    chatContent = string.Format(l.localize("俱乐部签约了<color={0}>{1}</color>球星<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);

                break;
        }

        // The channel id is the area id, "=", then the channel name, so area 12 gives
        // "12=BigHorn".
        string chatKey1 = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.BigHorn.ToString();

        GM.current.im.addChat(new ChatData() { message = chatContent, userNickName = GM.current.playerClub.name, channel = ChatChannel.BigHorn, channelId = chatKey1 }, false);

        string chatKey2 = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd.ToString();

        GM.current.im.addChat(new ChatData() { message = chatContent, userNickName = GM.current.playerClub.name, channel = ChatChannel.Wolrd, channelId = chatKey2 }, false);
    }

    IEnumerator addCardInfo(List<Card> CardList, AddDrawCardType type)
    {
        // The loop runs over a copy, so clearing the list afterwards does not affect it.
        Card[] cardArray = CardList.ToArray();

        for (int i = 0, count = cardArray.Length; i < count; i++)
        {
            Card card = cardArray[i];

            FIFAAbilityEnum color = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card, false);

            // Rarity picks the label and colour. Any other rarity gets no message but still costs
            // one frame.
            if (color == FIFAAbilityEnum.GodCard)
            {
                //红色
                addCard("神级", "red", card.name, type);
            }
            else if (color == FIFAAbilityEnum.DiamondCard)
            {
                addCard("世界级", "#ff6000", card.name, type);
            }
            else if (color == FIFAAbilityEnum.Legend)
            {
                //黄色
                addCard("传说级", "yellow", card.name, type);
            }

            yield return new WaitForEndOfFrame();
        }

        // Clearing the list that matches the type stops the next spin from repeating these
        // messages.
        switch (type)
        {
            case AddDrawCardType.FetterLevelUpHorse:
                this.fetterLevelList.Clear();
                break;
            case AddDrawCardType.CardSoulStoneHorse:
                this.cardSoulStoneList.Clear();
                break;
            case AddDrawCardType.CardToCardSoulStoneHorse:
                this.cardToCardSoulStoneList.Clear();
                break;
            case AddDrawCardType.DrawCardHorse:
                this.signCardNoSignBoardList.Clear();
                break;
        }
    }

    void closeClick()
    {
        // Closes this panel through the shared UI close helper.
        UIExtend.CCClose(transform, true);
    }
}
