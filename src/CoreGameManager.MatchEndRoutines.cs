/*
 * Coroutines that end a match. One stages the closing scene: it hides the UI, sets up a
 * celebration camera or the default one, freezes the players, and then shows either a guide panel
 * or the second-half-end panel. Several others submit the result to the server, one per match
 * type. They share one shape: set submitWrapperType to UnSubmit, fill an output wrapper from both
 * teams' scores and statistics, and wait for its sync. On a server error they set SubmitFail and
 * stop; otherwise they set SubmitSuccess, store the wrapper with setDelivery, wait 0.4 seconds and
 * open a result board. The rest push the chosen tactics lineup or briefly show the field lines.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UniLinq;
using LitJson;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GFDataCenter;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher {
    /// <summary>
    /// The order here matters. It clears objects and hides the UI, picks a camera, waits 0.1
    /// seconds, then halts every baller and runs its HalfTimeUnionReceiveAI hook. After the end of
    /// the frame it attaches BallerTimeoutAI, and only then chooses the guide panel or the
    /// SecondHalfEnd panel.
    /// </summary>
    public IEnumerator setEndGuideRoutine() {
        repeateCheckIfAutoPlay();
        matchElapsedTimeByGame = 5400;

        CoreGameManager.current.clearGameObject();
        // Deactivates the root UI children by index, but leaves any child named SplashObj active
        // so it stays on screen.
        for (int i = 0; i < CMM.current.ui.rootRectTrans.childCount - 1; i++) {
            if (CMM.current.ui.rootRectTrans.GetChild(i) != null && !CMM.current.ui.rootRectTrans.GetChild(i).name.Equals("SplashObj"))
                CMM.current.ui.rootRectTrans.GetChild(i).gameObject.SetActive(false);
        }

        // Records whether the celebration camera was placed; if not, the code falls back to camera
        // 0 through switchCameras.
        bool isCelebrate = false;

        // The celebration runs only when team A is strictly ahead and a celebrating baller was
        // recorded. That baller must also have a CelebratePar/Celebrate child, otherwise the
        // default camera is used.
        if (teamA.score > teamB.score && CoreGameManager.current.lastCelebrateBaller != null) {
            Transform celebrateCam = CoreGameManager.current.lastCelebrateBaller.transform.Find("CelebratePar/Celebrate");
            if (celebrateCam != null) {
                CelebrateCameraController cameraController = celebrateCam.GetComponent<CelebrateCameraController>();
                // The animator is switched off before the camera pose is set by hand below, so the
                // hand-set pose is what remains.
                cameraController.GetComponent<Animator>().enabled = false;
                // Random.Range with int arguments excludes the upper bound, so layerIndex is
                // between 1 and 15. It selects the controller layer, and layerIndex - 1 indexes
                // the ActionCamInitialize rows: a value of 1 reads row 0 and a value of 15 reads
                // row 14. The table therefore needs at least 15 rows.
                var layerIndex = UnityEngine.Random.Range(1, 16);

                // Resets the camera's parent to a fixed local offset with no rotation. The table
                // position and rotation below are local values, so they are measured from this
                // frame.
                celebrateCam.parent.transform.localPosition = new Vector3(0, 0.914f, 0);
                celebrateCam.parent.transform.localRotation = Quaternion.identity;

                cameraController.setLayerIndex(layerIndex);
                cameraController.setMove();
                ActionCamInitialize[] actionCamInits = CCEntityFactory.createBySource<ActionCamInitialize>();
                var pos = new Vector3(actionCamInits[layerIndex - 1].positionX, actionCamInits[layerIndex - 1].positionY, actionCamInits[layerIndex - 1].positionZ);
                var rot = new Vector3(actionCamInits[layerIndex - 1].rotationX, actionCamInits[layerIndex - 1].rotationY, actionCamInits[layerIndex - 1].rotationZ);
                cameraController.transform.localPosition = pos;
                cameraController.transform.localRotation = Quaternion.Euler(rot);

                celebrateCam.gameObject.SetActive(true);
                isCelebrate = true;
            }
        }
        if (!isCelebrate) {
            switchCameras.Switch(0);
        }

        yield return new WaitForSeconds(0.1f);

        // Every baller on both teams stops its rigidbody motion and is sent through the
        // HalfTimeUnionReceiveAI hook.
        for (int i = 0; i < teamA.ballers.Length; i++) {
            teamA.ballers[i].StopRigibodyMove();
            teamA.ballers[i].tryInvokingReceiveAI<HalfTimeUnionReceiveAI>();
        }
        for (int i = 0; i < teamB.ballers.Length; i++) {
            teamB.ballers[i].StopRigibodyMove();
            teamB.ballers[i].tryInvokingReceiveAI<HalfTimeUnionReceiveAI>();
        }
        yield return new WaitForEndOfFrame();
        // Gives each of the first 11 ballers per team a BallerTimeoutAI in its team-specific
        // timeout mode. Both ballers arrays must hold at least 11 entries, or the indexing throws.
        for (int i = 0; i < 11; i++) {
            Baller baller1 = CoreGameManager.current.teamA.ballers[i];
            baller1.gameObject.AddComponent<BallerTimeoutAI>();
            baller1.GetComponent<BallerTimeoutAI>().SetTeamABallerTimeOut();
            Baller baller2 = CoreGameManager.current.teamB.ballers[i];
            baller2.gameObject.AddComponent<BallerTimeoutAI>();
            baller2.GetComponent<BallerTimeoutAI>().SetTeamBBallerTimeOut();
        }
        CoreGameManager.current.refereeBaller.isHeadIKEnabled = false;
        // This branch runs when guide 122 is not needed and no GuideFirstMatchEnd panel is held
        // yet. Because firstMatchEnd_ keeps the panel, it opens at most once per manager. The id
        // sets differ by result: a win loads 120, 122 and 123 and plays the win effect, a draw
        // adds 119, and a loss starts with 121.
        if (!GM.current.playerClub.needGuide(122) && firstMatchEnd_ == null) {
            firstMatchEnd_ = CMM.current.ui.show<GuideFirstMatchEnd>();
            if (teamA.score > teamB.score) {
                firstMatchEnd_.loadData(new int[] { 120, 122, 123 });
                firstMatchEnd_.startWinFX();
                GM.current.SendGuideTaskId("比赛结束出现胜利标志");
            } else if (teamA.score == teamB.score) {
                GM.current.SendGuideTaskId("皇马巴萨比赛结束平局");
                firstMatchEnd_.loadData(new int[] { 119, 120, 122, 123 });
            } else {
                GM.current.SendGuideTaskId("皇马巴萨比赛结束失败");
                firstMatchEnd_.loadData(new int[] { 121, 122, 123 });
            }

            // Ending here skips the SecondHalfEnd panel and the StopCommentary call at the end.
            yield break;
        }

        // Computes the resultState for Topspeed matches. A goal margin under 3 gives 2. A margin
        // of 3 or more gives 1 when the delivered careerSmallId equals the id of the last
        // TopspeedMatch row (or 5012 if that row is null), and 3 otherwise. For example, 4-1
        // against a matching id gives 1, and 2-0 gives 2.
        if (currentMatchType == MatchType.Topspeed) {
            int resultState = 1;
            if (teamA.score - teamB.score >= 3) {
                var delivery = GM.current.getDelivery<TopspeedMatchWrapper>();
                var topspeedMatchs = CCEntityFactory.createBySource<TopspeedMatch>();
                var topspeedMatch = topspeedMatchs[topspeedMatchs.Length - 1];

                var topspeedMatchInitId = 5012;
                if (topspeedMatch != null) {
                    topspeedMatchInitId = topspeedMatch.id;
                }

                if (delivery.careerSmallId == topspeedMatchInitId) {
                    resultState = 1;
                }
                else {
                    resultState = 3;
                }
            }
            else {
                resultState = 2;
            }
            secondHalfEnd = CMM.current.ui.show<SecondHalfEnd>();
            secondHalfEnd.topSpeedLoadData(teamA.score - teamB.score, currentMatchType, resultState);
        }
        else {
            secondHalfEnd = CMM.current.ui.show<SecondHalfEnd>();
            // When pvpState is runasclient, the difference is taken from team B's side, so a 1-2
            // scoreline passes +1 instead of -1.
            if (GM.current.playerClub.pvpState != "runasclient") {
                secondHalfEnd.loadData(teamA.score - teamB.score, currentMatchType);
            } else {
                secondHalfEnd.loadData(teamB.score - teamA.score, currentMatchType);
            }

        }
        // Commentary is stopped only on the path that shows SecondHalfEnd.
        CMM.current.StopCommentary();
    }

    /// <summary>
    /// Career result submit. Beyond the shared fields it also sends returnValues, a flat list of
    /// team A statistics, and matchType 1.
    /// </summary>
    public IEnumerator getSaveCareerMatchDataRoutine() {
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;

        CareerMatchInputWrapper delivery = GM.current.getDelivery<CareerMatchInputWrapper>();
        CareerMatchOutputWrapper wrapper = new CareerMatchOutputWrapper();

        // returnFloatValue is cleared first, then gets one entry per MatchData.NameKeys key, in
        // the keys' enumeration order. Float statistics are scaled by 100 and int statistics are
        // copied as they are, so 0.58 becomes 58 and 7 stays 7.
        returnFloatValue.Clear();
        foreach (var item in MatchData.NameKeys.Keys.ToArray()) {
            float itemValue;
            if (teamA.teamStatisticData.isType<float>(item)) {
                itemValue = teamA.teamStatisticData.getValue<float>(item) * 100;
            } else {
                itemValue = teamA.teamStatisticData.getValue<int>(item);
            }
            returnFloatValue.Add(itemValue);
        }
        
        wrapper.ourGoal = teamA.score;
        wrapper.npcGoal = teamB.score;

        wrapper.our = teamA.teamStatisticData;
        wrapper.their = teamB.teamStatisticData;

        wrapper.careerSmallId = delivery.careerSmallId;
        wrapper.matchType = 1;
        wrapper.useJoyBtnWin = useHandPlayNumber;
        wrapper.returnValues = returnFloatValue.ToArray();

        // Waits for the server round trip. On error the only change is SubmitFail: nothing is
        // delivered and no board opens.
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.setDelivery(wrapper);
        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;

        // The result board opens only after this 0.4 second pause, and only after the wrapper has
        // been stored with setDelivery.
        yield return new WaitForSeconds(.4f);

        GameResultBoard resultBoard = CMM.current.ui.show<GameResultBoard>();
        resultBoard.loadData();

        UIExtend.CCShow(resultBoard.transform, true);
    }

    /// <summary>
    /// Topspeed submit. It has the same steps as the career submit but sends no returnValues and
    /// uses matchType 8.
    /// </summary>
    public IEnumerator getSaveTopspeedMatchDataRoutine() {
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;

        TopspeedMatchWrapper delivery = GM.current.getDelivery<TopspeedMatchWrapper>();
        TopspeedMatchOutputWrapper wrapper = new TopspeedMatchOutputWrapper();

        wrapper.ourGoal = teamA.score;
        wrapper.npcGoal = teamB.score;

        wrapper.our = teamA.teamStatisticData;
        wrapper.their = teamB.teamStatisticData;
        wrapper.careerSmallId = delivery.careerSmallId;
        wrapper.useJoyBtnWin = useHandPlayNumber;
        wrapper.matchType = 8;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
        GM.current.setDelivery(wrapper);

        yield return new WaitForSeconds(.4f);

        TopspeedMatchResultBoard resultBoard = CMM.current.ui.show<TopspeedMatchResultBoard>();
        resultBoard.loadData();

        UIExtend.CCShow(resultBoard.transform, true);
    }

    /// <summary>
    /// Young cup submit with matchType 7. After a successful submit it also runs guide bookkeeping
    /// before the board opens.
    /// </summary>
    public IEnumerator getYoungCupMatchDataRoutine() {
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;

        YoungCupMatchWrapper delivery = GM.current.getDelivery<YoungCupMatchWrapper>();
        YoungCupMatchOutputWrapper outputWrapper = new YoungCupMatchOutputWrapper();

        outputWrapper.ourGoal = teamA.score;
        outputWrapper.npcGoal = teamB.score;

        outputWrapper.our = teamA.teamStatisticData;
        outputWrapper.their = teamB.teamStatisticData;
        outputWrapper.careerSmallId = delivery.careerSmallId;
        outputWrapper.useJoyBtnWin = useHandPlayNumber;
        outputWrapper.matchType = 7;

        yield return StartCoroutine(outputWrapper.sync());

        if (outputWrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;

        GM.current.setDelivery(outputWrapper);

        GuideGetYoungCupMatchRewardWrapper guideGetRewaredWrapper = null;
        GuideNotForceWrapper guideNotForceWrapper;

        // Only a strict win counts as a win here, so a draw takes the else branch. After a win, if
        // guide 2601 is not needed, guide ids 2601 to 2603 are synced. If that sync fails, the
        // routine ends without a result board, even though submitWrapperType is already
        // SubmitSuccess.
        if (teamA.score > teamB.score) {
            if (!GM.current.playerClub.needGuide(2601)) {
                guideNotForceWrapper = new GuideNotForceWrapper();
                guideNotForceWrapper.guideIds = "2601,2602,2603";
                yield return StartCoroutine(guideNotForceWrapper.sync());
                if (guideNotForceWrapper.hasServerError) yield break;
                guideNotForceWrapper.syncToMemory();
                if (!GM.current.playerClub.getResetState()) {
                    GM.current.SendGuideTaskId("青年邀请赛第一场胜利");
                }
                guideNotForceWrapper = null;
            }
        } else {
            // Guides 530, 592 and 593 are checked in that order, so at most one task id is sent.
            // Nothing is sent while getResetState is true.
            if (!GM.current.playerClub.needGuide(530)) {
                if (!GM.current.playerClub.getResetState()) {
                    GM.current.SendGuideTaskId("青年邀请赛第一场失败_比分输");
                }
            }else if (!GM.current.playerClub.needGuide(592)) {
                if (!GM.current.playerClub.getResetState()) {
                    GM.current.SendGuideTaskId("青年邀请赛第二场失败_比分输");
                }
            } else if (!GM.current.playerClub.needGuide(593)) {
                if (!GM.current.playerClub.getResetState()) {
                    GM.current.SendGuideTaskId("青年邀请赛第三场失败_比分输");
                }
            } 
        }

        // When cupYoung is 1 and guide 20203 is still needed, guides 20201 to 20203 are synced. A
        // failure ends the routine before the board opens.
        if (GM.current.playerClub.cupYoung == 1) {
            if (GM.current.playerClub.needGuide(20203)) {
                guideNotForceWrapper = new GuideNotForceWrapper();
                guideNotForceWrapper.guideIds = "20201,20202,20203";
                yield return StartCoroutine(guideNotForceWrapper.sync());
                if (guideNotForceWrapper.hasServerError) yield break;
                guideNotForceWrapper.syncToMemory();
                guideNotForceWrapper = null;
            }
        }


        yield return new WaitForSeconds(.4f);

        YoungCupMatchResultBoard resultBoard = CMM.current.ui.show<YoungCupMatchResultBoard>();
        resultBoard.loadData(guideGetRewaredWrapper);

        UIExtend.CCShow(resultBoard.transform, true);
    }

    /// <summary>
    /// League submit. The cached match data, the result log and per-baller goal logs travel with
    /// the wrapper.
    /// </summary>
    public IEnumerator getSaveLeagueMatchDataRoutine() {
        // Each log entry pairs a baller's data.id with its goalCount. The two arrays are
        // serialized to JSON strings for the teamA and teamB fields.
        LeaguePlayerLog[] teamAGoalLog = new LeaguePlayerLog[teamA.ballers.Length];
        for (int i = 0; i < teamA.ballers.Length; i++) {
            teamAGoalLog[i] = new LeaguePlayerLog();
            teamAGoalLog[i].scores = teamA.ballers[i].statisticData.goalCount;
            teamAGoalLog[i].id = teamA.ballers[i].data.id;
        }

        LeaguePlayerLog[] teamBGoalLog = new LeaguePlayerLog[teamB.ballers.Length];
        for (int i = 0; i < teamB.ballers.Length; i++) {
            teamBGoalLog[i] = new LeaguePlayerLog();
            teamBGoalLog[i].scores = teamB.ballers[i].statisticData.goalCount;
            teamBGoalLog[i].id = teamB.ballers[i].data.id;
        }

        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
        LeagueMatchWrapper delivery = GM.current.getDelivery<LeagueMatchWrapper>();
        ExitLeagueMatchWrapper wrapper = new ExitLeagueMatchWrapper();
        wrapper.ourGoal = teamA.score;
        wrapper.npcGoal = teamB.score;
        wrapper.our = teamA.teamStatisticData;
        wrapper.their = teamB.teamStatisticData;

        wrapper.leagueResultLog = JsonMapper.ToJson(GetResultLog());
        wrapper.teamA = JsonMapper.ToJson(teamAGoalLog);
        wrapper.teamB = JsonMapper.ToJson(teamBGoalLog);
        wrapper.leagueMatchCount = delivery.leagueMatchCount;
        wrapper.quitMidWay = 0;
        wrapper.useJoyBtnWin = useHandPlayNumber;

        // The wrapper is cached before the sync, and removeCacheMatchData runs only after success.
        // A failed submit therefore leaves the cached data in place.
        GM.current.saveCacheMatchData(currentMatchType, wrapper);


        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
        GM.current.setDelivery(wrapper);
        GM.current.removeCacheMatchData();

        yield return new WaitForSeconds(.4f);


        LeagueGameResultBoard resultBoard = CMM.current.ui.show<LeagueGameResultBoard>();
        ArenaClub leagueClub = GM.current.playerClub.leagueClub;
        resultBoard.loadData(leagueClub, GM.current.playerClub.leagueNumbers);
        // The first-league guide task is sent when guide 5142 is still needed and 5150 is not. A
        // draw sends the loss task.
        if ((GM.current.playerClub.needGuide(5142) && !GM.current.playerClub.needGuide(5150))) {//存档玩家第一场联赛引导
            if (teamA.score > teamB.score) {
                GM.current.SendGuideTaskId("联赛第一场比赛胜利");
            } else {
                GM.current.SendGuideTaskId("联赛第一场比赛失败");
            }
        }
    }

    #region NetPkg   QualifyMatchPkg PataMatchPkg
    /// <summary>
    /// NetPkg
    /// </summary>
    /// <returns></returns>
    public IEnumerator getDuelMatchDataRoutine() {
        // Duel submit. It sends enemyGoal, the serialized result log, and the player club's
        // insertId and revengeId.
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;

        GetLaunchQualifyChallengeResult wrapper = new GetLaunchQualifyChallengeResult();

        wrapper.ourGoal = teamA.score;
        wrapper.enemyGoal = teamB.score;
        wrapper.our = teamA.teamStatisticData;
        wrapper.their = teamB.teamStatisticData;
        wrapper.homeDetailedResult = JsonMapper.ToJson(GetResultLog());
        wrapper.insertId = GM.current.playerClub.insertId;
        wrapper.revengeId = GM.current.playerClub.revengeId;

        // The wrapper is cached before the sync and the cache is cleared only after success, as in
        // the league routine.
        GM.current.saveCacheMatchData(currentMatchType, wrapper);

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;

        GM.current.removeCacheMatchData();

        GM.current.setDelivery(wrapper);

        yield return new WaitForSeconds(.4f);

        QualifyMatchResultBoard resultBoard = CMM.current.ui.show<QualifyMatchResultBoard>();
        resultBoard.loadData();
    }


    /// <summary>
    /// Pata submit. It follows the duel routine but sends no revengeId.
    /// </summary>
    public IEnumerator getPataMatchDataRoutine() {
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;

        GetLaunchPataMatchChallengeResult wrapper = new GetLaunchPataMatchChallengeResult();

        wrapper.ourGoal = teamA.score;
        wrapper.enemyGoal = teamB.score;
        wrapper.our = teamA.teamStatisticData;
        wrapper.their = teamB.teamStatisticData;
        wrapper.homeDetailedResult = JsonMapper.ToJson(GetResultLog());
        wrapper.insertId = GM.current.playerClub.insertId;

        // The wrapper is cached before the sync, and the cache is removed only once the sync
        // reports no server error.
        GM.current.saveCacheMatchData(currentMatchType, wrapper);
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
            yield break;
        }

        GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;

        GM.current.removeCacheMatchData();
        GM.current.setDelivery(wrapper);

        yield return new WaitForSeconds(.4f);

        PataMatchResultBoard resultBoard = CMM.current.ui.show<PataMatchResultBoard>();
        resultBoard.loadData();
    }
    #endregion

    /// <summary>
    /// Sends team A's new attack and defend tactic ids, with homeOrGuest and isAlreadyCopyLineup at
    /// 0 and the tacticianCupMatch flag. The result is written to memory only on success. An error
    /// ends the routine silently, without touching submitWrapperType.
    /// </summary>
    public IEnumerator getSetTacticianLineupRoutine() {
        setTacticianLineupNewTacticsAttackIdWrapper wrapper = new setTacticianLineupNewTacticsAttackIdWrapper();

        wrapper.homeOrGuest = 0;
        wrapper.attackId = CoreGameManager.current.teamA.data.lineup.newTacticsAttackId;
        wrapper.defendId = CoreGameManager.current.teamA.data.lineup.newTacticsDefendId;
        wrapper.isAlreadyCopyLineup = 0;
        wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            yield break;
        }

        wrapper.syncToMemory();
    }

    /// <summary>
    /// Does the same as the tactician lineup routine, but without the cup match flag.
    /// </summary>
    public IEnumerator getSetLineupNewTacticsAttackIdRoutine() {
        SetLineupNewTacticsAttackIdWrapper wrapper = new SetLineupNewTacticsAttackIdWrapper();

        wrapper.homeOrGuest = 0;
        wrapper.attackId = CoreGameManager.current.teamA.data.lineup.newTacticsAttackId;
        wrapper.defendId = CoreGameManager.current.teamA.data.lineup.newTacticsDefendId;
        wrapper.isAlreadyCopyLineup = 0;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {
            yield break;
        }

        wrapper.syncToMemory();
    }

    /// <summary>
    /// Shows the offside line, its minus-X twin and the attack line for 0.8 seconds, then hides all
    /// three. Stopping the coroutine during the wait leaves them shown.
    /// </summary>
    public IEnumerator showFieldLinesRoutine() {
        offsideLine.gameObject.SetActive(true);
        attackLine.gameObject.SetActive(true);
        offsideLineMinusX.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        offsideLine.gameObject.SetActive(false);
        attackLine.gameObject.SetActive(false);
        offsideLineMinusX.gameObject.SetActive(false);
    }
}
