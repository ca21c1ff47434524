 /*
  * Drives the screen shown while queued for a match. It counts elapsed seconds upward, shows them
  * in a small and a large panel, and closes once a room is found or the queue is cancelled. A room
  * is picked up in three ways: a pushed notification, a check of the club's
  * notifyClubEntryQualifyMatch field in each FixedUpdate, or a restore request. That request is
  * sent after the wait limit, a pause of more than three seconds, or a reStoreGame push. Push
  * listeners are added in Awake and removed in OnDestroy.
  */
 using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyWaitBoard : MonoBehaviour
{
    [SerializeField]
    protected Text countDownTxt;
    [SerializeField]
    protected Text nameTxt;

    [SerializeField]
    protected Button cancelBtn;

    [SerializeField]
    protected Text countDownBigTxt;
    [SerializeField]
    protected Text nameBigTxt;

    [SerializeField]
    protected Button cancelBigBtn;


    [SerializeField]
    protected Button narrowBtn;
    [SerializeField]
    protected Button enlargeBtn;
   
    [SerializeField]
    protected GameObject smallObj;
    [SerializeField]
    protected GameObject bigObj;

    [SerializeField]
    protected GameObject privoRaConfirmBoard;
    [SerializeField]
    protected Button OnConfirmBtn;
    /// <summary>
    /// startime gates the counter in FixedUpdate. times collects unscaled seconds toward the next
    /// tick. countDowntime is the elapsed whole-second count and starts at 0.
    /// </summary>
    bool startime;
    float times;
    int countDowntime;

    /// <summary>
    /// isServer keeps FixedUpdate from opening the loading board a second time. isMyCancel tells
    /// onCancelMatch that this player started the cancel.
    /// </summary>
    bool isServer;
    bool isMyCancel = false;
    /// <summary>
    /// Whole seconds spent paused, and the realtime when the pause began; both are used by
    /// OnApplicationPause.
    /// </summary>
    int gameHTtime;
    int startHTtime;

    public GameObject nBg_;
    public GameObject iosBg_;

    void Awake()
    {
        // Debug state shows the iOS background and hides the normal one; otherwise it is the
        // reverse.
        if (CMM.current.getDebugState())
        {
            nBg_.SetActive(false);
            iosBg_.SetActive(true);
        }
        else
        {
            nBg_.SetActive(true);
            iosBg_.SetActive(false);
        }
        // The three event names registered here are the same ones OnDestroy removes.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyClubEntryQualifyMatch", onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("reStoreGame", reStoreGameData);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("cancelQualifySignUpRoom", onCancelMatch);
    }
    void Start()
    {
        cancelBtn.onClick.AddListener(setBoardActiveTrue);
        cancelBigBtn.onClick.AddListener(setBoardActiveTrue);
        narrowBtn.onClick.AddListener(narrowClick);
        enlargeBtn.onClick.AddListener(enlargeClick);
        OnConfirmBtn.onClick.AddListener(cancelClick);
        smallObj.SetActive(false);
        bigObj.SetActive(true);
        setBoardActiveFalse();
        countDownTxt.text = PRIVORAMath.TimeSecondToMMSS(countDowntime);
        loadBigTime(countDowntime);
        times = 0;
        startime = true;
        CMM.current.ui.ClearAllBoards();
    }

    public void narrowClick()
    {
        smallObj.SetActive(true);
        bigObj.SetActive(false);
    }
    public void enlargeClick()
    {
        smallObj.SetActive(false);
        bigObj.SetActive(true);
    }


    /// <summary>
    /// Shows the time as four spaced digits in red. For 125 seconds, min is 2 and sec is 5, so the
    /// text reads 0 2 0 5.
    /// </summary>
    void loadBigTime(int time)
    {
        int  timer =Mathf.FloorToInt(time);
        int min = timer / 60;
        int sec = timer % 60;
        string s = string.Format("{0}  {1}    {2}  {3}", min / 10, min % 10,sec/10,sec%10);


        countDownBigTxt.text = string.Format("<color=red>{0}</color>", s.ToString());
    }
    void FixedUpdate()
    {
        if (startime)
        {
            // The count goes up once more than one unscaled second has built up. times is then
            // reset to zero, so any leftover fraction is dropped.
            times += Time.fixedUnscaledDeltaTime;
            if (times > 1)
            {
                countDowntime++;
                countDownTxt.text = PRIVORAMath.TimeSecondToMMSS(countDowntime);
                loadBigTime(countDowntime);
                times = 0;
            }

            // assignMatchWaitTime is in milliseconds. With 60000, a restore is requested once the
            // count passes 60, and the counter stops. A value of 0 or less turns the limit off.
            if (countDowntime > DFCGM.current.PRIVORAPlayerClub.assignMatchWaitTime/1000 && DFCGM.current.PRIVORAPlayerClub.assignMatchWaitTime > 0)
            {
                reStoreGameData();
                startime = false;
            }

        }
        // Also catches a room that was stored on the club without the push handler running;
        // isServer makes this happen once.
        if (DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch != null && !isServer)
        {
            isServer = true;
            loadDataLoading();
        }
    }

    void onDataChanged()
    {
        isServer = true;
        loadDataLoading();
    }

    /// <summary>
    /// Leaves the voice room and shows the loading board. It then clears the stored notification
    /// and the wait flag, so the check in FixedUpdate does not fire again, and closes this board.
    /// </summary>
    void loadDataLoading()
    {
        GMEManager.current.ExitRoom();
        CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
        DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = null;
        DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
        base.transform.PRIVORAClose(true);
    }

    void onCancelMatch()
    {      
        CMM.current.playBackgroudMusic("Audio/Home/community");
        // Only double-row matches have team info, a chat room and a voice room to clear. The
        // teammate-cancelled message is shown only when this player did not start the cancel.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
            DFCGM.current.chatManager.clearMatchRoom();
            GMEManager.current.ExitRoom();
            if (!isMyCancel)   CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("有队友取消匹配，请重新匹配"), 1.5f);
        }
        DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
        base.transform.PRIVORAClose(true);
    }

    public void setBoardActiveTrue()
    {
        privoRaConfirmBoard.SetActive(true);
    }
    public void setBoardActiveFalse()
    {
        privoRaConfirmBoard.SetActive(false);
    }

    void cancelClick()
    {
        setBoardActiveFalse();
        CMM.current.playBackgroudMusic("Audio/Home/community");
        StartCoroutine(IEcancelClick());
    }

    /// <summary>
    /// isMyCancel is set before the request, so a cancel push that arrives meanwhile skips the
    /// teammate message. On a server error the board stays open and keeps counting. If signUpResult
    /// is below zero, it stays open with the cancelling label shown.
    /// </summary>
    public IEnumerator IEcancelClick()
    {
        isMyCancel = true;
        var wrapper = new PRIVORACancelMatchingWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        nameTxt.text = "取消匹配中";
        nameBigTxt.text = "取消匹配中";
        if (wrapper.signUpResult >= 0)
        {
            CMM.current.playBackgroudMusic("Audio/Home/community");
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
            {
                DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
                DFCGM.current.chatManager.clearMatchRoom();
                GMEManager.current.ExitRoom();
            }
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
            base.transform.PRIVORAClose(true);
        }
    }
    void OnDestroy()
    {
        // Skips removal when the manager is gone or the club is null.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubEntryQualifyMatch");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("reStoreGame");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("cancelQualifySignUpRoom");
        }
    }

    public void OnApplicationPause(bool isPause)
    {
        // Records when the app was paused. On resume, a gap of more than three whole seconds
        // requests a restore: paused at 100.4 and resumed at 104.9 gives 104 - 100 = 4.
        if (isPause)
        {
            startHTtime = (int)Time.realtimeSinceStartup;
        }
        else
        {
            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
            if (gameHTtime > 3)
            {
                reStoreGameData();
            }
        }
    }

    void reStoreGameData()
    {
        StartCoroutine(IEOnPause());
    }

    /// <summary>
    /// Asks the server for the current room. A roomId above 0 opens the loading board; any other
    /// value leaves this board as it is.
    /// </summary>
    IEnumerator IEOnPause()
    {
        var wrapper = new notifyClubEntryQualifyMatch();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.roomId > 0)
        {
            loadDataLoading();
        }
    }
}
