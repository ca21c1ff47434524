/*
 * Shows and buys a timed buff for one formation, offered at two price tiers. loadData stores the
 * formation and its two cost entries, fills the price, duration, buff-name and ticket-count
 * labels, then starts a server fetch of formation buffs, which reloadTime turns into a
 * remaining-time label. Each tier button builds a confirmation message, worded differently when
 * tickets fall short, and on confirm runs the purchase coroutine. That coroutine syncs the result,
 * refreshes the countdown and ticket count, and asks boardParent_ to reload its own time. Update
 * then ticks the hh:mm:ss countdown down once per elapsed second until it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJson;
using UniLinq;

    public class PRIVORAChangeFormationDiamondBoard : MonoBehaviour
    {
        [SerializeField]
        protected UnityEngine.UI.Button oneButton_;

        [SerializeField]
        protected UnityEngine.UI.Button longButton_;

        [SerializeField]
        protected UnityEngine.UI.Text oneText_;

        [SerializeField]
        protected UnityEngine.UI.Text longText_;

        [SerializeField]
        protected UnityEngine.UI.Text oneTimeText_;

        [SerializeField]
        protected UnityEngine.UI.Text longTimeText_;

        [SerializeField]
        protected UnityEngine.UI.Text effectiveTimeText_;

        [SerializeField]
        protected UnityEngine.UI.Text effectiveNameText_;

        [SerializeField]
        protected UnityEngine.UI.Text lineupBuffTicketText_;

        /// <summary>
        /// timeStart gates the countdown in Update; reloadTime sets it when an effective buff is
        /// found, and Update clears it when the time runs out. reloadTime puts whole days into hh,
        /// not dd.
        /// </summary>
        bool timeStart = false;
        private int dd, hh, mm, ss;
        /// <summary>
        /// Seconds of frame time gathered since the last countdown tick.
        /// </summary>
        private float elapsedTime_ = 0;
        
        private PRIVORAFormation formation_;
        /// <summary>
        /// Index 0 backs oneButton_ and index 1 backs longButton_; the click handlers read both
        /// indexes, so they expect at least two entries.
        /// </summary>
        private PRIVORAFormationCost[] formationCost_;

        /// <summary>
        /// After each successful purchase, this parent item is told to reloadTime.
        /// </summary>
        public PRIVORAChangeFormationBoardItem boardParent_;
        private PRIVORALineupMatchType lineupMatchType_;
        private void Start()
        {
            oneButton_.onClick.AddListener(oneButton_click);
            longButton_.onClick.AddListener(longButton_click);
            
        }

        /// <summary>
        /// The price and duration labels are set only when there are at least two cost entries;
        /// otherwise they keep their earlier text. The buff name is set in every case, so formation
        /// must be non-null.
        /// </summary>
        public void loadData(PRIVORAFormation formation,PRIVORAFormationCost[] formationCost, PRIVORALineupMatchType lineupMatchType)
        {
            formation_ = formation;
            formationCost_ = formationCost;
            lineupMatchType_ = lineupMatchType;
            if (formationCost != null && formationCost.Length > 1)
            {
                oneText_.text = string.Format("{0}", formationCost[0].costNumber);
                longText_.text = string.Format("{0}", formationCost[1].costNumber);
                oneTimeText_.text = string.Format("强化{0}小时", formationCost[0].hours);
                longTimeText_.text = string.Format("强化{0}小时", formationCost[1].hours);
            }
 
            effectiveNameText_.text = formation.buffedName;
            // Caches the ticket count with negatives clamped to zero: an item number of -3 stores
            // 0, and 5 stores 5. The click handlers compare this cached value against the tier
            // cost.
            DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket = DFCGM.current.PRIVORAPlayerClub.getLineupBuffTicketItem().number > 0 ? DFCGM.current.PRIVORAPlayerClub.getLineupBuffTicketItem().number : 0;
            lineupBuffTicketText_.text = DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket.ToString();

            // The remaining-time label changes only when this fetch returns without a server
            // error.
            StartCoroutine(GetFormationBuffByIdWrapper());
        }

        private void oneButton_click()
        {
            string msg = null;
            CMM.current.playSoundEffect("Audio/hitButton");
            // With enough tickets, the message quotes the cost in tickets; otherwise it offers to
            // exchange the shortfall for currency.
            if (DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket >= formationCost_[0].costNumber)
            {
                msg = string.Format("确定要花费{0} <sprite=ConsumeItem/ConsumeItem702 size=25/> ，强化{1}小时吗？", formationCost_[0].costNumber,formationCost_[0].hours);
            }
            else
            {
                // Shortfall example: cost 10 with 4 tickets gives a = 6, so the message asks to
                // spend 6 currency for 6 tickets. This branch runs only when tickets are below
                // cost, so a is always positive.
                var a = formationCost_[0].costNumber - DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket;
                 msg = string.Format("强化券不足 \n 确定要花费{0} <sprite=PRIVORACurrency/PRIVORACurrency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem702 size=25/>，强化{2}小时吗？", a, a, formationCost_[0].hours);
            }
            
            // The purchase starts only when the confirmation board's OnConfirm fires, and it is
            // sent this tier's cost id.
            CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", msg, "").OnConfirm = () => {
                StartCoroutine(BuyFormationBuffWrapper(formationCost_[0].id));
            };
        }

        /// <summary>
        /// Same flow as oneButton_click, using cost entry 1.
        /// </summary>
        private void longButton_click()
        {
            string msg = null;
            CMM.current.playSoundEffect("Audio/hitButton");
            if (DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket >= formationCost_[1].costNumber)
            {
                msg = string.Format("确定要花费{0} <sprite=ConsumeItem/ConsumeItem702 size=25/> ，强化{1}小时吗？", formationCost_[1].costNumber, formationCost_[1].hours);
            }
            else
            {
                var a = formationCost_[1].costNumber - DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket;
                msg = string.Format("强化券不足 \n 确定要花费{0} <sprite=PRIVORACurrency/PRIVORACurrency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem702 size=25/>，强化{2}小时吗？", a, a, formationCost_[1].hours);
            }

            CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", msg, "").OnConfirm = () => {
                StartCoroutine(BuyFormationBuffWrapper(formationCost_[1].id));
            };
        }


        /// <summary>
        /// Both fetch and purchase request the Qualify match type. On a server error, the coroutine
        /// stops and no label changes. syncToMemory runs before reloadTime and the ticket refresh,
        /// since both read player-club state. The ticket count is re-read afterwards, so the label
        /// shows what is left after spending.
        /// </summary>
        IEnumerator BuyFormationBuffWrapper(int buffId)
        {
            var op = new PRIVORABuyFormationBuffWrapper();
            op.matchType = PRIVORAGameMatchType.Qualify;
            op.formationBuffId = buffId;
            yield return StartCoroutine(op.sync());
            if (op.hasServerError)
            {
                yield break;
            }
            op.syncToMemory();

            reloadTime();
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("强化成功"));
            DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket = DFCGM.current.PRIVORAPlayerClub.getLineupBuffTicketItem().number > 0 ? DFCGM.current.PRIVORAPlayerClub.getLineupBuffTicketItem().number : 0;
            lineupBuffTicketText_.text = DFCGM.current.PRIVORAPlayerClub.lineupBuffTicket.ToString();
            boardParent_.reloadTime();
        }

        /// <summary>
        /// Fetches the formation buffs; on a server error, effectiveTimeText_ keeps its prior text.
        /// </summary>
        IEnumerator GetFormationBuffByIdWrapper()
        {
            var op = new PRIVORAGetFormationBuffsWrapper();
            op.matchType = PRIVORAGameMatchType.Qualify;
            yield return StartCoroutine(op.sync());
            if (op.hasServerError)
            {
                yield break;
            }
            op.syncToMemory();
            reloadTime();
        }

        /// <summary>
        /// Takes the first buff whose formationId matches formation_.id. It measures the time left
        /// against the server's current time rather than the device clock. When the list is null,
        /// has no match, or the match is not effective, the label shows the not-strengthened text.
        /// </summary>
        void reloadTime()
        {
            if (DFCGM.current.PRIVORAPlayerClub.formationBuffs == null)
            {
                effectiveTimeText_.text = string.Format("未强化");
                return;
            }

            var formationBuffItem = DFCGM.current.PRIVORAPlayerClub.formationBuffs.FirstOrDefault(a => a.formationId == formation_.id);

            if (formationBuffItem!=null && formationBuffItem.isEffective)
            {
                TimeSpan timeSpan = formationBuffItem.endTime- formationBuffItem.serverCurrentTime;
                // Days are folded into hours: 1 day 2 h 5 m 9 s gives hh = 26, shown as 26:05:09.
                hh = timeSpan.Hours+timeSpan.Days*24;
                mm = timeSpan.Minutes;
                ss = timeSpan.Seconds;
                timeStart = true;
                effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
            }
            else
            {
                effectiveTimeText_.text = string.Format("未强化");
            }
        }

        /// <summary>
        /// Once more than a second has gathered, the countdown drops by one second and borrows from
        /// the larger units, so 01:00:00 becomes 00:59:59. The accumulator resets to zero rather
        /// than keeping the extra fraction.
        /// </summary>
        private void Update()
        {
            if (timeStart)
            {
                elapsedTime_ += Time.deltaTime;
                if (elapsedTime_ > 1)
                {
                    elapsedTime_ = 0;
                    if (ss > 0)
                    {
                        ss--;
                    }
                    else
                    {
                        if (mm > 0)
                        {
                            mm--;
                            ss = 59;
                        }
                        else
                        {
                            if (hh > 0)
                            {
                                hh--;
                                mm = 59;
                                ss = 59;
                            }
                            else
                            {
                                if (dd > 0) {
                                    dd--;hh = 23;mm = 59; ss = 59;
                                } else {
                                    // At 00:00:00 with dd at zero, the countdown stops and the
                                    // label goes back to the not-strengthened text.
                                    timeStart = false;
                                    effectiveTimeText_.text = string.Format("未强化");
                                }
                            }
                        }
                    }

                    // Once the countdown has stopped, this check keeps the not-strengthened label
                    // from being overwritten.
                    if(timeStart)
                        effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
                }
            }
        }
    }
