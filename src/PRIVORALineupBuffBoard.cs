/*
 * Drives the lineup screen's bonus buttons: each click plays a sound and opens a detail board, and
 * the girl, coach and formation details are replaced by a message during club battles. Start finds
 * the enclosing lineup board and sets button visibility from the player club's state.
 * loadFormationTime turns the formation buff's end time into remaining seconds and starts a
 * coroutine that updates the countdown text once per second. When the count runs out, the
 * coroutine darkens the formation button. The formation tip board receives the remaining count at
 * the moment of the click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using System.Collections.Generic;

public class PRIVORALineupBuffBoard : MonoBehaviour
{
    [SerializeField]
    protected Button girlBuffButton_;
    [SerializeField]
    protected Button coachBuffButton_;
    [SerializeField]
    protected Button formationButton_;
    [SerializeField]
    protected GameObject formationEffect_;
    [SerializeField]
    protected Button matchAttrsButton_;
    [SerializeField]
    protected GameObject matchAttrsEffect_;
    [SerializeField]
    protected Text TimeText_;   // 阵型buff倒计时
    [SerializeField]
    protected Button towerBuffButton_;
    [SerializeField]
    protected Button starCardButton_;
    [SerializeField]
    protected Button restCardButton_;
   
    PRIVORALineupBoard lineupBoard_;
    #region override
    /// <summary>
    /// Listeners are added once here, so OnInit rerunning Start adds no duplicate handlers.
    /// </summary>
    private void Awake()
    {
        this.girlBuffButton_.onClick.AddListener(this.girlBuffButton_click);
        this.coachBuffButton_.onClick.AddListener(this.coachBuffButton_click);
        this.formationButton_.onClick.AddListener(this.formationButton_click);
        this.matchAttrsButton_.onClick.AddListener(this.matchAttrsButton_clock);
        this.towerBuffButton_.onClick.AddListener(this.towerBuffButton_click);
        this.starCardButton_.onClick.AddListener(this.starCardButton_click);
        this.restCardButton_.onClick.AddListener(this.restCardButton_click);
    }

    private void Start()
    {
        this.TimeText_.gameObject.SetActive(false);
        // Resolved in Start, not Awake; the girl, coach, formation, match-attribute and
        // formation-change handlers parent their boards to it, so they depend on Start having run.
        this.lineupBoard_ = this.transform.PRIVORAFindInParents<PRIVORALineupBoard>();
        this.loadMatchAttrsAvtive();
        this.matchAttrsEffect_.SetActive(false);
        this.formationEffect_.SetActive(false);
        // The tower button is shown only when buffArray is non-null and has at least one entry.
        this.towerBuffButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.buffArray != null && DFCGM.current.PRIVORAPlayerClub.buffArray.Length > 0);//buff加成
        // The rest-card button is hidden only for Practice matches.
        this.restCardButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice);//补时卡
    }

    public void OnInit()
    {
        // Rerunning Start also hides TimeText_ and both effects, so an active countdown must be
        // restored by calling loadFormationTime after this.
        this.Start();
    }

    public void OnRelease()
    {

    }
    #endregion

    #region 女主加成
    private void girlBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (DFCGM.current.PRIVORAPlayerClub.getClubBattle)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("抢分大战小秘书加成无效！"), 1.5f);
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORALineUpSecretaryTip>("Prefabs/UI/Lineup/", lineupBoard_.transform).loadData(DFCGM.current.PRIVORAPlayerClub.getLineupSecretaryClothId, DFCGM.current.PRIVORAPlayerClub.getLineupSecretaryFashionClothId);
        }
    }
    #endregion

    #region 教練加成
    private void coachBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (DFCGM.current.PRIVORAPlayerClub.getClubBattle)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("抢分大战教练加成无效！"), 1.5f);
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORALineUpCoachTip>("Prefabs/UI/Lineup/", lineupBoard_.transform).LoadData(DFCGM.current.PRIVORAPlayerClub);
        }
    }
    #endregion

    #region 阵型
    private void formationButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (DFCGM.current.PRIVORAPlayerClub.getClubBattle)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("抢分大战阵型加成无效！"), 1.5f);
        }
        else
        {
            var formation = PRIVORAEntityFactory.create<PRIVORAFormation>(DFCGM.current.PRIVORAPlayerClub.lineup.formationId);
            if (DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff != null && DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff.isEffective)
            {
                // countDowntime is passed by value, so the board gets the seconds left at click
                // time while the coroutine keeps counting here.
                CMM.current.ui.show<PRIVORAFormationTipBorad>("Prefabs/UI/Lineup/", lineupBoard_.transform).loadData(formation, DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff, countDowntime);
            }
            else
            {
                // With no effective buff, a confirm dialog is shown, and confirming goes through
                // gotoClick's score check.
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("没有阵容加成，是否前往加成？")),"")
                    .OnConfirm = delegate
                    {
                        this.gotoClick();
                    };
            }
        }
    }

    /// <summary>
    /// Remaining formation-buff seconds, shared by loadFormationTime, the coroutine and the
    /// formation tip.
    /// </summary>
    int countDowntime;
    public void loadFormationTime()
    {
        countDowntime = 0;
        if (DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff != null)
        {
            // Truncated to whole seconds, e.g. 90.7 s left gives 90; an expired buff gives zero or
            // less and takes the else branch.
            countDowntime = (int)(DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff.endTime - DFCGM.current.PRIVORAPlayerClub.getLineupFormationBuff.serverCurrentTime).TotalSeconds;
        }
        if (countDowntime > 0)
        {
            // White marks an active formation buff and black marks none, matching the coroutine's
            // reset.
            TimeText_.gameObject.SetActive(true);
            formationButton_.image.color = Color.white;
            this.CountDown(); 
        }
        else
        {
            TimeText_.gameObject.SetActive(false);
            formationButton_.image.color = Color.black;
        }
    }
    private IEnumerator CountDownTime_;

    public void CountDown()
    {
        // Stopping the old coroutine keeps repeated loads from running two loops that would each
        // decrement the shared counter every second.
        if (this.CountDownTime_ != null)
        {
            this.StopCoroutine(this.CountDownTime_);
        }
        this.CountDownTime_ = this.CountDownTime();
        this.StartCoroutine(this.CountDownTime_);
    }


    IEnumerator CountDownTime()
    {
        // Starting from 3, the loop shows 3, 2 and 1 for one real second each and leaves the
        // counter at 0. Realtime waits ignore Time.timeScale.
        while (countDowntime > 0)
        {
            TimeText_.text = PRIVORAMath.TimeAllSecondToHHMMSS(countDowntime);
            countDowntime--;
            yield return new WaitForSecondsRealtime(1);
        }
        // A countdown started from a positive value always ends at exactly zero, so this resets
        // the button and hides the text.
        if (countDowntime == 0)
        {
            formationButton_.image.color = Color.black;//是否有加成。暂时处理 背景色为黑
            TimeText_.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 比赛属性加成
    public void loadMatchAttrsAvtive()
    {
        // The button is shown if any of the three club checks on matchAttrs or societyBuffs holds.
        if (DFCGM.current.PRIVORAPlayerClub.isUseCoreGameResyktLose(DFCGM.current.PRIVORAPlayerClub.matchAttrs) ||
            DFCGM.current.PRIVORAPlayerClub.isUseCoreGameResyktLosePos(DFCGM.current.PRIVORAPlayerClub.matchAttrs) ||
            DFCGM.current.PRIVORAPlayerClub.haveSocietyBuff(DFCGM.current.PRIVORAPlayerClub.societyBuffs)
            ) // 选人属性为空 显示属性加成
        {
            // The scale animation plays only when the button goes from hidden to shown, so
            // repeated loads don't restart it.
            if (!matchAttrsButton_.gameObject.activeSelf)
            {
                matchAttrsButton_.gameObject.SetActive(true);
                matchAttrsButton_.transform.runAction(new CCSequence(
                    new CCScaleTo(0.0f, 0.3f),
                    new CCScaleTo(1.0f, 0.4f)
                    ));
            }
        }else
        {
            matchAttrsButton_.gameObject.SetActive(false);
        }
    }

    public void playMatchAttrsEffect()
    {
        // Turning the object off and then on restarts anything that runs on activation, so the
        // effect replays even if it is already showing.
        matchAttrsEffect_.SetActive(false);
        matchAttrsEffect_.SetActive(true);
    }

    public void playFormationEffect_()
    {

        formationEffect_.SetActive(false);
        formationEffect_.SetActive(true);
    }
    private void gotoClick()
    {
        // Formation change is blocked below a qualify score of 200: 199 gets the message and 200
        // opens the board.
        if (DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre < 200)//C级联赛
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("C级联赛开放阵型选择功能"), 1.5f);
            return;
        }
        CMM.current.ui.showPRIVORAScale<PRIVORAChangeFormationBoard>("Prefabs/UI/Lineup/", lineupBoard_.transform).topGoto();
    }
    private void matchAttrsButton_clock()
    {
        CMM.current.ui.showPRIVORAScale<PRIVORAMatchAttrsBorad>("Prefabs/UI/Lineup/", lineupBoard_.transform).loadData(DFCGM.current.PRIVORAPlayerClub.matchAttrs, DFCGM.current.PRIVORAPlayerClub.societyBuffs);
    }

    #endregion

    #region 塔楼buff
    private void towerBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Unlike the lineup boards, the tower board is not parented to the lineup board; it
        // receives a localized title and the club's buffArray.
        CMM.current.ui.show<PRIVORATowerBuffBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(DFCI.DFClocalize("胜利加成"), DFCGM.current.PRIVORAPlayerClub.buffArray, 0, false);
    }
    #endregion

    #region 星卡
    private void starCardButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAStarCardBorad>("Prefabs/UI/Lineup/");
    }
    #endregion

    #region 补时卡
    private void restCardButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARestCardBorad>("Prefabs/UI/Lineup/");
    }
    #endregion
}
