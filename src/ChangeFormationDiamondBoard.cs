/*
 * A popup where the player buys a timed buff for one formation, opened from a
 * ChangeFormationBoardItem. loadData fills the two options from cost entries 0 and 1 and shows the
 * ticket count. It then starts a buff fetch that ends by calling reloadTime to show the remaining
 * time. Each option button opens a ConfirmBoard, and confirming starts the purchase coroutine.
 * After a successful sync, that coroutine refreshes this countdown, the ticket count and the
 * parent item's countdown through boardParent_. Requests go to the normal or the tactician
 * endpoint depending on lineupMatchType_. Update steps the same hh/mm/ss countdown the item uses,
 * but does not fetch again when it expires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class ChangeFormationDiamondBoard : MonoBehaviour
{
    /// <summary>
    /// 强化一小时点击按钮
    /// </summary>
    [SerializeField] protected Button oneButton_;
    /// <summary>
    /// 强化8小时点击按钮
    /// </summary>
    [SerializeField] protected Button longButton_;
    /// <summary>
    /// 强化一小时显示消耗道具数量
    /// </summary>
    [SerializeField] protected Text oneText_;
    /// <summary>
    /// 强化八小时显示消耗道具数量
    /// </summary>
    [SerializeField] protected Text longText_;
    /// <summary>
    /// 强化一小时显示时
    /// </summary>
    [SerializeField] protected Text oneTimeText_;
    /// <summary>
    /// 强化八小时显示时
    /// </summary>
    [SerializeField] protected Text longTimeText_;
    /// <summary>
    /// 当前强化时间显示
    /// </summary>
    [SerializeField] protected Text effectiveTimeText_;
    /// <summary>
    /// 阵型强化名称
    /// </summary>
    [SerializeField] protected Text effectiveNameText_;
    /// <summary>
    /// 强化券数量
    /// </summary>
    [SerializeField] protected Text lineupBuffTicketText_;

    private bool timeStart;//计时开始
    private int dd;//天数
    private int hh;//时
    private int mm;//分
    private int ss;//秒
    private float elapsedTime_ = 0;//临时时间
    private Formation formation_;//阵型数据
    private FormationCost[] formationCost_;//对应阵型的强化数据
    /// <summary>
    /// Assigned by the item right after the popup is shown. The purchase coroutine calls reloadTime
    /// on it at the end.
    /// </summary>
    public ChangeFormationBoardItem boardParent_;//父类
    /// <summary>
    /// None and Battle use the normal requests, and Tactics uses the tactician ones with the club's
    /// cup match. For any other value no request is sent, but the code after the branch still runs.
    /// </summary>
    private LineupMatchType lineupMatchType_;  //是打比赛，还是战术赛

    /// <summary>
    /// Each button gets its listener once, when the popup starts.
    /// </summary>
    void Start()
    {
        //添加点击强化按钮事件
        oneButton_.onClick.AddListener(oneButton_click);
        //添加点击强化按钮事件
        longButton_.onClick.AddListener(longButton_click);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="formation">阵型数据</param>
    public void loadData(Formation formation, FormationCost[] formationCost, LineupMatchType lineupMatchType)
    {
        formation_ = formation;
        formationCost_ = formationCost;
        lineupMatchType_ = lineupMatchType;
        // The labels are only filled when at least two cost entries exist. Otherwise the prefab
        // text stays.
        if (formationCost != null && formationCost.Length > 1)
        {
            oneText_.text = string.Format("{0}", formationCost[0].costNumber);
            longText_.text = string.Format("{0}", formationCost[1].costNumber);
            oneTimeText_.text = string.Format("强化{0}小时", formationCost[0].hours);
            longTimeText_.text = string.Format("强化{0}小时", formationCost[1].hours);
        }
        effectiveNameText_.text = formation.buffedName;
        // Reads the ticket item's count into the club's lineupBuffTicket, using 0 when the count
        // is not positive.
        GM.current.playerClub.lineupBuffTicket = GM.current.playerClub.getLineupBuffTicketItem().number > 0 ? GM.current.playerClub.getLineupBuffTicketItem().number : 0;
        lineupBuffTicketText_.text = GM.current.playerClub.lineupBuffTicket.ToString();
        // The fetch runs asynchronously, so the remaining-time label updates once it finishes.
        StartCoroutine(GetFormationBuffByIdWrapper());
    }

    /// <summary>
    /// 强化一小时按钮
    /// </summary>
    private void oneButton_click()
    {
        string data = null;
        CMM.current.playSoundEffect("Audio/hitButton");
        // The confirm text depends on whether the tickets cover the cost. For example, a cost of 5
        // with 3 tickets gives missingTickets 2, which the message shows as both the currency
        // amount and the ticket amount.
        if (GM.current.playerClub.lineupBuffTicket >= formationCost_[0].costNumber)
        {
            data = String.Format("确定要花费{0} <sprite=ConsumeItem/ConsumeItem702 size=25/> ，强化{1}小时吗？", formationCost_[0].costNumber, formationCost_[0].hours);
        }
        else
        {
            int missingTickets = formationCost_[0].costNumber - GM.current.playerClub.lineupBuffTicket;
            data = String.Format("强化券不足 \n 确定要花费{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem702 size=25/>，强化{2}小时吗？", missingTickets, missingTickets, formationCost_[0].hours);
        }
        // The purchase only starts on confirm and sends the cost entry's id. The ticket comparison
        // above only chooses the message text.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", data).OnConfirm = delegate {
            StartCoroutine(BuyFormationBuffWrapper(formationCost_[0].id));
        };
    }

    /// <summary>
    /// 强化8小时按钮
    /// </summary>
    private void longButton_click()
    {
        string data = null;
        CMM.current.playSoundEffect("Audio/hitButton");
        // Same flow as the one-hour button, using cost entry 1.
        if (GM.current.playerClub.lineupBuffTicket >= formationCost_[1].costNumber)
        {
            data = String.Format("确定要花费{0} <sprite=ConsumeItem/ConsumeItem702 size=25/> ，强化{1}小时吗？", formationCost_[1].costNumber, formationCost_[1].hours);
        }
        else
        {
            int missingTickets = formationCost_[1].costNumber - GM.current.playerClub.lineupBuffTicket;
            data = String.Format("强化券不足 \n 确定要花费{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem702 size=25/>，强化{2}小时吗？", missingTickets, missingTickets, formationCost_[1].hours);
        }
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", data).OnConfirm = delegate() {
            StartCoroutine(BuyFormationBuffWrapper(formationCost_[1].id));
        };
    }

    /// <summary>
    /// buffId is a FormationCost id. A server error ends the coroutine early, so no refresh and no
    /// success message happen.
    /// </summary>
    IEnumerator BuyFormationBuffWrapper(int buffId)
    {
        if (lineupMatchType_ == LineupMatchType.None || lineupMatchType_ == LineupMatchType.Battle)
        {
            BuyFormationBuffWrapper wrapper = new BuyFormationBuffWrapper();
            wrapper.formationBuffId = buffId;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
                yield break;

            wrapper.syncToMemory();
        }
        else if(lineupMatchType_ == LineupMatchType.Tactics)
        {
            BuyTacticianFormationBuffWrapper wrapper = new BuyTacticianFormationBuffWrapper();
            wrapper.formationBuffId = buffId;
            wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
                yield break;

            wrapper.syncToMemory();
        }

        //重新加载时间
        reloadTime();
        //提示成功信息
        CMM.current.ui.showSingletonMessage("强化成功", 1.5f);
        // Reached after a successful sync or when no branch matched. The reloadTime just before
        // reads the buffs that were synced. The ticket count is read again here because the
        // purchase changes the item count.
        GM.current.playerClub.lineupBuffTicket = GM.current.playerClub.getLineupBuffTicketItem().number > 0 ? GM.current.playerClub.getLineupBuffTicketItem().number : 0;
        lineupBuffTicketText_.text = GM.current.playerClub.lineupBuffTicket.ToString();
        // Restarts the parent item's countdown from the new buff data.
        boardParent_.reloadTime();
    }

    /// <summary>
    /// Fetches the buff list for the current match type, then shows the remaining time through
    /// reloadTime.
    /// </summary>
    IEnumerator GetFormationBuffByIdWrapper()
    {
        if (lineupMatchType_ == LineupMatchType.None || lineupMatchType_ == LineupMatchType.Battle)
        {
            GetFormationBuffsWrapper wrapper = new GetFormationBuffsWrapper();
            yield return StartCoroutine(wrapper.sync());

            // On a server error the coroutine stops before reloadTime, so the label keeps its
            // prefab text.
            if (wrapper.hasServerError)
                yield break;
            wrapper.syncToMemory();
        }
        else if (lineupMatchType_ == LineupMatchType.Tactics)
        {
            GetTacticianFormationBuffsWrapper wrapper = new GetTacticianFormationBuffsWrapper();
            wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
                yield break;

            wrapper.syncToMemory();
        }

        //重新加载时间
        reloadTime();
    }

    /// <summary>
    /// 加载时间
    /// </summary>
    private void reloadTime()
    {
        // Same lookup as the item's reloadTime but without sprite or colour changes. A null list
        // means not enhanced.
        if (GM.current.playerClub.gameformationBuffs == null)
        {
            effectiveTimeText_.text = string.Format("未强化");
        }
        else
        {
            FormationBuff formationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == formation_.id);
            if (formationBuff != null && formationBuff.isEffective)
            {
                // For example, 8 h 0 min 0 s left gives hh 8 and the label "剩余时间：08:00:00".
                TimeSpan timeLong = formationBuff.endTime - formationBuff.serverCurrentTime;
                hh = timeLong.Hours + (timeLong.Days * 24);
                mm = timeLong.Minutes;
                ss = timeLong.Seconds;
                // Starts the Update countdown. A later reload overwrites hh/mm/ss with the new
                // server values.
                timeStart = true;
                effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
            }
            else
            {
                effectiveTimeText_.text = string.Format("未强化");
            }
        }
    }

    void Update()
    {
        // About once a second, takes one second off with a borrowing cascade. For example,
        // 00:01:00 becomes 00:00:59. At 00:00:00 the countdown stops and only the label is reset.
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            if (dd <= 0)
                            {
                                timeStart = false;
                                effectiveTimeText_.text = string.Format("未强化");
                            }
                            else
                            {
                                dd--;
                                hh = 23;
                                mm = 59;
                                ss = 59;
                            }
                        }
                        else
                        {
                            hh--;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        mm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss--;
                }

                if (timeStart)
                {
                    effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
                }
            }
        }
    }
}
