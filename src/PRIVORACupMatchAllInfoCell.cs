/*
 * Shows one cup match in the all-matches board and runs its sign-up and join flow. `loadData`
 * picks the cup art, then shows the sign-up or join button according to the match stage and
 * sign-up state, and starts a one-second countdown towards the close date. While the join window
 * is open, each countdown tick rechecks it; when the countdown ends, the parent board is reloaded
 * and rebuilds every cell. Joining fetches the match info, rejects eliminated clubs, and then
 * opens either the lineup board or the loading board, depending on whether the match has begun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PRIVORACupMatchAllInfoCell : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Button IconBtn;

    [SerializeField]
    protected Text countdownTxt;

    [SerializeField]
    protected Text nameTxt;

    [SerializeField]
    protected Image redImg;

    [SerializeField]
    protected Image bgimage;

    [SerializeField]
    protected Image levelImg;

    [SerializeField]
    protected Button signUpBtn;

    [SerializeField]
    protected Button joinButton;

    /// <summary>
    /// Match shown by this cell, set in `loadData`; when it is null the cell stays blank and no
    /// button is wired.
    /// </summary>
    private PRIVORACupMatchInfo info_;

    PRIVORACupMatchAllInfoBorad PRIVORACupMatchAllInfoBorad_;

    /// <summary>
    /// Every optional widget starts hidden, and `loadData` turns on only the ones that apply to the
    /// match.
    /// </summary>
    void Awake() {
        redImg.gameObject.SetActive(false);
        signUpBtn.gameObject.SetActive(false);
        joinButton.gameObject.SetActive(false);
        countdownTxt.gameObject.SetActive(false);
        nameTxt.gameObject.SetActive(false);
    }



    /// <summary>
    /// Set before `joinCupMatch` starts and cleared on each of its exits, so taps while a join
    /// request is in flight are ignored.
    /// </summary>
    private bool isJoinBtnClick = false;

    void IconBtnClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORACupMatchGroupInfoBorad>("Prefabs/UI/CupMatch/").loadData(info_);

        
    }


    public void loadData(PRIVORACupMatchInfo info=null,PRIVORACupMatchAllInfoBorad PRIVORACupMatchAllInfoBorad=null) {

        // Resetting both flags lets a reused cell start with a closed join window before the stage
        // checks below.
        timeOut=false;

        openMatchCountDown=false;

        PRIVORACupMatchAllInfoBorad_=PRIVORACupMatchAllInfoBorad;
        info_ = info;
        if (info==null) {
            return;
        }
        IconBtn.onClick.AddListener(IconBtnClick);

        PRIVORACupMatchIcon icon = PRIVORAEntityFactory.create<PRIVORACupMatchIcon>(info.matchTypeId);

        bgimage.sprite = CMM.current.ui.createSprite<HonorCup>(icon.icon);

        levelImg.sprite= CMM.current.ui.createSprite<NewCupMathLogo>(icon.icon);
        nameTxt.text = info_.cupMatchName;
        nameTxt.gameObject.SetActive(true);

        TimeSpan dateSpan = info.cupMatchCloseDate - DFCGM.current.PRIVORAPlayerClub.serverCurrentTime;

        string curText=getStageName(info.cupMatchBigStage);
        // The countdown runs 3 seconds past the close date; e.g. a close 60 s ahead gives 63,
        // while a close 10 s in the past gives -7, which clears the countdown text.
        int downTime=(int)dateSpan.TotalSeconds+3;

        // Stage 2 is sign-up: the button either opens the sign-up board or is blackened with a
        // status label.
        if (info.cupMatchBigStage==2) {
            
            if (info.signUpState==0) {

                signUpBtn.gameObject.SetActive(true);
                signUpBtn.onClick.AddListener(signUpClick);
            }
            else if(info.signUpState==0&& info.matchId != DFCGM.current.PRIVORAPlayerClub.cupMatchId)
            {
                signUpBtn.gameObject.SetActive(true);
                signUpBtn.image.color=Color.black;
                signUpBtn.GetComponentInChildren<Text>().text=DFCI.MatchCodelocalize("不可报名");
            }
            else {
                signUpBtn.gameObject.SetActive(true);
                signUpBtn.image.color=Color.black;
                signUpBtn.GetComponentInChildren<Text>().text=DFCI.MatchCodelocalize("已报名");
            }

            // During sign-up the icon opens the reward board instead of the group info board.
            IconBtn.onClick.RemoveAllListeners();
            IconBtn.onClick.AddListener(()=>signUpOverClick());
            
            if(info.cupMatchCloseDate<DFCGM.current.PRIVORAPlayerClub.serverCurrentTime)
            {
                
               // Once the close date has passed during sign-up, a 5-second countdown labelled as
               // matching runs; when it ends, the board reloads.
               StartCoroutine(CountDownTime(DFCI.MatchCodelocalize("匹配中..."),5));
            }
        } else if (info.cupMatchBigStage > 2 && info.cupMatchBigStage == 4 && info.signUpState > 0) {
            if (!DFCGM.current.PRIVORAPlayerClub.haveWaitMatch) {
                StartCoroutine(syncMatchInfo());
                
            }  else {


                joinButton.onClick.RemoveAllListeners();

                joinButton.onClick.AddListener(() => onJoinOnClick());

                joinButton.gameObject.SetActive(true);

                MatchCountDown();
            }
        }
       
        if ( downTime > 0) {
            countdownTxt.gameObject.SetActive(true);
            StartCoroutine(CountDownTime(curText, downTime)); 
        }else {
            countdownTxt.text=null;
        }
        
    }

    /// <summary>
    /// Notifies the server of the club's waiting match, then rereads `haveWaitMatch` from memory.
    /// If there is still no match, the join button is shown blackened with `isOver` set, so taps
    /// only report that results are being settled.
    /// </summary>
    IEnumerator syncMatchInfo() {
        notifyClubWaitMatch req = new notifyClubWaitMatch();

        req.cupMatchId = info_.matchId;

        yield return StartCoroutine(req.sync());

        if (req.hasServerError) {
            yield break;
        }

        req.syncToMemory();


        if(DFCGM.current.PRIVORAPlayerClub.haveWaitMatch){ 
            
            joinButton.onClick.RemoveAllListeners();
            
            joinButton.onClick.AddListener(() => onJoinOnClick());

            joinButton.gameObject.SetActive(true);

            MatchCountDown();
           
        }else {
            
            joinButton.onClick.RemoveAllListeners();
            isOver=true;
            joinButton.onClick.AddListener(() => onJoinOnClick());
            joinButton.image.color=Color.black;
            joinButton.gameObject.SetActive(true);

        }
    }

    void signUpOverClick()
    {
             CMM.current.ui.showScale<PRIVORACupMatchRewardBoard>("Prefabs/UI/CupMatch/").LoadData(info_.matchId);
    }

    private bool isOver=false;
    /// <summary>
    /// The checks run in order: qualifying wait, settling, join window closed, then request already
    /// running; only a tap that passes all of them starts a join.
    /// </summary>
    private void onJoinOnClick() {
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加杯赛！"), 1.5f);
            return;
        }

        if (isOver) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛结算中请稍后..."), 1.5f);
            return;
        }

        if (timeOut) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已超过进入比赛时间"), 1.5f);
            return;
        }

        if (isJoinBtnClick) {
            return;
        }

        isJoinBtnClick = true;
        StartCoroutine(joinCupMatch());
    }

    /// <summary>
    /// On a server error or an eliminated club, the flag is reset and no board opens.
    /// </summary>
    IEnumerator joinCupMatch() {
        

        getCupMatchInfoWrapper req = new getCupMatchInfoWrapper();

        req.matchId = info_.matchId;

        yield return StartCoroutine(req.sync());

        if (req.hasServerError) {
            isJoinBtnClick = false;
            yield break;
        }

        req.syncToMemory();

        if (DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.isOut == 1) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已被淘汰"), 1.5f);
            isJoinBtnClick = false;
            yield break;
        }
        // Clears the persistent UI layer before either board is added.
        UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
        // Seconds until `waitMatchBeginTime`; a positive value means the match has not started, so
        // the lineup board opens for setup, with the double-row lineup type for double-row cups.
        var delay = (DFCGM.current.PRIVORAPlayerClub.waitMatchBeginTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;

        if (delay > 0) {
            var setLineUpBoard = CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");

            if (info_.matchType == PRIVORAGameMatchType.CupDoubleRow) {
                setLineUpBoard.SetLineUpType(PRIVORALineUpType.CupDoubleRowMatch);
            }
        } else {
            // Once the begin time has passed, the room is entered, and the loading board is placed
            // on the persistent UI layer a frame later.
            var req2 = new PRIVORAEnterRoomWrapper();

            yield return StartCoroutine(req2.sync());

            if (req2.hasServerError) {
                isJoinBtnClick = false;
                yield break;
            }

            req2.syncToMemory();
        
            yield return null;


            CMM.current.ui
                .show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
        }
        // `matchType` is stored only when one of the two boards was opened.
        DFCGM.current.PRIVORAPlayerClub.matchType= info_.matchType;
        isJoinBtnClick = false;
    }

    private bool timeOut=false;
    private bool openMatchCountDown=false;
    
        /// <summary>
        /// A single realtime wait is reused for every tick, so the countdown ignores time scale.
        /// </summary>
        WaitForSecondsRealtime waitOneSeconds = new WaitForSecondsRealtime(1f);

    /// <summary>
    /// The counter drops before it is drawn, so a start of 5 shows 4 down to 0 over five seconds.
    /// Each tick also rechecks the join window while it is open. At the end, the board found in the
    /// parents reloads and replaces this cell.
    /// </summary>
    IEnumerator CountDownTime(string name, int countDowntime) {
        
        while (countDowntime > 0) {
            if(openMatchCountDown&&!timeOut)
            {
                MatchCountDown();
            }
            countDowntime--;
            countdownTxt.text = name + "\n" + "<color=red>" + PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime) + "</color>";
            yield return waitOneSeconds;
        }
        UIDFCExtend.PRIVORAFindInParents<PRIVORACupMatchAllInfoBorad>(transform).reload();
    }

    /// <summary>
    /// `leftTime` is the seconds until `waitJoinRoomEndTime`. At or below zero, the join button is
    /// blackened and `timeOut` blocks joining; otherwise `openMatchCountDown` makes `CountDownTime`
    /// recheck each second.
    /// </summary>
    void MatchCountDown() {
        
       int leftTime= (int)(DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).
        TotalSeconds;
        if( leftTime<= 0) {
            joinButton.image.color=Color.black;
            timeOut=true;
            openMatchCountDown=false;
            return;
        }
        openMatchCountDown=true;
       
    }

    /// <summary>
    /// The board reference is passed on so the sign-up board receives the all-matches board along
    /// with the match id, type id and name.
    /// </summary>
    void signUpClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORACupMatchSignUpBorad>("Prefabs/UI/CupMatch/").loadData(info_.matchId,info_.matchTypeId,info_.cupMatchName,PRIVORACupMatchAllInfoBorad_);
    }

    /// <summary>
    /// Maps a stage number to its countdown label. Stage 4 builds a round label from the zero-based
    /// start and current rounds. Stage 5 shows a result label when curRound is 6 and a next-round
    /// label otherwise. Any other value returns an error label.
    /// </summary>
    string getStageName(int stage)
    {
        switch(stage)
        {
            case 0:
                return "杯赛未开启";
            case 1:
                return "报名开启倒计时";
            case 2:
                return "报名阶段";
            case 3:
                return "匹配阶段";
            case 4:
                return PRIVORACupMatchRound.GetCupMatchRound(info_.startRound-1,info_.curRound-1);
            case 5:
                if (info_.curRound==6) {
                    return "比赛结果展示";
                }
                return "下一轮比赛倒计时";
            default:
                return "比赛阶段错误";
        }
    }


}
