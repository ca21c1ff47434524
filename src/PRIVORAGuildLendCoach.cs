/*
 * Shows a dialog that asks to lend a coach to the guild. Load fills the quality frame, head icon
 * and prompt text from the given coach. Confirming runs a server sync coroutine; on success it
 * writes the result to memory, posts a message in guild chat, fires the "updateGuildRent" event,
 * refreshes the guild info board and closes the parent. canClick blocks a second confirm or a
 * cancel while a request is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class PRIVORAGuildLendCoach : MonoBehaviour
{
    [SerializeField]
    protected Text tip_;
    [SerializeField]
    protected Image quality_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Button btnConfirm_;
    [SerializeField]
    protected Button btnCancel;
    PRIVORACoach coach_;
    PRIVORAGuildInfoBoard guildInfoBoard_;

    void Start()
    {
        // Searches from the grandparent, so the dialog must sit two levels below an object that
        // contains the guild info board for RefreshAll to have a target.
        guildInfoBoard_=transform.parent.parent.GetComponentInChildren<PRIVORAGuildInfoBoard>();
        btnConfirm_.onClick.AddListener(ConfirmClick);
        btnCancel.onClick.AddListener(CloseClick);
    }

    public void Load(PRIVORACoach coach)
    {
        // Load must run before a confirm, since OnLendCoachClick reads coach_.
        coach_=coach;
        quality_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor,(int)coach_.quality);
        int index=DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
        headIcon_.sprite=CMM.current.ui.createSprite("CoachHeadIcon/",index);
        tip_.text=DFCI.DFClocalize("租出教练不影响自己使用，你确定租出")+coach_.name+"？";
    }

    bool canClick=true;
    protected void ConfirmClick()
    {
        if(canClick)
        {
            canClick=false;
            StartCoroutine(OnLendCoachClick());
        }
    }

    protected IEnumerator OnLendCoachClick()
    {
        PRIVORALendCoachWrapper lendCoach=new PRIVORALendCoachWrapper();
        lendCoach.coachId=coach_.id;
        lendCoach.quality=coach_.quality;
        yield return StartCoroutine(lendCoach.sync());
        // On a server error the flag is reset so the player can retry, and no memory, chat or
        // board update happens.
        if(lendCoach.hasServerError)
        {
            canClick=true;
            yield break;
        }
        lendCoach.syncToMemory();
        DFCGM.current.chatManager.SendChatInfo(string.Format(DFCI.DFClocalize("我借出了{0}，快去租用吧!"),coach_.name),PRIVORAChatChannel.Union,PRIVORAChatType.Text,0,null,null,null,null,null,null);

        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateGuildRent");
        guildInfoBoard_.RefreshAll();
        // Closes the parent, while CloseClick closes only this transform.
        UIDFCExtend.PRIVORAClose(transform.parent,true);
        canClick=true;
    }

    void CloseClick()
    {
        if(canClick)
        {
            // Ignored while a lend request is pending.
            UIDFCExtend.PRIVORAClose(transform,true);
        }
    }
}
