/*
 * Confirmation panel for lending a player card to the guild. load fills the avatar, colour frame,
 * step border and prompt from a card, and records the board mode (1 or 2) and an index. Start
 * wires the confirm button to Click and the cancel button to CCClose, and finds the sibling guild
 * boards. Click runs OnRentCardClick, which sends the lend request for the current mode, reloads
 * the rent board and closes this panel and the card bag board. Cancelling while a request is in
 * flight re-fetches rent data and reloads the card bag before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LenCard : MonoBehaviour
{
    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button button_;

    public Button OnCancel;

    [SerializeField]
    protected Image cardColorImg_;

    [SerializeField]
    public Image avatar_;

    [SerializeField]
    public Image stepImg_;

    private Card bagCard;

    private int Board;
    private int Index;

    private GuildInfoBoard guildInfoBoard_;
    private GuildCardBagBoard guildCardBagBoard_;

    private List<SocietyLeaseInfo> Info;

    private int showFIFAAbility;

    void Start()
    {
        // Both boards are searched among the parent's children, so this panel has to sit under the
        // same parent as them, or the fields stay null and later calls throw.
        guildInfoBoard_ = transform.parent.GetComponentInChildren<GuildInfoBoard>();
        guildCardBagBoard_ = transform.parent.GetComponentInChildren<GuildCardBagBoard>();
        button_.onClick.AddListener(Click);
        OnCancel.onClick.AddListener(CCClose);
    }

    private void CCClose()
    {
        // canClick is false only while a lend request is running, and in that case cancel goes
        // through refresh instead of closing at once.
        if (!canClick)
        {
            StartCoroutine(refresh());
            return;
        }
        UIExtend.CCClose(transform, true);
    }

    IEnumerator refresh()
    {
        GetSocietyRentWrapper wrapper = new GetSocietyRentWrapper();
        wrapper.beginLeaseInfoNum = -1;
        wrapper.endLeaseInfoNum = -1;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops here, so the panel is not closed.
        if (wrapper.hasServerError) { yield break; }
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
        // The card bag board is reset to mode 1 and reloaded from 0,0 one frame after the new data
        // is written to memory.
        guildCardBagBoard_.Board = 1;
        guildCardBagBoard_.load(0,0);
        UIExtend.CCClose(transform, true);
    }

    public void load(Card card, int Board, int Index)
    {
        bagCard = card;
        this.Board = Board;
        this.Index = Index;
        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, bagCard.resId);
        // The value for true chooses the colour frame sprite. It is then overwritten with the
        // value for false, which OnRentCardClick sends with the lend request.
        showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(bagCard, true);
        cardColorImg_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, showFIFAAbility);
        showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(bagCard, false);
        // A borderResId of zero or less means the card has no step border, so the image is hidden.
        if (bagCard.stepsLayer.borderResId > 0)
        {
            stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(bagCard.stepsLayer.borderResId);
        }
        else
        {
            stepImg_.gameObject.SetActive(false);
        }
        text_.text = "租出球员不影响自己使用，你确定租出" + bagCard.name + "？";
    }

    protected void Click()
    {
        if (canClick)
        {
            // canClick is cleared before the coroutine starts, so repeated taps cannot send
            // duplicate lend requests.
            canClick = false;
            StartCoroutine(OnRentCardClick());
        }
    }

    private bool canClick = true;
    protected IEnumerator OnRentCardClick()
    {
        // Mode 1 lends the card directly and announces it in the union chat.
        if (Board == 1)
        {
            var wrapper = new LendCardWrapper();
            wrapper.lendCardId = bagCard.id;
            wrapper.showFIFAAbility = showFIFAAbility;
            yield return StartCoroutine(wrapper.sync());
            // 请求失败
            if (wrapper.hasServerError)
            {
                // Resetting canClick lets the user try again after a failed request.
                canClick = true;
                yield break;
            }
            wrapper.syncToMemory();
            canClick = true;
            // A failure while building or posting the chat notice is only logged, so the boards
            // are still refreshed and the panels closed.
            try
            {
                string pos = GM.current.playerClub.getCardPosChName(bagCard.footballerPosition1);
                // The channel id joins the area id, the enum name and the society id, for example
                // area 3 and society 42 give "3=Union=42".
                string cid = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Union.ToString()
                    + "=" + GM.current.playerClub.societyId.ToString();

                GM.current.im.addChat(new ChatData()
                {
                    message = string.Format("我借出了{0}{1}，快去租用吧!", pos, bagCard.name),
                    userNickName = GM.current.playerClub.name,
                    channel = ChatChannel.Union,
                    channelId = cid,
                },
                  false);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            guildInfoBoard_.guildRentBoard_.Load();
            guildInfoBoard_.RefreshAll();
            UIExtend.CCClose(transform, true);
            UIExtend.CCClose(guildCardBagBoard_.transform, true);
            yield return new WaitForEndOfFrame();
        }

        // Mode 2 lends against an existing lease entry, with Index sent as the societyLeaseId.
        if (Board == 2)
        {
            var wrapper_ = new LendCardByBorrowInfoWrapper();
            wrapper_.lendCardId = bagCard.id;
            wrapper_.societyLeaseId = Index;
            yield return StartCoroutine(wrapper_.sync());
            if (wrapper_.hasServerError)
            {
                yield break;
            }
            Debug.Log(wrapper_.societyLeaseInfo.lendCardInfo[0].name);
            wrapper_.syncToMemory();
            // Only the rent board is reloaded here, while mode 1 also calls RefreshAll on the info
            // board.
            guildInfoBoard_.guildRentBoard_.Load();
            UIExtend.CCClose(transform, true);
            UIExtend.CCClose(guildCardBagBoard_.transform, true);
            yield return new WaitForEndOfFrame();
        }
    }
}
