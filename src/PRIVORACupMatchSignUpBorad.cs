/*
 * Runs the sign-up dialog for one cup. loadData stores the match id, type id and parent board,
 * then IEloadData fetches the cup status. It lists rewards and entry requirements, shows the entry
 * cost, and wires the button to the plain cup flow or the double-row flow according to the
 * returned match type. Any unmet requirement clears canSignUp, which signUp checks before sending
 * a request. A plain sign-up that succeeds records the cup on the player's club and reloads the
 * parent board; a double-row request that succeeds opens PRIVORADoubleRowBoard and closes both
 * this board and the parent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchSignUpBorad : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text tips;

    [SerializeField]
    protected Button signUpBtn;

    [SerializeField]
    protected Transform reward;

    [SerializeField]
    protected Transform condition;

    [SerializeField]
    protected Text costText;

    [SerializeField]
    protected Transform costContent;
    PRIVORACupMatchAllInfoBorad PRIVORACupMatchAllInfoBorad_;
    

    /// <summary>
    /// -99 marks a board that has not been given a match; signUp refuses to send a request while
    /// matchId still holds it.
    /// </summary>
    int matchId = -99;
    int matchTypeId_ = -99;
    /// <summary>
    /// Starts true and is only ever cleared, by an unmet requirement in IEloadData or by a failed
    /// signUp attempt; after that, every click shows the unmet-conditions message.
    /// </summary>
    bool canSignUp = true;

    void signUpCilic()
    {
        StartCoroutine(signUp());
    }

    private IEnumerator signUp()
    {
        if (canSignUp)
        {
            if (matchId == -99)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("杯赛id错误"), 1.5f);
                canSignUp = false;
                yield break;
            }

            PRIVORAStartMatchingWrapper wrapper = new PRIVORAStartMatchingWrapper();
            wrapper.matchType = PRIVORAGameMatchType.Cup;
            wrapper.matchId = matchId;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                canSignUp = false;
                yield break;
            }

            wrapper.syncToMemory();
            // signUpResult 0 is success, -5 means the club is already entered, and any other value
            // is reported as a full event; the board closes in all three cases.
            if (wrapper.signUpResult == 0)
            {
                // Recorded on the player's club in memory; the parent board, if one was passed in,
                // is then reloaded.
                DFCGM.current.PRIVORAPlayerClub.cupMatchId = matchId;
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名成功！"), 1.5f);
                if (PRIVORACupMatchAllInfoBorad_ != null)
                {
                    PRIVORACupMatchAllInfoBorad_.reload();
                }
                UIDFCExtend.PRIVORAClose(transform ,true);
                yield break;
            }
            else if (wrapper.signUpResult == -5)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已报名杯赛，无法多次报名"), 1.5f);
                UIDFCExtend.PRIVORAClose(transform, true);
                yield break;
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("本次活动人数已满，请下次提早报名。"), 1.5f);
                UIDFCExtend.PRIVORAClose(transform, true);
                yield break;
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("不满足报名条件"), 1.5f);
            canSignUp = false;
        }
    }

    public void loadData(int matchId, int matchTypeId,string cupMatchName, PRIVORACupMatchAllInfoBorad privoRaCupMatchAllInfoBorad)
    {
        this.matchId = matchId;
        this.matchTypeId_ = matchTypeId;
        tips.text = cupMatchName;
        PRIVORACupMatchAllInfoBorad_ = privoRaCupMatchAllInfoBorad;
        StartCoroutine(IEloadData(matchId));
    }


    private IEnumerator IEloadData(int matchId)
    {
        getCupStatusWrapper wrapper = new getCupStatusWrapper();
        wrapper.matchId = matchId;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        // Same tier filter as PRIVORACupMatchRewardBoard: indices 0 through max - startRound, so 8
        // tiers with startRound 3 show six items.
        for (int i = 0, max = wrapper.Reward.Length; i < max; i++)
        {if (i <= max - wrapper.startRound)
            {
                CMM.current.ui.show<PRIVORACupMatchRewardItem>("Prefabs/UI/CupMatch/", reward).loadData(i, wrapper.Reward[i], wrapper.matchType);
            }
                     
        }

        for (int i = 0, max = wrapper.requires.Length; i < max; i++)
        {
            // Each requirement becomes one line of the form name：min-max, and its qualified flag
            // is passed to the condition item for display.
            string temp = string.Format("{0}：{1}-{2}", wrapper.requires[i].name, wrapper.requires[i].min, wrapper.requires[i].max);
            CMM.current.ui.show<PRIVORACupMatchSignUpConditionItem>("Prefabs/UI/CupMatch/", condition).loadData(temp, wrapper.requires[i].qualified);
            if (wrapper.requires[i].qualified == 0)
            {
                canSignUp = false;
            }
        }

        // The button gets its listener only after the status request succeeds, so clicks before
        // then, or after a server error, do nothing in this class.
        if(wrapper.matchType == PRIVORAGameMatchType.Cup) { signUpBtn.onClick.AddListener(signUpCilic); }
        else { signUpBtn.onClick.AddListener(doubleRowsignUpCilic); }

        bool isNone = true;
        bool hasSpecial = false;
        if (wrapper.specialItem != null)
        {
            // The special item counts only if the player holds at least one; it is then the only
            // cost shown, and the money costs are skipped.
            PRIVORAItem item = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).FirstOrDefault(a => a.id == wrapper.specialItem.firstGroupItem.id);
            if (item != null && item.number > 0)
            {
                isNone = false;
                hasSpecial = true;
                PRIVORADisplayItem displayItem = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", costContent);
                displayItem.loadTicketData(wrapper.specialItem.firstGroupItem);
                displayItem.ChangeNumber(wrapper.specialItem.firstGroupItem.number);
            }
        }

        if (!hasSpecial)
        {
            if(wrapper.moneyRequires != null)
            {
                for (int i = 0; i < wrapper.moneyRequires.groupItems.Length; i++)
                {
                    // Entries with a zero amount are left out; null entries pass this test and are
                    // handed on to loadData.
                    if (wrapper.moneyRequires.groupItems[i] == null || wrapper.moneyRequires.groupItems[i].number != 0)
                    {
                        isNone = false;
                        CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", costContent).loadData(wrapper.moneyRequires.groupItems[i]);

                    }
                }
            }
           
        }
        
        // isNone stays true when nothing was shown, including when moneyRequires is null, and the
        // cost label then shows the free text.
        if (isNone)
        {
            costText.text = DFCI.MatchCodelocalize("报名费用: 免费");
        }
    }

    bool isClick;
    private void doubleRowsignUpCilic()
    {
        // isClick blocks repeated clicks while a request runs; it is cleared on a server error or
        // after the new board opens.
        if (isClick) { return; }
        isClick = true;
        StartCoroutine(signUpDoubleRow());
    }
    private IEnumerator signUpDoubleRow()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        PRIVORADoubleRowBuildTeamWrapper wrapper = new PRIVORADoubleRowBuildTeamWrapper();
        wrapper.doubleRowMatchType = PRIVORAGameMatchType.CupDoubleRow;
        wrapper.matchId = matchId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        // On success, the team info goes to the double-row board together with matchTypeId_, and
        // both dialogs are closed.
        wrapper.syncToMemory();
        PRIVORADoubleRowBoard temp = CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/");
        temp.loadData(wrapper.doubleRowTeamInfo);
        temp.SetCupMatchTypeId(matchTypeId_);
         UIDFCExtend.PRIVORAClose(transform, true);
        UIDFCExtend.PRIVORAClose(PRIVORACupMatchAllInfoBorad_.transform, true);
        isClick = false;
    }
}
