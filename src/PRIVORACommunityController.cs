/*
 * Drives the community (home) scene. Start shows a loading board and registers a push listener,
 * then walks a chain of guide and match-state checks; on the first entry of a session it first
 * runs a fixed series of server requests. It then opens at most one board or plays the intro
 * animation. Shared state lives mostly on DFCGM.current: playFirstEnterGameMainActor decides
 * whether the intro runs, and each popup sets haveShowBoard and, unless the state is
 * GuideAfterActor, resets that state to Normal so the intro is skipped. Every exit from Start ends
 * in startEnd, which removes the loading board; the intro reaches it through the honor base
 * animation and finishes in playAnimationUIEnd, which starts the background image cycle and the
 * daily ad check. Update polls a pending payment while DFCGM.current.isCommunityPaymentCheck is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SimpleJson;
using System;

/// <summary>
/// Unity runs Start as a coroutine, Update each frame and OnDestroy on teardown; the public fields
/// are scene references assigned in the Inspector.
/// </summary>
public class PRIVORACommunityController : MonoBehaviour {

	public GameObject leftButtons_;
	public GameObject rightButtons_;
    public GameObject headButtons_;
    public GameObject topButtons_;
	public GameObject bottomButtons_;
	public GameObject chatObject_;
	/// <summary>
	/// playRightActorIEnumerator cycles imageIndex through 0 to 4, so this array needs at least
	/// five entries.
	/// </summary>
	public Image[] images_;
    public GameObject honorRoom_;
    public GameObject activityCountDown_;
    public GameObject honorRoomCupEffect_;
	/// <summary>
	/// Hidden when the intro starts and shown again only by the right-panel callback, and then only
	/// when checkCityMatchShow is true and debug state is off.
	/// </summary>
	public GameObject btnSocietyMatchAnimator;
    /// <summary>
    /// Hidden when the intro starts and shown by the same callback whenever debug state is off,
    /// whatever checkCityMatchShow returns.
    /// </summary>
    public GameObject btnSocietyMatchEffect;
    public Image honorRoomDiZuo_;
    public Image honorRoomCup_;
    public Image honorRoomSingle_;
    public Image honorRoomDouble_;
    public Text honorRoomText_;
    public GameObject qualityStarSSSGroup_;
    /// <summary>
    /// Enabled with shake set to 1 at about 1.4 seconds into the intro's sound timeline.
    /// </summary>
    public PRIVORACameraShake cCCameraShake;
    /// <summary>
    /// Set whenever a popup or restored board is opened; it blocks the 1107 guide near the end of
    /// Start and the ad popup in showAds.
    /// </summary>
    private bool haveShowBoard;

	/// <summary>
	/// Created by playAnimationUI and destroyed by playAnimationUIEnd, so the two must run as a
	/// pair.
	/// </summary>
	private PRIVORAPlayAnimatorMaskBoard playAnimatorMaskBoard_;
    /// <summary>
    /// Shown first thing in Start and destroyed by startEnd, which nulls it so a second call leaves
    /// it alone.
    /// </summary>
    private PRIVORALoadingBoard100 loadingBoard100_;
    /// <summary>
    /// Index of the image to fade in next; wraps from 5 back to 0. Both indexes start at 0, so the
    /// first cycle skips the fade-out step.
    /// </summary>
    private int imageIndex;
    private int lastIndex;
    /// <summary>
    /// Created again on each run of playRightActorIEnumerator and reused for every frame wait in
    /// that run.
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame;
    /// <summary>
    /// Accumulates CMM.current.deltaTime between payment polls; reset to 0 each time it passes 1.5.
    /// </summary>
    private float waitTime;
    /// <summary>
    /// Base delay in seconds for the intro; the head, bottom, top and chat groups start at offsets
    /// of 1 or 2 from it.
    /// </summary>
    private float baseDelayTime = 3;
	/// <summary>
	/// Number of payment polls since the last reset; once it passes 10 the polling stops.
	/// </summary>
	private int GetPaymentTransStateCount = 0;
	/// <summary>
	/// True while a payment poll request is in flight; a coroutine started while it is set exits at
	/// once, so requests never overlap.
	/// </summary>
	private bool isExe = false;
	private bool isNeedUpdateAppleTransData = false;
	private bool isExeAppleTransData = false;
	private bool isNeedUpdateSteamTransData = false;
	private bool isExeSteamTransData = false;
	/// <summary>
	/// Set only on the first entry of a session and read by showAds, which clears it so the ad
	/// popup is tried at most once.
	/// </summary>
	private bool fromLogin =false;
    /// <summary>
    /// True when no ad record exists or the server's day is later than the saved lastShowTime day.
    /// </summary>
    private bool todayShow;
    /// <summary>
    /// Set when an ad board is actually shown; it triggers saving the show time and is then
    /// cleared.
    /// </summary>
    private bool isShow;
	protected void Awake()
	{
	}
	/// <summary>
	/// Builds the intro animation from timed action sequences. The side panels slide in from 1000
	/// units off screen and fade in after baseDelayTime (3 s); the head and bottom bars follow at 4
	/// s; the top buttons pop from 5 s; the chat and countdown panels fade in at 5 s. The honor
	/// room has its own faster timeline. The chat sequence's last step calls playAnimationUIEnd.
	/// </summary>
	private void playAnimationUI()
	{
		// The mask board is kept so playAnimationUIEnd can destroy it when the chat sequence
		// finishes.
		playAnimatorMaskBoard_ = CMM.current.ui.show<PRIVORAPlayAnimatorMaskBoard>("Prefabs/Common/");
		btnSocietyMatchAnimator.SetActive(false);
		btnSocietyMatchEffect.SetActive(false);
		// The layout position is captured before the offset is applied, and CCMoveTo later returns
		// the panel to exactly that spot.
		var pos = rightButtons_.transform.localPosition;
		Vector3 mTargetPos = new Vector3(pos.x, pos.y, pos.z);
		rightButtons_.transform.localPosition = rightButtons_.transform.localPosition + new Vector3(1000, 0, 0);

		// Zero target and zero duration put the panel at zero alpha at once, so it stays invisible
		// during the 3 s delay.
		CCFadeAllTo a1 = new CCFadeAllTo(0f, 0);
		CCDelayTime b1 = new CCDelayTime(baseDelayTime);

        CCFadeAllTo a = new CCFadeAllTo(1f, 1.5f);
		CCEaseExponentialOut c = new CCEaseExponentialOut(new CCMoveTo(mTargetPos, 1.5f));
		// The spawn runs the eased move and the fade together, so the panel slides and appears at
		// the same time.
		CCSpawn d = new CCSpawn(c, a);

		CCDelayTime e = new CCDelayTime(2);

		// Runs after the right panel has arrived and restores the society match button and its
		// effect; debug state keeps both hidden.
		CCCallFunc f = new CCCallFunc(() => {
			if (DFCGM.current.checkCityMatchShow())
			{
					if (CMM.current.getDebugState()){
						btnSocietyMatchAnimator.SetActive(false);	
					}else{
						btnSocietyMatchAnimator.SetActive(true);	
					}
			}
			if (CMM.current.getDebugState()){
				btnSocietyMatchEffect.SetActive(false);	
			}else{
				btnSocietyMatchEffect.SetActive(true);	
			}
		});
		// Order matters: hide, wait baseDelayTime, slide and fade in, then show the buttons.
		CCSequence seq = new CCSequence(a1, b1, d, f);
		rightButtons_.transform.runAction(seq);


		// The left panel mirrors the right one, pushed 1000 units to the left, with the same delay
		// and duration but no final callback.
		var posL = leftButtons_.transform.localPosition;
		Vector3 mTargetPosL = new Vector3(posL.x, posL.y, posL.z);
		leftButtons_.transform.localPosition = leftButtons_.transform.localPosition + new Vector3(-1000, 0, 0);

		CCFadeAllTo a1L = new CCFadeAllTo(0f, 0);
		CCDelayTime b1L = new CCDelayTime(baseDelayTime);

		CCFadeAllTo aL = new CCFadeAllTo(1f, 1.5f);
		CCEaseExponentialOut cL = new CCEaseExponentialOut(new CCMoveTo(mTargetPosL, 1.5f));
		CCSpawn dL = new CCSpawn(cL, aL);

		CCSequence seqL = new CCSequence(a1L, b1L, dL);
		leftButtons_.transform.runAction(seqL);

		var posHB = headButtons_.transform.localPosition;
		Vector3 mTargetPosHB = new Vector3(posHB.x, posHB.y, posHB.z);
		// The head bar starts 200 units above its place and drops back after baseDelayTime + 1 = 4
		// s.
		headButtons_.transform.localPosition = headButtons_.transform.localPosition + new Vector3(0, 200, 0);
		CCEaseExponentialOut dHB = new CCEaseExponentialOut(new CCMoveTo(mTargetPosHB, 1f));

        CCDelayTime b1HB = new CCDelayTime(baseDelayTime + 1);
		CCSequence seqHB = new CCSequence(b1HB, dHB);
		headButtons_.transform.runAction(seqHB);

        var posBB = bottomButtons_.transform.localPosition;
        Vector3 mTargetPosBB = new Vector3(posBB.x, posBB.y, posBB.z);
        // The bottom bar starts 200 units below its place and rises back after the same 4 s delay.
        bottomButtons_.transform.localPosition = bottomButtons_.transform.localPosition + new Vector3(0, -200, 0);
          CCEaseExponentialOut dBB = new CCEaseExponentialOut(new CCMoveTo(mTargetPosBB, 1f));

        CCDelayTime b1BB = new CCDelayTime(baseDelayTime + 1);
        CCSequence seqBB = new CCSequence(b1BB, dBB);
        bottomButtons_.transform.runAction(seqBB);

        // Children are walked from last to first, and the delay grows with (gsCount - 1 - i), so
        // the last child pops first. With 4 children, child 3 starts at 3 + 2 + 0 = 5.0 s and
        // child 0 at 5 + 0.9 = 5.9 s.
        var gsCount = topButtons_.transform.childCount;
		for (int i = gsCount - 1; i >=0; i--)
		{
			Transform gs = topButtons_.transform.GetChild(i);
			if (gs != null)
			{
	
				// Each button is scaled to 0, waits its staggered delay, grows to 1.3, pauses 0.1
				// s, then settles to 1, which gives an overshoot pop.
				CCScaleTo aT = new CCScaleTo(0, 0);

				CCDelayTime c1 = new CCDelayTime(baseDelayTime + 2 + 0.3f * (gsCount - 1 - i));
				CCScaleTo bT = new CCScaleTo(1.3f, 0.3f);
				CCDelayTime cT = new CCDelayTime(0.1f);
				CCScaleTo d1 = new CCScaleTo(1f, 0.2f);

				CCSequence seq1 = new CCSequence(aT, c1, bT, cT, d1);
				gs.transform.runAction(seq1);
			}
		}
        // The chat panel is hidden until 5 s and then fades in; when the fade ends,
        // playAnimationUIEnd runs, so this sequence decides when the whole intro counts as
        // finished.
        CCFadeAllTo a2 = new CCFadeAllTo(0f, 0);
        CCDelayTime b2 = new CCDelayTime(baseDelayTime + 2);
        CCFadeAllTo c2 = new CCFadeAllTo(1f, 1.5f);
        CCCallFunc d2 = new CCCallFunc(() =>
        {
            playAnimationUIEnd();
        });
        CCSequence c2Seq = new CCSequence(a2, b2, c2, d2);
        chatObject_.transform.runAction(c2Seq);

        // The activity countdown uses the same hide, 5 s delay and fade-in timing as the chat
        // panel.
        CCFadeAllTo a3 = new CCFadeAllTo(0f, 0);
        CCDelayTime b3 = new CCDelayTime(baseDelayTime + 2);
        CCFadeAllTo c3 = new CCFadeAllTo(1f, 1.5f);
        CCCallFunc d3 = new CCCallFunc(() =>
        {

        });
        CCSequence c3Seq = new CCSequence(a3, b3, c3, d3);
        activityCountDown_.transform.runAction(c3Seq);


        // The cup effect stays off until the cup lands, when funcHonorCup turns it on.
        honorRoomCupEffect_.SetActive(false);
        var posHonor = honorRoom_.transform.localPosition;
        Vector3 mTargetPosHonor = new Vector3(posHonor.x, posHonor.y, posHonor.z);
        // The honor room is placed at its parent's origin and then, after baseDelayTime, eases
        // back to the layout position captured above.
        honorRoom_.transform.localPosition = new Vector3(0,0,0);
        CCEaseExponentialIn moveHonor = new CCEaseExponentialIn(new CCMoveTo(mTargetPosHonor, 0.5f));
        CCDelayTime delayHonor = new CCDelayTime(baseDelayTime);
        CCSequence actHonor = new CCSequence(delayHonor, moveHonor);
        honorRoom_.transform.runAction(actHonor);

        var posHonorCup = honorRoomCup_.transform.localPosition;
        Vector3 mTargetPosHonorCup = new Vector3(posHonorCup.x, posHonorCup.y, posHonorCup.z);
        // The cup starts 600 units above its place and, after 0.6 s, eases down over 0.8 s, so it
        // lands about 1.4 s in.
        honorRoomCup_.transform.localPosition = honorRoomCup_.transform.localPosition + new Vector3(0, 600, 0);
        CCEaseExponentialIn moveHonorCup = new CCEaseExponentialIn(new CCMoveTo(mTargetPosHonorCup, 0.8f));
        CCDelayTime delayHonorCup = new CCDelayTime(0.6f);
        CCCallFunc funcHonorCup = new CCCallFunc(() =>
        {
            honorRoomCupEffect_.SetActive(true);
        });
        CCSequence actHonorCup = new CCSequence(delayHonorCup, moveHonorCup, funcHonorCup);
        honorRoomCup_.transform.runAction(actHonorCup);

        // The base is scaled and faded to zero. After 0.1 s it calls startEnd, which removes the
        // loading board on intro paths, and then it scales and fades back in.
        CCScaleTo scaleHonorDiZuoS = new CCScaleTo(0, 0);
        CCFadeAllTo fadeHonorDiZuoS = new CCFadeAllTo(0, 0);
        CCDelayTime delayHonorDiZuo = new CCDelayTime(0.1f);
        CCCallFunc funcHonorDiZuoS = new CCCallFunc(() =>
        {
            startEnd();
        });
        CCScaleTo scaleHonorDiZuo = new CCScaleTo(1, 0.5f);
        CCFadeAllTo fadeHonorDiZuo = new CCFadeAllTo(1, 0.5f);
        CCSpawn spawnHonorDiZuo = new CCSpawn(scaleHonorDiZuo, fadeHonorDiZuo);
        CCSequence actHonorDiZuo = new CCSequence(scaleHonorDiZuoS, fadeHonorDiZuoS, delayHonorDiZuo, funcHonorDiZuoS, spawnHonorDiZuo);
        honorRoomDiZuo_.transform.runAction(actHonorDiZuo);

        // The single and double badges animate only when they are already active, so an inactive
        // one stays hidden; the text always animates.
        if (honorRoomSingle_.gameObject.activeSelf)
        {
            createHonorRoomActor(honorRoomSingle_.transform);
        }

        if (honorRoomDouble_.gameObject.activeSelf)
        {
            createHonorRoomActor(honorRoomDouble_.transform);
        }

        createHonorRoomActor(honorRoomText_.transform);
        // The star group gets the same hide, 2 s wait and grow-in as createHonorRoomActor, but
        // only when it is active.
        if (qualityStarSSSGroup_.gameObject.activeSelf)
        {
            CCFadeAllTo fadeHonorStarS = new CCFadeAllTo(0, 0);
            CCScaleTo scaleHonorStarS = new CCScaleTo(0, 0);
            CCDelayTime delayHonorStar = new CCDelayTime(2);
            CCScaleTo scaleHonorStar = new CCScaleTo(1, 0.5f);
            CCFadeAllTo fadeHonorStar  = new CCFadeAllTo(1, 0.5f);
            CCSpawn spawnHonorStar = new CCSpawn(fadeHonorStar, scaleHonorStar);
            CCSequence actHonorStar = new CCSequence(fadeHonorStarS, scaleHonorStarS,delayHonorStar,spawnHonorStar);
            qualityStarSSSGroup_.transform.runAction(actHonorStar);
        }

        // The sound and shake timeline runs on the controller's own transform. Summing the delays
        // gives cupDown at 1.0 s, cupDownAfter at 1.1 s, the camera shake at 1.4 s (when the cup
        // lands) and the league sound at 1.9 s.
        CCDelayTime delayHonor2 = new CCDelayTime(1f);
        CCCallFunc funcHonor1 = new CCCallFunc(() => {
            CMM.current.playPRIVORASoundEffect("Audio/Home/cupDown");
        });
        CCDelayTime delayHonor1 = new CCDelayTime(0.1f);
        CCCallFunc funcHonor2 = new CCCallFunc(() => {
            CMM.current.playPRIVORASoundEffect("Audio/Home/cupDownAfter");
        });
        CCDelayTime delayHonor3 = new CCDelayTime(0.3f);
        CCCallFunc funcHonor3 = new CCCallFunc(() => {
            cCCameraShake.shake = 1;
            cCCameraShake.enabled = true;
        });
        CCDelayTime delayHonor4 = new CCDelayTime(0.5f);
        CCCallFunc funcHonor4 = new CCCallFunc(() => {
            CMM.current.playPRIVORASoundEffect("Audio/Home/league");
        });
        CCSequence seqHonor = new CCSequence(delayHonor2, funcHonor1, delayHonor1, funcHonor2, delayHonor3, funcHonor3, delayHonor4, funcHonor4);
        gameObject.transform.runAction(seqHonor);
    }

    /// <summary>
    /// Hides the given transform, waits 2 s, then scales and fades it in together, so each honor
    /// actor appears after the cup has landed.
    /// </summary>
    private void createHonorRoomActor(Transform trans)
    {
        CCFadeAllTo fadeHonorStarS = new CCFadeAllTo(0, 0);
        CCScaleTo scaleHonorStarS = new CCScaleTo(500, 0);
        CCDelayTime delayHonorStar = new CCDelayTime(2);
        CCScaleTo scaleHonorStar = new CCScaleTo(1, 0.5f);
        CCFadeAllTo fadeHonorStar = new CCFadeAllTo(1, 0.5f);
        CCSpawn spawnHonorStar = new CCSpawn(fadeHonorStar, scaleHonorStar);
        CCSequence actHonorStar = new CCSequence(fadeHonorStarS, scaleHonorStarS, delayHonorStar, spawnHonorStar);
        trans.runAction(actHonorStar);
    }

	/// <summary>
	/// Running as a coroutine lets Start wait on server requests in order. Each return path calls
	/// startEnd, directly or through the honor base animation in playAnimationUI, so the loading
	/// board shown first is always removed.
	/// </summary>
	protected IEnumerator Start ()
	{
        loadingBoard100_ = CMM.current.ui.show<PRIVORALoadingBoard100>("Prefabs/Common/");

        Shader.globalMaximumLOD = 600;

        // The handler is removed in OnDestroy; each popQualifyBoard push opens the return-to-room
        // prompt.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener ("popQualifyBoard", onDataChanged);
		CMM.current.playBackgroudMusic ("Audio/Home/community");
		CMM.current.backgroudMusic.loop = true;

		// Resets the global time scale to 1 on entry, so scaled game time runs at normal speed.
		Time.timeScale = 1;
		DFCGM.current.PRIVORAPlayerClub.startGameTime = false;
		//新手引导触发 
		if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1))//引导1 输入名字
		{
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideBeforeActor;
			CMM.current.ui.show<PRIVORAGuideNameBoard>("Prefabs/UI/Guide/");
		}
		else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10))//俱乐部创建成功选择标志
		{
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideBeforeActor;
            CMM.current.ui.show<PRIVORAGuideClubBadgeBoard>("Prefabs/UI/Guide/");
		}
		else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(20))//俱乐部创建成功选择服装
		{
			DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideBeforeActor;
			CMM.current.ui.show<PRIVORAGuideClubClothBoard>("Prefabs/UI/Guide/");
		}
		else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(100))//俱乐部创建成功选择教练
		{
			DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideAfterActor;
		}
		else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(200))//点击体育场建筑
		{
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideBeforeActor;
			CMM.current.ui.show<PRIVORAGuideClickCoachBtn>("Prefabs/UI/Guide/").onLoad(true);
		}

        // enterGame is false only on the first arrival of a session. It is set to true at once,
        // and the per-session flags, the last shown board and the match data are cleared before
        // the initial requests.
        if (!DFCGM.current.PRIVORAPlayerClub.enterGame)//刚进入
        {
            DFCGM.current.entryGameBack = false;
            DFCGM.current.PRIVORAPlayerClub.enterGame = true;
            fromLogin = true;
            DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
            DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
            DFCGM.current.lastShowBoard = null;
			DFCGM.current.PRIVORAPlayerClub.matchAttrs = null;
			DFCGM.current.PRIVORAPlayerClub.societyBuffs = null;
			DFCGM.current.PRIVORAPlayerClub.InitMyCoaches ();
            DFCGM.current.PRIVORAPlayerClub.lastQualifyName = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyName;
            DFCGM.current.PRIVORAPlayerClub.loadChatMatchActive();
            // Fills the attribute name tables before any response that may read them is synced.
            loadInitAtribute();
            // Each yield waits for the previous request, so these five run strictly in order. A
            // server error in one makes it skip its own sync, and Start goes on regardless.
            yield return StartCoroutine(getGetMatchAllLienupInfo());
            yield return StartCoroutine(GetAllMatchItems());
            yield return StartCoroutine(IESetBtnActive());
            yield return StartCoroutine(IEGetStarCards());
            yield return StartCoroutine(LoadRankData());
            // Not awaited: the suggestion check runs alongside the rest of Start.
            StartCoroutine(GetSuggestionList());
            // May open the notice board, the return-to-room prompt or a double row board, and any
            // of these sets haveShowBoard.
            PopEnterMatch();
            // qualifyWait is reset to 0 here, so the wait board is shown only once per pending
            // match.
            if (DFCGM.current.PRIVORAPlayerClub.qualifyWait == 1)//匹配成功 等待开始
            {
                DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
                DFCGM.current.PRIVORAPlayerClub.qualifyWait = 0;
                if (DFCGM.current.PRIVORAPlayerClub.qualifyWaitCityMatchTypeId > 0) {
                    // The city match board opens only if both the type info and the config entry
                    // for qualifyWaitCityMatchTypeId exist; otherwise nothing is shown, yet
                    // haveShowBoard is still set below.
                    PRIVORACityMatchTypeInfo cityMatchTypeInfo = DFCGM.current.PRIVORAPlayerClub.cityMatchTypeInfos.FirstOrDefault(a => a.cityMatchTypeId == DFCGM.current.PRIVORAPlayerClub.qualifyWaitCityMatchTypeId);
                    PRIVORACityMatchData data = PRIVORAEntityFactory.create<PRIVORACityMatchData>(DFCGM.current.PRIVORAPlayerClub.qualifyWaitCityMatchTypeId);
                    if (data != null && cityMatchTypeInfo != null)
                    {
                        PRIVORACityMatchGroupInfoBorad privoRaCityMatchGroupInfoBorad = CMM.current.ui.show<PRIVORACityMatchGroupInfoBorad>("Prefabs/UI/CityMatch/");
                        privoRaCityMatchGroupInfoBorad.LoadData(cityMatchTypeInfo, data);
                    }
                } else if (DFCGM.current.PRIVORAPlayerClub.oneOnOneWait == 1) {
                    DFCGM.current.PRIVORAPlayerClub.oneOnOneWait = 0;
                    CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOnePlayerInfoBorad>("Prefabs/UI/Hotspot/OneOnOne/");
                } else {
                    CMM.current.ui.show<PRIVORAQualifyWaitBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                }
                // Showing a board resets the state to Normal, so the final branch runs only
                // playRightActor and startEnd instead of the intro; GuideAfterActor is left as it
                // is so the guided intro still plays.
                if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
                {
                    DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
                }
                haveShowBoard = true;
            }
		}
		else //非刚进入
		{
			// On a return entry, the match notice is shown only when no guild, cup, double cup or
			// friendly flag is pending, no notice board already exists under uiStay, and
			// showNoticeBoard, haveWaitMatch and haveWaitTime are all true.
			if (!DFCGM.current.PRIVORAPlayerClub.showGuildInfoBoard && !DFCGM.current.PRIVORAPlayerClub.joinCupMatch && !DFCGM.current.PRIVORAPlayerClub.joinCupDoubleMatch && !DFCGM.current.PRIVORAPlayerClub.showFriendlyBoard && CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>()==null && DFCGM.current.PRIVORAPlayerClub.showNoticeBoard && DFCGM.current.PRIVORAPlayerClub.haveWaitMatch && DFCGM.current.PRIVORAPlayerClub.haveWaitTime)
			{
				CMM.current.ui.show< PRIVORAMatchStartNoticeBoard >("Prefabs/UI/Lineup/",CMM.current.uiStay.transform);
				if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
				{
                    DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
				}
				haveShowBoard = true;
			}

		}


		// Logs are uploaded only when UpLoadData returns true.
		if(DFCGM.current.PRIVORAPlayerClub.UpLoadData())
		{
			DFCGM.current.UpLoadLogs ();
		}

		//教练不执行操作
		if (DFCGM.current.PRIVORAPlayerClub.isCoach())
		{
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 300 });
            DFCGM.current.PRIVORAPlayerClub.enterGame = true;
            startEnd();
			yield break;
		}
		else if (!DFCGM.current.PRIVORAPlayerClub.enterGame && !DFCGM.current.PRIVORAPlayerClub.isQualify() )
		{
			CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
			DFCGM.current.PRIVORAPlayerClub.enterGame = true;
			startEnd();
			yield break;
		}
		DFCGM.current.PRIVORAPlayerClub.enterGame = true;
		// A club that has not passed the qualify check gets the locally built novice lineup
		// instead of server data.
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
		{
			loadNoviceData ();
            startEnd();
            yield break;
		}

		//比赛结束后结果已经获取了，或者是比赛已经进入等待时间
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyOverMatch())
		{
			//保存服务器的方案 
			DFCGM.current.PRIVORAPlayerClub.synLineupData();
			//显示结束界面
			CMM.current.ui.show<PRIVORAQualifyResultBorad>("Prefabs/UI/Lineup/").loadGuideData();
            startEnd();
            yield break;
		}

        //进入安哥拉热带引导
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1003) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)) {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1010 });
            startEnd();
            yield break;
        }

        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1100 });
            startEnd();

            yield break;
        }


        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1402) && !DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
		{
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[]{ 1400 });
            startEnd();
            yield break;
		}

		if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10304) && DFCGM.current.PRIVORAPlayerClub.qualifyFetterOpen)
		{
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[]{10300 });
            startEnd();
            yield break;
		}

		if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetterSpeak)&&!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10400)) {
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[]{ 10400 });
            startEnd();

            yield break;
		}

		//加入公会通过公告进入联赛 直接显示联赛界面 需要判断加入公会是否在联赛中
		if (DFCGM.current.PRIVORAPlayerClub.showGuildInfoBoard)
		{
			DFCGM.current.PRIVORAPlayerClub.showGuildInfoBoard = false;
			CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildLeague);
            startEnd();
            yield break;
        }

		if (DFCGM.current.PRIVORAPlayerClub.joinCupMatch)
		{
			DFCGM.current.PRIVORAPlayerClub.joinCupMatch = false;
			CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
            startEnd();
            yield break;
		}

        if (DFCGM.current.PRIVORAPlayerClub.joinCupDoubleMatch)
        {
            DFCGM.current.PRIVORAPlayerClub.joinCupDoubleMatch = false;
            CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/").SetLineUpType(PRIVORALineUpType.CupDoubleRowMatch);
            startEnd();
            yield break;
        }


        if (DFCGM.current.PRIVORAPlayerClub.showFriendlyBoard)
		{
			DFCGM.current.PRIVORAPlayerClub.showFriendlyBoard = false;
			CMM.current.ui.show<PRIVORAQualifyFriendlyBoard>("Prefabs/UI/FriendlyMatch/");
            startEnd();
            yield break;
		}
		//比赛结果已获取
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyResult)
		{
            DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
            CMM.current.ui.show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadResultData();
            startEnd();
            yield break;
        }

		//是否有上一次的信息 并且类正确 进入阵容板子
        if (DFCGM.current.lastShowBoard != null && DFCGM.current.PRIVORAPlayerClub.enterGame == true)
        {
            if (DFCGM.current.lastShowBoard == "PRIVORALineupBoard")
            {
                DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup = false;
                yield return StartCoroutine(DFCGM.current.IEGetLineupFromServer());                
                CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/").loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, (PRIVORALineupMatchType)DFCGM.current.PRIVORAPlayerClub.matchType);

                yield return new WaitForEndOfFrame();
                haveShowBoard = true;

            } else if (DFCGM.current.lastShowBoard == "PRIVORAClimbTowerBoard") {
                StartCoroutine(LoadAllMatchItemsData());
            } else {
                CMM.current.ui.show(DFCGM.current.lastShowBoardPath, Type.GetType(DFCGM.current.lastShowBoard));
                haveShowBoard = true;
            }

        }
		
        // Guide 1107 runs only if no board was opened above and the player is between guides 1106
        // and 1108; startEnd runs before loadData.
        if (!haveShowBoard && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            haveShowBoard = true;
            PRIVORAGuideCommunitySpeak speakGuide = CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
            startEnd();
            speakGuide.loadData(new int[] { 1107 });
            yield break;
        }

        // The visiting card flag for the player's own club is fetched before any animation; on a
        // server error Start ends with only the loading board removed.
        PRIVORAGetVisitingCardFalgWrapper scene;
        scene = new PRIVORAGetVisitingCardFalgWrapper();
        scene.visitedClubId = DFCGM.current.PRIVORAPlayerClub.id;
        yield return StartCoroutine(scene.sync());
        if (scene.hasServerError)
        {
            startEnd();
            yield break;
        }
        scene.syncToMemory();

        //进入游戏所有的开屏动画 创角的分为前后
        if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.FirstEneter)
        {
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
            playAnimationUI();
        }
        else if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.GuideBeforeActor)
        {
            startEnd();
        }
        else if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.GuideAfterActor)
        {
            playAnimationUI();
        }
        else if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.Normal)
        {
            playRightActor();
            startEnd();
        }
        else
        {
            startEnd();
        }
    }

    /// <summary>
    /// Turns every state except GuideAfterActor into Normal and destroys the loading board once;
    /// later calls only repeat the state change.
    /// </summary>
    private void startEnd()
    {
        if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
        {
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
        }
        if (loadingBoard100_ != null)
        {
            DestroyImmediate(loadingBoard100_.gameObject);
            loadingBoard100_ = null;
        }
    }

    /// <summary>
    /// Guide speeches 100 to 103 open only if the intro was played for GuideAfterActor and guide
    /// 100 is still unpassed; the state becomes Normal whatever happens.
    /// </summary>
    private void playAnimationUIEnd()
    {
        if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.GuideAfterActor && !DFCGM.current.PRIVORAPlayerClub.passGuide(100))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 100, 101, 102, 103 });
        }
        DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
        DestroyImmediate(playAnimatorMaskBoard_.gameObject);
        playRightActor();
        // The ad check is skipped in debug state.
        if (!CMM.current.getDebugState())
        {
            StartCoroutine(showAds());
        }
    }
		
	/// <summary>
	/// Stores, for three response types, the member names returned by getSerializMemberNames for
	/// PRIVORAAsyncResponseAttribute, so response code can read them from PRIVORAPlayerClub.
	/// </summary>
	private void loadInitAtribute()
	{
		PRIVORACard card = new PRIVORACard ();
		DFCGM.current.PRIVORAPlayerClub.privoraCardAtribute = card.getSerializMemberNames<PRIVORAAsyncResponseAttribute,int>();
		PRIVORADoubleRowTeamClubInfo doubleRowTeamClubInfo = new PRIVORADoubleRowTeamClubInfo ();
		DFCGM.current.PRIVORAPlayerClub.privoRaDoubleRowTeamAttribute = doubleRowTeamClubInfo.getSerializMemberNames<PRIVORAAsyncResponseAttribute, int> ();
		PRIVORARankClubInfo rankClubInfo = new PRIVORARankClubInfo ();
		DFCGM.current.PRIVORAPlayerClub.rankClubInfoAttributes = rankClubInfo.getSerializMemberNames<PRIVORAAsyncResponseAttribute, int> ();

	}

    /// <summary>
    /// Each call starts one fade cycle, and the cycle schedules the next call through Invoke 20
    /// seconds after its fade-in ends.
    /// </summary>
    private void playRightActor()
    {
        StartCoroutine(playRightActorIEnumerator());
    }
    /// <summary>
    /// The fades are counted in frames, not seconds: 254 steps of 1/254 alpha each, so at 60 frames
    /// per second a fade lasts about 4.2 s. The old image fades out first, then the new one fades
    /// in, and the indexes advance 0, 1, 2, 3, 4, 0.
    /// </summary>
    IEnumerator playRightActorIEnumerator()
    {
        waitForEndOfFrame = new WaitForEndOfFrame();
        //淡出
        if (lastIndex != imageIndex)
        {
            Color imageColor2 = images_[lastIndex].color;
            int k2 = 254;
            while(k2 > 0)
            {
                yield return waitForEndOfFrame;
                images_[lastIndex].color = new Color(imageColor2.r, imageColor2.g, imageColor2.b, k2 / 254f);
                k2--;
                if (k2 == 0)
                    break;
            }
            // The loop stops at k2 = 1, so alpha is set to exactly 0 here.
            images_[lastIndex].color = new Color(imageColor2.r, imageColor2.g, imageColor2.b, 0);
            imageColor2 = new Color();
        }
        //淡入
        Color imageColor = images_[imageIndex].color;
        // The incoming image starts fully transparent whatever alpha it had before.
        images_[imageIndex].color = new Color(imageColor.r, imageColor.g, imageColor.b, 0);
        int k = 1;
        while (k <= 254)
        {
            yield return waitForEndOfFrame;
            images_[imageIndex].color = new Color(imageColor.r, imageColor.g, imageColor.b, k / 254f);
            k++;
            if (k == 255)
                break;
        }
        lastIndex = imageIndex;
        imageIndex = imageIndex + 1;
        if (imageIndex >= 5)
        {
            imageIndex = 0;
        }
        Invoke("playRightActor", 20);
    }

    /// <summary>
    /// Acts only when the team has at least two club entries. The player's entry is index 0 if its
    /// clubId matches, otherwise index 1. State 0 opens the team board and state 1 the team lineup
    /// board; any other state opens nothing but still resets the entry state. With one entry or
    /// none, the player leaves the team on the server.
    /// </summary>
    private void joinDoubleRowTeam()
    {
        PRIVORADoubleRowTeamInfo privoRaDoubleRowTeamInfo = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo;
        if (privoRaDoubleRowTeamInfo.teamClubs.Length > 1)
        {
            PRIVORADoubleRowTeamClubInfo privoRaDoubleRowTeamClubInfo = privoRaDoubleRowTeamInfo.teamClubs[0];
            if (privoRaDoubleRowTeamInfo.teamClubs[0].clubId != DFCGM.current.PRIVORAPlayerClub.id)
            {
                privoRaDoubleRowTeamClubInfo = privoRaDoubleRowTeamInfo.teamClubs[1];
            }
            if (privoRaDoubleRowTeamClubInfo.state == 0)
            {
                CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/").loadData(privoRaDoubleRowTeamInfo);
                haveShowBoard = true;
            }
            else if (privoRaDoubleRowTeamClubInfo.state == 1)
            {
                CMM.current.ui.show<PRIVORADoubleRowLineupBoard>("Prefabs/UI/DoubleRow/").loadData(privoRaDoubleRowTeamInfo);
                haveShowBoard = true;
            }
            if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
            {
                DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
            }
        }
        else
        {
            StartCoroutine(IEDoubleRowQuit());
        }
    }

    /// <summary>
    /// Sends the quit request for the current double row team id and syncs the response only on
    /// success.
    /// </summary>
    private IEnumerator IEDoubleRowQuit()
    {
        PRIVORADoubleRowQuitTeamWrapper wrapper;
        wrapper = new PRIVORADoubleRowQuitTeamWrapper();
        wrapper.doubleRowTeamId = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
    }

    /// <summary>
    /// Restores the climb tower board. The loop does not break, so the last item with matchType 8
    /// is used; if none matches, the board gets null. On a server error no board opens.
    /// </summary>
    IEnumerator LoadAllMatchItemsData()
    {
        PRIVORAGetAllMatchItemsWrapper wrap;
        wrap = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();

        PRIVORAMatchItemInfo climbTowerInfo = null;
        for (int i = 0, max = wrap.matchItems.Length; i < max; i++)
        {
            if (wrap.matchItems[i].matchType == 8)
            {
                climbTowerInfo = wrap.matchItems[i];
            }
        }

        CMM.current.ui.show<PRIVORAClimbTowerBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(climbTowerInfo);
        haveShowBoard = true;
    }

    /// <summary>
    /// On success, this also starts the formation buff fetch, which Start does not wait for.
    /// </summary>
    IEnumerator getGetMatchAllLienupInfo()
    {
        PRIVORAGetMatchAllLienupInfo wrap;
        wrap = new PRIVORAGetMatchAllLienupInfo();
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();
        StartCoroutine(IEGetFormationBuffsWrapper());
    }

    IEnumerator GetAllMatchItems()
    {
        PRIVORAGetAllMatchItemsWrapper wrap;
        wrap = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();
    }

    /// <summary>
    /// Requests buffs for whatever matchType the club holds when this runs.
    /// </summary>
    IEnumerator IEGetFormationBuffsWrapper()
    {
        PRIVORAGetFormationBuffsWrapper scene;
        scene = new PRIVORAGetFormationBuffsWrapper();
        scene.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(scene.sync());
        if (scene.hasServerError)
        {
            yield break;
        }
        scene.syncToMemory();
    }

    IEnumerator GetUpLoadState()
    {
        PRIVORAGetUpLoadStateWrapper scene;
        scene = new PRIVORAGetUpLoadStateWrapper();
        yield return StartCoroutine(scene.sync());
        if (scene.hasServerError)
        {
            yield break;
        }
        DFCGM.current.PRIVORAPlayerClub.upLoadState = scene.upLoadState;
    }

    /// <summary>
    /// 弹出匹配提示 勿删
    /// </summary>
    private void PopEnterMatch()
    {
        if (DFCGM.current.PRIVORAPlayerClub.haveWaitMatch && DFCGM.current.PRIVORAPlayerClub.haveWaitTime)
        {
            switch (DFCGM.current.PRIVORAPlayerClub.waitMatchType)
            {
                case PRIVORAGameMatchType.Cup:
                case PRIVORAGameMatchType.Society:
				case PRIVORAGameMatchType.Friendly:
                case PRIVORAGameMatchType.CupDoubleRow:
                    if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null)
                    {
                        CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                        if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
                        {
                            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
                        }
                        haveShowBoard = true;
                    }
                    break;

            }
        }
        else if (DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Novice && DFCGM.current.PRIVORAPlayerClub.roomId > 0)
        {
             PopBackRoomBoard();
        }
        else if (DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo != null && DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId > 0)
        {
            joinDoubleRowTeam();
        }
    }

    /// <summary>
    /// Push handler registered in Start; each push opens a new return-to-room prompt.
    /// </summary>
    private void onDataChanged()
    {
        PopBackRoomBoard();
    }

    /// <summary>
    /// The prompt is moved under uiStay and its background close button is disabled, so the player
    /// must confirm or cancel. Confirm reopens the room loading board; cancel force-quits the room
    /// on the server.
    /// </summary>
    private void PopBackRoomBoard()
    {
        if (DFCGM.current.playFirstEnterGameMainActor != PlayMainActorState.GuideAfterActor)
        {
            DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.Normal;
        }
        haveShowBoard = true;
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize("是否返回比赛房间？"), "");
        board.transform.parent = CMM.current.uiStay.transform;
        board.closeBgBtn.interactable = false;
        board.OnConfirm = () =>
        {
            JoinRoom(board);
        };
        board.OnCancel = () =>
        {
            StartCoroutine(IEexitMatch());
        };
        board.loadTime();
    }

    /// <summary>
    /// 弹出对话框进入返回房间
    /// </summary>
    private void JoinRoom(PRIVORAControllableConfirmBoard board)
    {
        board.transform.PRIVORAClose();
        switch (DFCGM.current.PRIVORAPlayerClub.matchType)
        {
            case PRIVORAGameMatchType.Qualify:
            case PRIVORAGameMatchType.City:
			case PRIVORAGameMatchType.OneOnOne:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;
            case PRIVORAGameMatchType.Society:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;
            case PRIVORAGameMatchType.Cup:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;
            case PRIVORAGameMatchType.Friendly:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;
            case PRIVORAGameMatchType.CupDoubleRow:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;
            case PRIVORAGameMatchType.DoubleRow:
                CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                break;

        }
    }

    /// <summary>
    /// Force-quits the current room with its match type and id. On success, guide 1107 opens if the
    /// player is between guides 1106 and 1108, the same rule Start uses.
    /// </summary>
    IEnumerator IEexitMatch()
    {
        DFCforceQuitRoomWrapper scene;
        scene = new DFCforceQuitRoomWrapper();
        scene.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        scene.roomId = DFCGM.current.PRIVORAPlayerClub.roomId;       
        yield return StartCoroutine(scene.sync());
        if (scene.hasServerError)
        {
            yield break;
        }
        scene.syncToMemory();
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            PRIVORAGuideCommunitySpeak speakGuide = CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
            speakGuide.loadData(new int[] { 1107 });
        } 
    }

    IEnumerator IESetBtnActive()
    {
        DFCgetUnShowCardInfoWrapper info;
        info = new DFCgetUnShowCardInfoWrapper();
        yield return StartCoroutine(info.sync());
        if (info.hasServerError)
        {
            yield break;
        }
        info.syncToMemory();
    }

    IEnumerator IEGetStarCards()
    {
        GetStarCardsWrapper starInfo;
        starInfo = new GetStarCardsWrapper();
        yield return StartCoroutine(starInfo.sync());
        if (starInfo.hasServerError)
        {
            yield break;
        }
        starInfo.syncToMemory();
    }

    IEnumerator IEguideOpenEggUp()
    {
        PRIVORAGuideNotForceWrapper scene;
        scene = new PRIVORAGuideNotForceWrapper();
        scene.guideIds = "1000,1001,1002,1003";
        yield return StartCoroutine(scene.sync());
        if (scene.hasServerError)
        {
            yield break;
        }
        scene.syncToMemory();
    }

    //获得建议列表 每日只获得一次
    IEnumerator GetSuggestionList()
    {
        if (DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion)
        {
            PRIVORAGetSuggestionIdListWrapper wrap;
            wrap = new PRIVORAGetSuggestionIdListWrapper();
            yield return StartCoroutine(wrap.sync());
            if (wrap.hasServerError)
            {
                yield break;
            }
            wrap.syncToMemory();
            //获得最新一条建议

            List<PRIVORASuggestionId> sugguestions = DFCGM.current.PRIVORAPlayerClub.suggestIdList;
            if (sugguestions != null && sugguestions.Count > 0)
            {
                if (sugguestions[0].status == 0)//未读
                {
                    PRIVORAGetSuggestionInfoWrapper wrapInfo;
                    wrapInfo = new PRIVORAGetSuggestionInfoWrapper();
                    wrapInfo.suggestionId = sugguestions[0].Id;
                    wrapInfo.isCurrent = true;
                    yield return StartCoroutine(wrapInfo.sync());
                    if (wrapInfo.hasServerError)
                    {
                        yield break;
                    }
                    wrapInfo.syncToMemory();
                }
            }

        }
        DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion = false;
        // The saved suggestion data is keyed by channel, area and account, joined with underscores
        // and followed by _PRIVORASuggestData.
        PRIVORASuggestData chatData = PRIVORADiskDataFactory.createFromDisk<PRIVORASuggestData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORASuggestData");
        if (DFCGM.current.PRIVORAPlayerClub.haveNewGmChat(chatData))
        {
            //增加红点
            PRIVORARedPoint[] redpoints = DFCGM.current.PRIVORAPlayerClub.CreateRedPoint(108, 1);
            DFCGM.current.PRIVORAPlayerClub.syncRedPoints(redpoints);
            CMM.current.ui.RefreshRedPoints();
        }
    }

    /// <summary>
    /// Builds an offline novice match: a lineup copied from novice config 1 or 2, the cards from
    /// that config, Novice match type, eight rank rows and, after guide 506, two lineup items. It
    /// then opens the lineup board and records it as the last shown board. With neither lineup
    /// check true, a new PRIVORANoviceData is used as it is.
    /// </summary>
    private void loadNoviceData()
    {
        PRIVORANoviceData data = new PRIVORANoviceData ();
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup1()) 
        {
            data = PRIVORAEntityFactory.create<PRIVORANoviceData>(1);
        }
        else if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup2())
        {
            data = PRIVORAEntityFactory.create<PRIVORANoviceData>(2);
        }
		
        PRIVORALineup lineup = new PRIVORALineup ();
        // The starting array is sized 11, and the loop copies the config's ids into it in order.
        lineup.cardStartingIds = new int[11];
        lineup.captainCardId = data.dFCNPCTeamovice.captainCardId;
        lineup.coachId = data.dFCNPCTeamovice.coachId;
        lineup.formationId = data.dFCNPCTeamovice.formationId;
        lineup.freeKickCardId = data.dFCNPCTeamovice.freeKickCardId;
        lineup.leftCornerKickCardId = data.dFCNPCTeamovice.leftCornerKickCardId;
        lineup.leftLineThrowCardId = data.dFCNPCTeamovice.leftLineThrowCardId;
        lineup.penaltyKickCardId = data.dFCNPCTeamovice.penaltyKickCardId;
        lineup.rightCornerKickCardId = data.dFCNPCTeamovice.rightCornerKickCardId;
        lineup.rightLineThrowCardId = data.dFCNPCTeamovice.rightLineThrowCardId;
        lineup.strength = data.dFCNPCTeamovice.strength;
        lineup.tacticsAttackId = data.dFCNPCTeamovice.tacticsAttackId;
        lineup.tacticsDefendId = data.dFCNPCTeamovice.tacticsDefendId;
        lineup.newTacticsAttackId = data.dFCNPCTeamovice.newTacticsAttackId;
        lineup.newTacticsDefendId = data.dFCNPCTeamovice.newTacticsDefendId;
        for (int i = 0, max = data.dFCNPCTeamovice.cardStartingIds.Length; i < max; i++)
        {
            lineup.cardStartingIds[i] = data.dFCNPCTeamovice.cardStartingIds[i];
        }

        DFCGM.current.PRIVORAPlayerClub.lineup = lineup;

        DFCGM.current.PRIVORAPlayerClub.cards = data.getSelfAllcard();
        
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Novice;
        DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = data.tacticsCurrency;

        List<PRIVORARankClubInfo> clubInfos = new List<PRIVORARankClubInfo>();
        // Row 0 is the player's club and rows 1 to 7 take enemyLineupNames[0] to [6], so the
        // config needs at least seven names; rank is i + 1 and badgeId is i for every row except
        // the player's.
        for (int i = 0; i < 8; i++)
        {
            PRIVORARankClubInfo info = new PRIVORARankClubInfo();
            if (i == 0)
            {
                info.name = DFCGM.current.PRIVORAPlayerClub.name;
                info.clubId = DFCGM.current.PRIVORAPlayerClub.id;
            }
            else
            {
                info.name = data.enemyLineupNames[i - 1];
            }
            info.rank = i + 1;
            info.clubLevel = 1;
            info.leagueLevel = 1;
            info.vipLevel = 0;
            info.score = 0;
            info.isEnemy = 0;
            info.dieOut = 0;
			info.borderId = 25;
            //引导几指定位置为敌人 
            if ((!DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 1) || ( DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 2))
            {
                info.isEnemy = 1;
            }
            if (i == 0)
            {
                info.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
            }
            else
            {
                info.badgeId = i;
            }
            // After guide 506 the player's row starts with a score of 8.
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 0)
            {
                info.score = 8;
            }
            clubInfos.Add(info);
        }
        DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos = clubInfos.ToArray();

        if (DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            // Both items carry cardId -1, and splitItems runs after them so they are split along
            // with the rest.
            List<PRIVORALineupItem> itemList = new List<PRIVORALineupItem>();
            PRIVORALineupItem firstArmor = new PRIVORALineupItem();
            firstArmor.id = 1;
            firstArmor.cardId = -1;
            firstArmor.itemId = 50001;
            firstArmor.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            itemList.Add(firstArmor);
            PRIVORALineupItem secondArmor = new PRIVORALineupItem();
            secondArmor.id = 2;
            secondArmor.cardId = -1;
            secondArmor.itemId = 40010;
            secondArmor.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            itemList.Add(secondArmor);
            DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = itemList.ToArray();
        }
        DFCGM.current.PRIVORAPlayerClub.splitItems();
		// 预录数据 引导鹦鹉百战百胜 需要检测羁绊.
		DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs,DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds,DFCGM.current.PRIVORAPlayerClub.cards,DFCGM.current.PRIVORAPlayerClub.fetterOpen);

        PRIVORALineupBoard lineupborad = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
        lineupborad.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, (PRIVORALineupMatchType)DFCGM.current.PRIVORAPlayerClub.matchType);
        // Recording the board lets a later return to the scene reopen it through the lastShowBoard
        // branch of Start.
        DFCGM.current.lastShowBoard = "PRIVORALineupBoard";
        DFCGM.current.lastShowBoardPath = "Prefabs/UI/Lineup/";
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			lineupborad.privoRaLineupBoardTop_.loadPRIVORANoviceData (data);
		} 
    }

	/// <summary>
	/// Every frame this may poll payment state, start one queued transaction submission per queue,
	/// and start the guided intro.
	/// </summary>
	void Update()
	{
		if (DFCGM.current.isCommunityPaymentCheck)
		{
			// With isCommunityPaymentCheck set, a poll is started each time the accumulated
			// deltaTime passes 1.5; isExe drops any poll that would overlap.
			waitTime += CMM.current.deltaTime;
			if (waitTime > 1.5f)
			{
				waitTime = 0;
				//请求服务器交易结果
				getTransStateFromServer();
			}
		}

		if (isNeedUpdateAppleTransData && !isExeAppleTransData)
		{
			checkAppleTransData();
		}

		if (isNeedUpdateSteamTransData && !isExeSteamTransData)
		{
			checkSteamTransData();
		}

		// The state is moved to GuideAfterActor before the intro starts, so it plays only once and
		// its end shows the 100 to 103 guide speeches.
		if (DFCGM.current.playFirstEnterGameMainActor == PlayMainActorState.GuidePlayActorNow)
		{
			DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuideAfterActor;
			playAnimationUI();
		}
	}

	private void getTransStateFromServer()
	{
		StartCoroutine(getTransStateFromOurServer());
	}

	/// <summary>
	/// Polls the state of lastOurTransId. A server error stops checking and clears isPaying. State
	/// 0 syncs the result and stops checking without touching isPaying. State 1 stops and clears
	/// isPaying. Any other state keeps polling. Reset paths still add 1 afterwards, so a resolved
	/// poll leaves the count at 1. Ten pending polls bring the count to 10, and the eleventh makes
	/// it 11, which ends the checking.
	/// </summary>
	IEnumerator getTransStateFromOurServer()
	{
		if (isExe)
		{
			yield break;
		}
		isExe = true;
		PRIVORAGetPaymentTransState scene;
		scene = new PRIVORAGetPaymentTransState();
		scene.oursTransId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
		yield return StartCoroutine(scene.sync());
		if (scene.hasServerError)
		{
			DFCGM.current.isCommunityPaymentCheck = false;
			CMM.current.isPaying = false;
			GetPaymentTransStateCount = 0;
			isExe = false;
			yield break;
		}
		if (scene.transState == 0)
		{
			//0:已经处理成功
			scene.syncToMemory();
			DFCGM.current.isCommunityPaymentCheck = false;

			GetPaymentTransStateCount = 0;
		}
		else if(scene.transState == 1)
		{
			//1:订单处理失败
			DFCGM.current.isCommunityPaymentCheck = false;
			CMM.current.isPaying = false;
			GetPaymentTransStateCount = 0;
		}
		GetPaymentTransStateCount++;
		if (GetPaymentTransStateCount > 10)
		{
            //请求大于10次，不再请求
            DFCGM.current.isCommunityPaymentCheck = false;
			CMM.current.isPaying = false;
			GetPaymentTransStateCount = 0;
		}
		isExe = false;
		yield return new WaitForEndOfFrame();
	}

	//处理本地Apple交易信息
	private void checkAppleTransData()
	{
		JsonArray appleTransDataArray = SimpleJson.SimpleJson.DeserializeObject(DFCGM.current.getAppleTransData()) as JsonArray;
		if (appleTransDataArray.Count > 0)
		{
			//开始执行
			isExeAppleTransData = true;
			isNeedUpdateAppleTransData = true;
			StartCoroutine(submitSelleTorTransIdToServer(appleTransDataArray[0] as JsonObject));
		}
		else
		{
			isNeedUpdateAppleTransData = false;
		}
	}

	/// <summary>
	/// The local record is removed before the busy flag is cleared, so the next Update reads the
	/// shortened array and moves on to the next record.
	/// </summary>
	IEnumerator submitSelleTorTransIdToServer(JsonObject jsonObj)
	{
		string appTransInfo = jsonObj["appTransInfo"].ToString();
		string oursTransId =  jsonObj["ourTransId"].ToString();

		PRIVORASubmitAppleTransInfo wrapper;
		wrapper = new PRIVORASubmitAppleTransInfo();
		wrapper.appleTransInfo = appTransInfo;
		wrapper.oursTransId = oursTransId;
		yield return StartCoroutine(wrapper.sync());

		//无论请求是否成功，都清除本地数据
		DFCGM.current.removeAppleTransData(oursTransId);
		isExeAppleTransData = false;
	}

	//处理本地Steam交易信息
	private void checkSteamTransData()
	{
		JsonArray steamTransDataArray = SimpleJson.SimpleJson.DeserializeObject(DFCGM.current.getSteamTransData()) as JsonArray;
		if (steamTransDataArray.Count > 0)
		{
			//开始执行
			isExeSteamTransData = true;
			isNeedUpdateSteamTransData = true;
			StartCoroutine(submitSteamTransIdToServer(steamTransDataArray[0] as JsonObject));
		}
		else
		{
			isNeedUpdateSteamTransData = false;
		}
	}

	IEnumerator submitSteamTransIdToServer(JsonObject jsonObj)
	{
		// Only ourTransId is read from the record.
		string oursTransId = jsonObj["ourTransId"].ToString();

		PRIVORASubmitSteamTransInfo wrapper;
		wrapper = new PRIVORASubmitSteamTransInfo();
		wrapper.oursTransId = oursTransId;
		yield return StartCoroutine(wrapper.sync());

		//无论请求是否成功，都清除本地数据
		DFCGM.current.removeAppleTransData(oursTransId);
		isExeSteamTransData = false;
	}

    /// <summary>
    /// Shows at most one ad per day after the first login entry. A saved record blocks the ad
    /// unless the server's date is later than the saved date, so a same-day record makes Compare
    /// return 0 and nothing shows. It also needs guide 1108 passed and no board opened during
    /// Start.
    /// </summary>
    IEnumerator showAds()
    {
        PRIVORAActivityAdsData infoRead = PRIVORADiskDataFactory.createFromDisk<PRIVORAActivityAdsData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORAActivityAdsData");
        if (infoRead != null)
        {
            if (DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, DateTime.Parse(infoRead.lastShowTime).Date) > 0)
            {
                todayShow = true;
            }
            else
            {
                todayShow = false;
            }
        }
        else
        {
            todayShow = true;
        }
        if (fromLogin && todayShow && !haveShowBoard && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            fromLogin = false;
            todayShow = false;
            // When the activity is open the notice board is shown; otherwise recharge data is
            // fetched and entries with typeId 1 are considered.
            if (CMM.current.privoraOpenState.ActivityOpenState == 1)
            {
                isShow = true;
                PRIVORAActivityNoticeBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAActivityNoticeBoard>("Prefabs/UI/Active/");
            }
            else
            {
                PRIVORAPaymentWrapper wrapper = new PRIVORAPaymentWrapper();
                yield return StartCoroutine(wrapper.sync());
                if (wrapper.hasServerError)
                {
                    yield break;
                }
                wrapper.syncToMemory();
                PRIVORARecharge[] chargeArray = PRIVORAEntityFactory.createBySource <PRIVORARecharge>().Where(a => a.typeId == 1).ToArray();
                // An expired monthly card offers recharge id 1. Otherwise the first entry, other
                // than ids 1 and 9, whose id is not in the first-largess list is offered, and only
                // that one.
                if (DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime, DFCGM.current.PRIVORAPlayerClub.serverCurrentTime) < 0)
                {
                    PRIVORARecharge charge = chargeArray.FirstOrDefault(a => a.id == 1);
                    if (charge != null)
                    {
                        isShow = true;
                        PRIVORARechargeAdsBoard board = CMM.current.ui.showPRIVORAScale<PRIVORARechargeAdsBoard>("Prefabs/UI/RechargeDiamond/");
                        board.loadData(charge);
                    }
                }
                else
                {
                    string[] gess = DFCGM.current.PRIVORAPlayerClub.getiFirstLargess();
                    for (int j = 0; j < chargeArray.Length; j++)
                    {
                        if (chargeArray[j].id != 1 && chargeArray[j].id != 9 && isFirstRecharge(chargeArray[j], gess))
                        {
                            isShow = true;
                            PRIVORARechargeAdsBoard board = CMM.current.ui.showPRIVORAScale<PRIVORARechargeAdsBoard>("Prefabs/UI/RechargeDiamond/");
                            board.loadData(chargeArray[j]);
                            break;
                        }
                    }
                }
            }
        }
        // The show time is saved only when a board was shown, so a day with no ad leaves the
        // record unchanged.
        if (isShow)
        {
            isShow = false;
            string infoStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            PRIVORAActivityAdsData info = PRIVORADiskDataFactory.createFromDisk<PRIVORAActivityAdsData>(infoStr + "_PRIVORAActivityAdsData") as PRIVORAActivityAdsData;
            if (info == null)
            {
                info = new PRIVORAActivityAdsData();
            }
            info.lastShowTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString();
            info.saveResponse(infoStr);
        }
    }

    /// <summary>
    /// Returns true when the recharge id is absent from gess; an empty array gives true. Each entry
    /// is parsed with Convert.ToInt32, so non-numeric text throws. Example: gess {"2", "5"} with id
    /// 5 returns false, and with id 3 it returns true.
    /// </summary>
    private bool isFirstRecharge(PRIVORARecharge recharge, string[] gess)
    {
        bool first = true;
        if (gess.Length > 0)
        {
            for (int i = 0; i < gess.Length; i++)
            {
                int reGet = Convert.ToInt32(gess[i]);
                if (recharge.id == reGet)
                {
                    first = false;
                    break;
                }
            }
        }
        return first;
    }

    //排行获取
    protected IEnumerator LoadRankData()
    {
        yield return StartCoroutine(LoadWorldlisthData());
        yield return StartCoroutine(LoadSocietyData());
        yield break;
    }

    protected IEnumerator LoadWorldlisthData()
    {
        PRIVORAGetAllShortRankListWrapper wrapper = new PRIVORAGetAllShortRankListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // A null or empty response keeps the list already stored.
        if (wrapper.qualifyRankList != null && wrapper.qualifyRankList.Length > 0)
        {
            DFCGM.current.PRIVORAPlayerClub.LoadingQualifyRankList = wrapper.qualifyRankList;
        }

    }

    protected IEnumerator LoadSocietyData()
    {
        PRIVORAGetSocietyRankListWrapper wrapper = new PRIVORAGetSocietyRankListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // A null or empty response keeps the society list already stored.
        if (wrapper.societyRanklist != null && wrapper.societyRanklist.Length > 0)
        {
            DFCGM.current.PRIVORAPlayerClub.LoadingSocietyList = wrapper.societyRanklist;
        }        
    } 

	protected void OnDestroy()
	{
		fromLogin = false;
		// The push listener is removed only while DFCGM is alive and the player club exists, so
		// teardown does not reach a destroyed manager.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub!=null) {
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener ("popQualifyBoard");
		}
	}
}
