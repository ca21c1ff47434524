/*
 * Coroutines run by the match manager, in four groups: splash overlays wrapped around callbacks,
 * score reports to the server for league and arena matches, and the scripted tutorial drills
 * (two-person pass, three-person pass, down-pass to centre). Each drill coroutine shows a
 * GuideCommonMatchSpeak dialog and polls it every frame until isRealClose. It then hides or
 * destroys the dialog and resets the drill, in several cases from inside a displaySplashPhase
 * callback. The finish coroutines sync result wrappers with the server, clear playerClub flags and
 * load the Community scene. State shared with the rest of the class includes matchState,
 * splashObj, the lock flags and teamA/teamB.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Core game manager. Manages the matches
/// </summary>
public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
    #region 球装完成指令的执行
    /// <summary>
    /// Does nothing, and never calls the action, when the local club runs as a PvP client. With no
    /// splash object, the action runs at once. Otherwise the splash shows, the action runs 0.9 s
    /// in, and the splash hides 0.9 s later, 1.8 s in all. These waits use scaled time, so they
    /// stall while Time.timeScale is 0.
    /// </summary>
    IEnumerator displaySplashPhase(System.Action action)
    {
        if (GM.current.playerClub.pvpState != "runasclient")
        {
            if (splashObj != null)
            {
                splashObj.display();
                yield return new WaitForSeconds(0.9f);
            }
            else
            {
                if (action != null)
                {
                    action();
                }
                yield break;
            }
        }
        else
            yield break;
        if (action != null)
        {
            action();
        }
        yield return new WaitForSeconds(0.9f);
        splashObj.hide();
    }
    /// <summary>
    /// Shows the splash, waits 0.9 s, then freezes its animator at speed 0 and runs the action,
    /// leaving the splash on screen. With no splash object the action is never called.
    /// displaySplashActionorSpeedOne resumes the animator from this frozen state.
    /// </summary>
    IEnumerator displaySplashFor45Min(System.Action action)
    {
        if (splashObj != null)
        {
            splashObj.display();
            float timer = 0;
            while (timer < 0.9f)
            {
                // Unscaled time keeps the wait moving even if the game is paused through
                // Time.timeScale; at 60 fps the loop runs about 54 frames.
                timer += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            splashObj.setAnimatorSpeed(0);
            if (action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// Restarts the splash animator at speed 1, waits 0.9 s of unscaled time, hides the splash and
    /// only then runs the action. If splashObj is null, nothing happens and the action is not
    /// called.
    /// </summary>
    IEnumerator displaySplashActionorSpeedOne(System.Action action)
    {
        if (splashObj != null)
        {
            splashObj.setAnimatorSpeed(1);
            float timer = 0;
            while (timer < 0.9f)
            {
                timer += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            splashObj.hide();
            if (action != null)
            {
                action();
            }
        }
    }
    /// <summary>
    /// Puts the match into PVP_Wait before showing the splash for 0.9 s of scaled time and hiding
    /// it.
    /// </summary>
    IEnumerator displaySplashNoActionHaveSplash(System.Action action)
    {
        if (splashObj != null)
        {
            current.matchState = MatchState.PVP_Wait;
            splashObj.display();
            yield return new WaitForSeconds(0.9f);
            splashObj.hide();
        }
    }

    #endregion 
    #region 加载我方球员数据
    /// <summary>
    /// Completes in the same frame with isDataReady set, so a caller yielding on it resumes without
    /// waiting for any load.
    /// </summary>
    IEnumerator loadTeamAData(System.Action action)
    {
        isDataReady = true;
        yield break;
    }

    #endregion

    #region 开启,退出匹配状态
    /// <summary>
    /// Reports the league score only when a LeagueMatchWrapper delivery is present: teamA's score
    /// as ours, teamB's as the NPC's, plus the current round. lockEnterLeagueMatchState is cleared
    /// whether or not a sync ran.
    /// </summary>
    IEnumerator enterLeagueMatchState()
    {
        if (GM.current.getDelivery<LeagueMatchWrapper>() != null)
        {
            var leagueMatch = GM.current.getDelivery<LeagueMatchWrapper>();
            var wp = new setLeagueMatchingInfo();
            wp.ourGoal = teamA.score;
            wp.npcGoal = teamB.score;
            // Elapsed seconds are rounded by Mathf.RoundToInt, which rounds halves to even: 45.5
            // gives 46 and 44.5 gives 44.
            wp.time = Mathf.RoundToInt(matchElapsedTime);
            wp.curRound = leagueMatch.leagueMatchCount;
            yield return StartCoroutine(wp.sync());
        }
        lockEnterLeagueMatchState = false;
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Always syncs the arena score. The lock is cleared once the request finishes, with no check
    /// of its outcome.
    /// </summary>
    IEnumerator enterArenaMatchState()
    {
        var wp = new setArenaMatchingInfo();
        wp.ourGoal = teamA.score;
        wp.npcGoal = teamB.score;
        wp.time = Mathf.RoundToInt(matchElapsedTime);
        yield return StartCoroutine(wp.sync());
        lockEnterArenaMatchState = false;
        yield return new WaitForEndOfFrame();
    }
    #endregion
    #region 新手教学赛
    /// <summary>
    /// Switches to camera 1 and resets the two-person drill before the intro dialog (text 56) even
    /// gets its data. Once the dialog closes, GuideStep1_23 takes over with no splash.
    /// </summary>
    IEnumerator initTrainGame2PersonPass()
    {
        CoreGameManager.current.switchCameras.Switch(1);
        matchState = MatchState.TrainGameBeforeStart;
        GuideCommonMatchSpeak guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        resetTrainGame2PersonPass();
        guide01.loadData(new int[] { 56 });

        // The dialog is deactivated only after isRealClose is true, so the coroutine holds here as
        // long as the player leaves it open.
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        guide01.gameObject.SetActive(false);
        CMM.current.ui.show<GuideStep1_23>();
        yield return new WaitForEndOfFrame();
    }
    IEnumerator initTrainGame3PersonPass()
    {
        // The offside line is shown for the three-person drill and hidden again when
        // finishTrainGame3PersonPass starts.
        offsideLineJinQu.gameObject.SetActive(true);
        var guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(new int[] { 55 });
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        guide01.gameObject.SetActive(false);
        // The splash coroutine is started but not awaited, so this coroutine ends a frame later.
        // The drill reset and the follow-up dialog (59, 60) happen 0.9 s into the splash.
        StartCoroutine(displaySplashPhase(() =>
        {
            resetTrainGame3PersonPass();
            CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 59, 60 });
        }));
        yield return new WaitForEndOfFrame();
    }
    IEnumerator finishTrainGame3PersonPass()
    {
        offsideLineJinQu.gameObject.SetActive(false);
        // This action sequence runs in parallel with the closing dialog below. After 3 s, it sets
        // matchState to Unknow and stops the movement of ballers 8, 9 and 10. Ballers 9 and 10
        // turn to face 8, and 8 turns to face 9. Their animator floats are then set. One second
        // later (4 s in), AppearCere1Amount goes to -1. teamA.ballers must have at least 11
        // entries.
        transform.runActions(new CCSequence(new CCDelayTime(3), new CCCallFunc(() =>
        {
            matchState = MatchState.Unknow;
            teamA.ballers[8].stopTickMoveTo = true;
            teamA.ballers[9].stopTickMoveTo = true;
            teamA.ballers[10].stopTickMoveTo = true;
            teamA.ballers[10].RotateToAtOnce(teamA.ballers[8].transform.position);
            teamA.ballers[9].RotateToAtOnce(teamA.ballers[8].transform.position);
            teamA.ballers[8].RotateToAtOnce(teamA.ballers[9].transform.position);
            teamA.ballers[8].animator.SetFloat("AppearCere1Amount", 2f);
            teamA.ballers[8].animator.SetFloat("AppearCere2Amount", 0f);
            teamA.ballers[9].animator.SetFloat("AppearCere1Amount", 2f);
            teamA.ballers[9].animator.SetFloat("AppearCere2Amount", 0f);
            teamA.ballers[10].animator.SetFloat("AppearCere1Amount", 2f);
            teamA.ballers[10].animator.SetFloat("AppearCere2Amount", 0f);
        })
            ), new CCDelayTime(1), new CCCallFunc(() =>
        {
            teamA.ballers[8].animator.SetFloat("AppearCere1Amount", -1f);
            teamA.ballers[9].animator.SetFloat("AppearCere1Amount", -1f);
            teamA.ballers[10].animator.SetFloat("AppearCere1Amount", -1f);
            teamA.ballers[8].stopTickMoveTo = true;
            teamA.ballers[9].stopTickMoveTo = true;
            teamA.ballers[10].stopTickMoveTo = true;
        }));

        var guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(new int[] { 65 });
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        guide01.gameObject.SetActive(false);


        var noForceWrapper = new GFDataCenter.GuideNotForceWrapper();
        // The comma-separated guide id list is sent as a single string for the server to record.
        noForceWrapper.guideIds = "51,52,53,54,55,60,61,62,63,64,65,560,561,562,563";
        yield return StartCoroutine(noForceWrapper.sync());
        // On a server error, the coroutine stops here, leaving isTrainGame set and the scene
        // unchanged.
        if (noForceWrapper.hasServerError)
        {
            yield break;
        }
        noForceWrapper.syncToMemory();
        // The main-line task id is sent only when the club's reset state is false.
        if (!GM.current.playerClub.getResetState())
        {

            GM.current.SendGuideTaskId("主线任务传球训练赛胜利");
        }

        var fianlWrapper = new TrainMatchFinaishWrapper();
        yield return StartCoroutine(fianlWrapper.sync());
        if (fianlWrapper.hasServerError)
        {
            yield break;
        }
        fianlWrapper.syncToMemory();
        GM.current.playerClub.isTrainGame = false;
        // The loading board is shown 0.7 s before the looping backup sound is stopped and the
        // Community scene is loaded.
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.soundEffectBackup2.loop = false;
        CMM.current.soundEffectBackup2.Stop();
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Replay first resets the club-side drill data and clears both pass lock flags. Unlike the
    /// first run, GuideStep1_23 and the scene reset run inside the splash callback, with the guide
    /// shown before the reset.
    /// </summary>
    IEnumerator initTrainGame2PersonPassReplay()
    {
        GM.current.playerClub.resetTrainGame2PersonPass();
        trainLockMeiXi = false;
        trainLockSuYaLeiSi = false;
        GuideCommonMatchSpeak guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(new int[] { 56 });
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        guide01.gameObject.SetActive(false);
        StartCoroutine(displaySplashPhase(() =>
        {
            CMM.current.ui.show<GuideStep1_23>();
            resetTrainGame2PersonPass();
        }));
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The caller picks the intro dialog ids. All three pass lock flags and the success counter are
    /// cleared before the dialog opens, so the replay starts from zero completed passes.
    /// </summary>
    IEnumerator initTrainGame3PersonPassReplay(int[] ids)
    {
        trainLockAToB = false;
        trainLockBToC = false;
        trainLockCToA = false;
        current.passSuccesCount = 0;
        GM.current.playerClub.resetTrainGame3PersonPass();
        GuideCommonMatchSpeak guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(ids);
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        guide01.gameObject.SetActive(false);
        StartCoroutine(displaySplashPhase(() =>
        {
            resetTrainGame3PersonPass();
            CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 60 });
        }));
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// The button mask stays up through the intro and is removed only when the drill state begins.
    /// The dialog (20001, 20002) is destroyed rather than deactivated. The state moves from
    /// TrainGameBeforeStart to TrainGameDownPassCenter, and then the whistle plays at full volume.
    /// </summary>
    IEnumerator loadDownPassCenterTrainGame()
    {
        GuideStepMatchButtonMask btnMask = CMM.current.ui.show<GuideStepMatchButtonMask>();
        GM.current.playerClub.resetDownPassCenterGame();
        GuideCommonMatchSpeak guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        matchState = MatchState.TrainGameBeforeStart;
        resetDownPassCenterGame();
        guide01.loadData(new int[] { 20001, 20002 });
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        DestroyImmediate(guide01.gameObject);

        matchState = MatchState.TrainGameDownPassCenter;
        DestroyImmediate(btnMask.gameObject);
        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Replay starts the splash without awaiting it, then waits on its own timer before opening the
    /// drill.
    /// </summary>
    IEnumerator replayDownPassCenterTrainGame(int[] ids)
    {
        GM.current.playerClub.resetDownPassCenterGame();
        GuideStepMatchButtonMask btnMask = CMM.current.ui.show<GuideStepMatchButtonMask>();
        GuideCommonMatchSpeak guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(ids);
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        DestroyImmediate(guide01.gameObject);
        StartCoroutine(displaySplashPhase(() =>
        {
            resetDownPassCenterGame();
        }));
        float timer = 0;
        // Two seconds of scaled time cover the splash's reset at 0.9 s and its hide at 1.8 s. The
        // drill state therefore begins after the overlay is gone. The wait stalls while
        // Time.timeScale is 0.
        while (timer < 2f)
        {
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        matchState = MatchState.TrainGameDownPassCenter;
        DestroyImmediate(btnMask.gameObject);
        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
        yield return new WaitForEndOfFrame();
    }

    IEnumerator finishTrainMatch()
    {
        var guide01 = CMM.current.ui.show<GuideCommonMatchSpeak>();
        guide01.loadData(new int[] { 20003, 20004 });
        while (!guide01.isRealClose)
        {
            yield return new WaitForEndOfFrame();
        }
        // The drill's finish is reported to the server, then the promotion board shows 0.6 s
        // later and stays 1.1 s before the flags are cleared and the hub scene loads.
        var dialog = new DownPassCenterTrainMatchFinish();
        yield return StartCoroutine(dialog.sync());
        // Unlike the three-person finish, a server error here only skips syncToMemory, and the
        // scene change still happens.
        if (!dialog.hasServerError) dialog.syncToMemory();
        yield return new WaitForSeconds(0.6f);
        var dialog2 = CMM.current.ui.show<PromoteSuccessBoard>();
        dialog2.loadData(15);
        yield return new WaitForSeconds(1.1f);
        CMM.current.soundEffectBackup2.loop = false;
        CMM.current.soundEffectBackup2.Stop();
        // Both club flags are cleared before the loading board appears, so the hub scene loads
        // with training mode off.
        GM.current.playerClub.isTrainGame = false;
        GM.current.playerClub.disableHardCommonGuide = false;
        CMM.current.ui.show<LoadingBoard>();
        // Yielding a plain value waits one frame, letting the loading board render before the
        // scene load starts.
        yield return false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);

    }
    #endregion
}
