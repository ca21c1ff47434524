/*
 * Sign-up board for one city match type. LoadData fills the title, three reward rows for first to
 * third place, the ticket count and the entry cost, and darkens the sign-up button once the daily
 * count is used up. Pressing sign up checks the daily count and the queue flag, then asks the
 * player to confirm spending one ticket or, with no ticket, the diamond cost from signItem. On
 * confirm, IEBattle asks the server to start city matching. On success it sets isQualifyWait,
 * opens the group info board and closes this one.
 */
using System.Collections;
using DG.Tweening;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORACityMatchSignBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected Text title_;
    [SerializeField] protected Button signUpBtn_;
    [SerializeField] protected PRIVORADisplayItem signUp_;
    [SerializeField] protected Button closeBtn_;
    [SerializeField] protected Text rewardText_;
    [SerializeField] protected Image reward_;
    [SerializeField] protected PRIVORADisplayItem ticketItem_;
    [SerializeField] protected RectTransform rewardContentTrans_;
    
    [SerializeField] protected GameObject lineUpButtonFx_;
    [SerializeField] protected Button lineUpButton_;
    /// <summary>
    /// Both are set by LoadData and read by BattleClick and IEBattle, so LoadData must run before
    /// the button is pressed.
    /// </summary>
    PRIVORACityMatchTypeInfo privoRaCityMatchInfo_;
    PRIVORACityMatchData privoRaCityMatchData_;

    /// <summary>
    /// The owned ticket found by LoadData; it stays null when none is held, and BattleClick then
    /// falls back to diamond payment.
    /// </summary>
    private PRIVORAItem ticket_;

    /// <summary>
    /// True while IEBattle is running; BattleClick returns at once while it is set.
    /// </summary>
    private bool isClick;
    void Awake()
    {
        closeBtn_.onClick.AddListener(closeClick);
        signUpBtn_.onClick.AddListener(BattleClick);
    }

    public void LoadData(PRIVORACityMatchTypeInfo privoRaCityMatchInfo,PRIVORACityMatchData privoRaCityMatchData)
    {
        privoRaCityMatchInfo_ = privoRaCityMatchInfo;
        privoRaCityMatchData_ = privoRaCityMatchData;
          
        title_.text = privoRaCityMatchData_.name + "城市邀请赛";
        // Clears old rows first so repeated LoadData calls do not stack reward rows.
        UIDFCExtend.PRIVORARemoveAllChildren(rewardContentTrans_);
        // Builds exactly three rows, with i = 0, 1 and 2 mapping to reward1, reward2 and reward3.
        for (int i = 0; i < 3; i++)
        {
            var item = CMM.current.ui.show<PRIVORACityMatchRewardItem>(
                "Prefabs/UI/CityMatch/", rewardContentTrans_);
           if (i == 0)
            {
                item.LoadData("第一名",privoRaCityMatchInfo.reward1.firstGroupItem);    
            }
            else if (i == 1)
            {
                item.LoadData("第二名",privoRaCityMatchInfo.reward2.firstGroupItem);  
            }
            else
            {
                item.LoadData("第三名",privoRaCityMatchInfo.reward3.firstGroupItem);  
            }
        }
        
        
        
    
        bool hasTicket = false;
        // The ticket lookup runs only when the match type defines a specialItem; the owned item is
        // matched by the id of that group's first item.
        if (privoRaCityMatchInfo_.specialItem != null)
        {
            var item = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).FirstOrDefault(a => a.id == privoRaCityMatchInfo_.specialItem.firstGroupItem.id);
            // A held ticket shows its owned count on ticketItem_, for example 4 held shows 4, and
            // the ticket cost on signUp_; otherwise ticketItem_ shows the same ticket with count
            // 0.
            if (item != null && item.number > 0)
            {
                hasTicket = true;
                ticket_ = item;
                var gitem = new PRIVORAItemGroupItem();
                gitem.id = item.id;
                gitem.type = item.type;
                gitem.number = item.number;
                ticketItem_.loadTicketData(gitem);
                ticketItem_.ChangeNumber(gitem.number);
                signUp_.loadTicketData(privoRaCityMatchInfo_.specialItem.firstGroupItem);
                signUp_.ChangeNumber(privoRaCityMatchInfo_.specialItem.firstGroupItem.number);
            }
            else
            {
                var gitem = new PRIVORAItemGroupItem();
                gitem.id = privoRaCityMatchInfo_.specialItem.firstGroupItem.id;
                gitem.type = privoRaCityMatchInfo_.specialItem.firstGroupItem.type;
                gitem.number = 0;
                ticketItem_.loadTicketData(gitem);
                ticketItem_.ChangeNumber(gitem.number);
            }
        }

        // Without a held ticket, the sign-up display shows the signItem cost instead.
        if (!hasTicket)
        {
            signUp_.loadData(privoRaCityMatchInfo_.signItem.firstGroupItem, true, false);
        }
        
        rewardText_.text = string.Format(DFCI.DFClocalize("总奖金：{0}"), privoRaCityMatchInfo_.totalItem.firstGroupItem.number);

        // Darkens the button when cur has reached total, for example 5 of 5; the button still
        // responds, and BattleClick then shows the used-up message.
        if (DFCGM.current.PRIVORAPlayerClub.curCityMatchTime >= DFCGM.current.PRIVORAPlayerClub.totalCityMatchTime)
        {
            signUpBtn_.image.color = Color.black;
        }
        else
        {
            signUpBtn_.image.color = Color.white;
        }
    }

    //开始匹配
    void BattleClick()
    {
        if (isClick)
        {
            return;
        }
        
        if (DFCGM.current.PRIVORAPlayerClub.curCityMatchTime >= DFCGM.current.PRIVORAPlayerClub.totalCityMatchTime)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("今日比赛次数已用完！"), 1.5f);
            return;
        }
        
        // Refuses sign-up while the club is already waiting in a queue; IEBattle sets this flag on
        // success, so a second sign-up stops here.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加城市邀请赛！"), 1.5f);
            return;
        }
        // A held ticket takes priority over diamonds: the confirm text offers one ticket and no
        // diamond check is made.
        if (ticket_ != null && ticket_.number > 0)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
           
            string msg2 = string.Format(DFCI.DFClocalize("确定使用{0}张{1}参加{2}城市邀请赛?"),1, ticket_.name, privoRaCityMatchData_.name);
            var board2 = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", msg2);
            board2.OnConfirm = delegate() {
                StartCoroutine(IEBattle());
            };
            return;
        }

        // The price checked is the signItem number; if the player cannot pay, a currency board
        // opens and no request is sent.
        if (!DFCGM.current.PRIVORAPlayerClub.canPay(PRIVORAClassType.Diamond, privoRaCityMatchInfo_.signItem.firstGroupItem.number))
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData((PRIVORAClassType.Diamond),DFCI.DFClocalize("钻石不足！前往充值？"));
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");
           
            string msg2 = string.Format(DFCI.DFClocalize("确定消费{0}{1}参加{2}城市邀请赛?"),privoRaCityMatchInfo_.signItem.firstGroupItem.number, signUp_.GetName(), privoRaCityMatchData_.name);
            var board2 = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", msg2);
            board2.OnConfirm = delegate() {
                StartCoroutine(IEBattle());
            };
        }
    }


    //开始匹配
    IEnumerator IEBattle()
    {
        // Set before the request so further presses are ignored until the reply arrives.
        isClick = true;
        var op = new PRIVORAStartMatchingWrapper();
        op.matchType = PRIVORAGameMatchType.City;
        op.cityMatchTypeId = privoRaCityMatchInfo_.cityMatchTypeId;
        yield return StartCoroutine(op.sync());
        if (op.hasServerError)
        {
            // Cleared on a server error so the player can try again.
            isClick = false;
            yield break;
        }

        op.syncToMemory();
        // A signUpResult of 0 or more counts as success.
        if (op.signUpResult >= 0)
        {
            // Marks the club as queued, which BattleClick checks to refuse another sign-up.
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
            var item = CMM.current.ui.show<PRIVORACityMatchGroupInfoBorad>(
                "Prefabs/UI/CityMatch/");
            item.LoadData(privoRaCityMatchInfo_, privoRaCityMatchData_);
            UIDFCExtend.PRIVORAClose(transform);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("匹配失败"), 1.5f);
            isClick = false;
        }
        isClick = false;
    }

    
    void closeClick()
    {
        // Restores the community background music before closing, as the list board's close does.
        CMM.current.playBackgroudMusic("Audio/Home/community");
        UIDFCExtend.PRIVORAClose(transform);
    }
    
    
}
