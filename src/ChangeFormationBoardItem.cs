/*
 * Displays one formation choice in a formation-change list: its sprite, name, stat text and buffed
 * player name, a selected highlight, a level lock and a countdown for any active buff. loadData
 * has to run before Start, because Start reads formation_.id to set the first highlight. After
 * that, Update polls the parent LineupBoard's tempFormationId every frame to keep the highlight in
 * step. Update also steps the hh/mm/ss countdown about once a second and fetches the buffs again
 * when it reaches zero. A click stores this formation as the board's tentative choice and passes
 * it to ChangeFormationBoard. The enhance button opens ChangeFormationDiamondBoard, which calls
 * reloadTime on this item after a purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class ChangeFormationBoardItem : MonoBehaviour
{
    /// <summary>
    /// 图片
    /// </summary>
    [SerializeField] private Image image_;
    /// <summary>
    /// 头部阵型名称
    /// </summary>
    [SerializeField] private Text text_;
    /// <summary>
    /// 点击事件
    /// </summary>
    [SerializeField] private Button button_;
    /// <summary>
    /// 已选标记
    /// </summary>
    [SerializeField] private Image seletedImage_;
    /// <summary>
    /// 阵型数值显示
    /// </summary>
    [SerializeField] protected Text propertyMemoText_;
    /// <summary>
    /// 阵型头部降临球星
    /// </summary>
    [SerializeField] protected Text buffedNameText_;
    /// <summary>
    /// 强化按钮
    /// 强化
    /// </summary>
    [SerializeField] protected Button bugButton_;
    [SerializeField] protected Image bugButtonImg_;
    /// <summary>
    /// 阵型有效时间
    /// </summary>
    [SerializeField] protected Text effectiveTimeText_;
    [SerializeField] protected Image textImage_;
    /// <summary>
    /// 锁定标记
    /// </summary>
    [SerializeField] protected Image lockImage_;
    [SerializeField] protected GameObject textimage_;

    /// <summary>
    /// 选中颜色
    /// </summary>
    private Color unSelectedbuffedNameTextColor = new Color(21f/255, 72f/255, 0f);
    private Color unSelectedpropertyMemoTextColor = new Color(93f / 255, 143f / 255, 18f / 255);
    private Color selectedbuffedNameTextColor = new Color(22f / 255, 56f / 255, 82f / 255);
    private Color selectedpropertyMemoTextColor = new Color(22f / 255, 56f / 255, 82f / 255);

    private Formation formation_;//阵型数据
    private FormationCost[] formationCost_;//对应阵型的强化数据
    private LineupBoard lineupBoard_;//当前LineupBoard
    private Lineup lineup_;//阵型数据
    /// <summary>
    /// While true, a buff countdown is running and textImage_ keeps effectiveSprite_, so selection
    /// changes leave that sprite alone.
    /// </summary>
    private bool timeStart;//计时开始
    private int dd;//天数
    /// <summary>
    /// Holds every remaining hour, days included (see reloadTime), so it can go above 23.
    /// </summary>
    private int hh;//时
    private int mm;//分
    private int ss;//秒
    /// <summary>
    /// Collects frame deltas until more than one second has passed, then goes back to 0 for one
    /// countdown step.
    /// </summary>
    private float elapsedTime_ = 0;//临时时间
    public Sprite SelectedSprite_;//选中时间
    public Sprite UnSelectedSprite_;//未选中时间
    public Sprite effectiveSprite_;//有效时间时间
    public Transform boardParent_;//父类
    /// <summary>
    /// Finds the LineupBoard ancestor that Update, click, bugButton_click and the coroutine all
    /// use, then applies the level lock and the first highlight.
    /// </summary>
    void Start()
    {
        //获取当前LineupBoard
        lineupBoard_ = transform.CCFindInParents<LineupBoard>();
        //阵型数据
        lineup_ = lineupBoard_.getLineupData();

        lockImage_.gameObject.SetActive(false);
        // Below club level 30 the enhance button is darkened and the lock shown. This is the same
        // threshold bugButton_click checks.
        if (GM.current.playerClub.level < 30)
        {
            bugButtonImg_.color = Color.black;
            lockImage_.gameObject.SetActive(true);
            textimage_.gameObject.SetActive(false);
        }
        else
        {
            textimage_.gameObject.SetActive(true);
        } 

        //添加事件
        button_.onClick.AddListener(click);
        //强化按钮添加事件
        bugButton_.onClick.AddListener(bugButton_click);
        //如果已选则显示已选图片
        if (formation_.id == lineup_.formationId)
        {
            // The first highlight follows the lineup's saved formationId. From then on Update
            // follows tempFormationId instead.
            seletedImage_.gameObject.SetActive(true);
            // The sprite only changes when no countdown is running, so an active buff keeps its
            // effective-time sprite.
            if (!timeStart)
            {
                textImage_.sprite = SelectedSprite_;
            }
            
            buffedNameText_.color = selectedbuffedNameTextColor;
            propertyMemoText_.color = selectedpropertyMemoTextColor;
        }
    }
    void Update()
    {
        // Unity's object-to-bool check is false when the board is missing or destroyed, and then
        // the selection sync is skipped.
        if (lineupBoard_)
        {
            //当前阵型改变则取消选中状态 对比临时存储的阵型
            if (formation_.id != lineupBoard_.tempFormationId)
            {
                // tempFormationId is set by whichever item was clicked last, so clicking one item
                // takes the highlight off the others on their next Update. The activeSelf check
                // means colours and sprites are only set again when the state changes.
                if (seletedImage_.gameObject.activeSelf)
                {
                    seletedImage_.gameObject.SetActive(false);
                    if (!timeStart)
                    {
                        textImage_.sprite = UnSelectedSprite_;
                    }
                    buffedNameText_.color = unSelectedbuffedNameTextColor;
                    propertyMemoText_.color = unSelectedpropertyMemoTextColor;
                }
            }
            else
            {
                if (!seletedImage_.gameObject.activeSelf)
                {
                    seletedImage_.gameObject.SetActive(true);
                    if (!timeStart)
                    {
                        textImage_.sprite = SelectedSprite_;
                    }
                    buffedNameText_.color = selectedbuffedNameTextColor;
                    propertyMemoText_.color = selectedbuffedNameTextColor;
                }
            }
        }

        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // Setting the value back to 0 drops the part of the frame that went past one second.
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                // Borrows from the next larger unit when a unit is 0. For example, 01:00:00
                // becomes hh 0, mm 59, ss 59 and shows 00:59:59.
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            if (dd <= 0)
                            {
                                // When every unit is 0, the countdown stops, the label goes back
                                // to the not-enhanced text, and the buffs are fetched again so the
                                // expiry is recorded.
                                timeStart = false;
                                effectiveTimeText_.text = string.Format("未强化");
                                textImage_.sprite = UnSelectedSprite_;
                                StartCoroutine(IEGetFormationBuffsWrapper());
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

                // The label is only refreshed while the countdown still runs, so after expiry the
                // text set above stays.
                if(timeStart)
                {
                    textImage_.sprite = effectiveSprite_;
                    effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
                }
            }
        }
    }

    /// <summary>
    /// 点击阵型，选择则改变阵型
    /// </summary>
    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        //保存当前临时阵型ID
        if (lineupBoard_)
        {
            // Stores the tentative choice on the shared board. Every item's Update reads it.
            lineupBoard_.tempFormationId = formation_.id;
        }

        // boardParent_ must be assigned and must carry a ChangeFormationBoard component.
        boardParent_.GetComponent<ChangeFormationBoard>().getInfoFromItem(formation_);
    }

    /// <summary>
    /// 强化按钮 
    /// 强化
    /// </summary>
    private void bugButton_click()
    {
        // Checks the level again even though the lock icon is shown, and refuses to enhance while
        // the match type is Battle.
        CMM.current.playSoundEffect("Audio/hitButton");
        //显示强化板

        if (GM.current.playerClub.level < 30)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级30级开放强化阵型！"), 1.5f);
            return;
        }
        if (lineupBoard_.getLineupMatchType() == LineupMatchType.Battle)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛过程中不能强化阵型"), 1.5f);
            return;
        }
        // show returns the popup instance, which then gets this formation, its cost table and the
        // current match type.
        ChangeFormationDiamondBoard board = CMM.current.ui.show<ChangeFormationDiamondBoard>();
        board.loadData(formation_, formationCost_, lineupBoard_.getLineupMatchType());
        // Lets the popup call reloadTime on this item once a purchase succeeds.
        board.boardParent_ = this;

    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="formation">阵型数据</param>
    public void loadData(Formation formation, FormationCost[] formationCost)
    {
        formation_ = formation;
        formationCost_ = formationCost;
        image_.sprite = CMM.current.ui.createSprite<Formation>(formation.resId);
        text_.text = $"{formation.name}";
        propertyMemoText_.text = formation.propertyMemo;
        buffedNameText_.text = formation.buffedName;
        // Must come after formation_ is assigned, because reloadTime looks up the buff by
        // formation_.id.
        reloadTime();
    }

    /// <summary>
    /// 加载时间
    /// </summary>
    public void reloadTime()
    {
        // A null buff list means not enhanced, and the countdown is not started.
        if (GM.current.playerClub.gameformationBuffs == null)
        {
            effectiveTimeText_.text = string.Format("未强化");
        }
        else
        {
            // Takes the first buff whose formationId matches. FirstOrDefault returns null when
            // none matches.
            FormationBuff formationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == formation_.id);
            if (formationBuff != null && formationBuff.isEffective)
            {
                // Remaining time is measured between two server times, not the device clock.
                TimeSpan timeLong = formationBuff.endTime - formationBuff.serverCurrentTime;
                // For example, 1 day 2 h 3 min 4 s gives hh 26, mm 3, ss 4 and the label
                // "剩余时间：26:03:04".
                hh = timeLong.Hours + (timeLong.Days * 24);
                mm = timeLong.Minutes;
                ss = timeLong.Seconds;
                // Starts the countdown in Update. Calling this again overwrites hh/mm/ss with
                // fresh server values.
                timeStart = true;
                textImage_.sprite = effectiveSprite_;

                buffedNameText_.color = selectedbuffedNameTextColor;
                propertyMemoText_.color = selectedbuffedNameTextColor;
                effectiveTimeText_.text = string.Format("剩余时间：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));

            }
            else
            {
                effectiveTimeText_.text = string.Format("未强化");
            }
        }
    }

    /// <summary>
    /// Reloads the buff list after a countdown expires, choosing the request by the board's current
    /// match type.
    /// </summary>
    IEnumerator IEGetFormationBuffsWrapper()
    {
        // Battle uses the normal request, and Tactics uses the tactician request with the club's
        // cup match. Any other type sends nothing.
        if (lineupBoard_.getLineupMatchType() == LineupMatchType.Battle)
        {
            GetFormationBuffsWrapper wrapper = new GetFormationBuffsWrapper();
            yield return StartCoroutine(wrapper.sync());

            // On a server error the coroutine ends without writing anything to memory.
            if (wrapper.hasServerError)
                yield break;
            wrapper.syncToMemory();
        }
        else if (lineupBoard_.getLineupMatchType() == LineupMatchType.Tactics)
        {
            GetTacticianFormationBuffsWrapper wrapper = new GetTacticianFormationBuffsWrapper();
            wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
                yield break;
            wrapper.syncToMemory();
        }
    }
}
