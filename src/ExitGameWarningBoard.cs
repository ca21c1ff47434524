/*
 * Shows a confirm-to-quit dialog during a match; on confirmation it reports the forfeit for the
 * running match mode and returns the player to the Community scene. Start wires the confirm button
 * once a player club exists. confirmButtonClick switches on CoreGameManager.currentMatchType and
 * calls a small starter method, which launches that mode's coroutine. Most coroutines follow one
 * sequence: read the match input via GM.current.getDelivery, fill an exit or settlement wrapper
 * with a losing score such as 0 to 3, and yield on its sync. On success they call syncToMemory,
 * show LoadingBoard, wait 0.7 seconds and load Community. The isExe flag blocks repeat taps while
 * a coroutine runs, and tapCount only feeds a busy warning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using GFDataCenter;

public class ExitGameWarningBoard : CCMaskBehaviour
{
    /// <summary>
    /// Start dereferences this without a null check when adding the click handler, so the prefab
    /// has to supply it.
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Button confirmButton_;
    /// <summary>
    /// Optional: Start only rewrites its text when it is non-null, so the board still works without
    /// a title.
    /// </summary>
    public UnityEngine.UI.Text title_;

    /// <summary>
    /// Set on the first accepted tap and cleared by most of the coroutines when they finish or
    /// fail. While it is true, confirmButtonClick returns early, so only one exit request is
    /// started at a time.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// Counts every tap, accepted or rejected, and is never reset. It starts at 1, so the first tap
    /// makes it 2 and the nth tap makes it n+1.
    /// </summary>
    private int tapCount = 1;
    /// <summary>
    /// Runs as a coroutine only to allow the early yield break. When playerClub is null it exits
    /// before the listener is added, so the confirm button then does nothing for the life of this
    /// board.
    /// </summary>
    IEnumerator Start()
    {
        if(GM.current.playerClub==null)yield break;
        // For tactician matches with tacticianCupMatch equal to 2, the title is replaced with a
        // warning that forfeiting brings a cooldown. Other modes keep the prefab text.
        if (CoreGameManager.currentMatchType == MatchType.Tactician && this.title_ != null && GM.current.playerClub.tacticianCupMatch == 2)
        {
            this.title_.text = "放弃比赛将会有CD时间，是否放弃比赛？";
        }
        // The handler is added only here, and Unity runs Start once per component, so one tap
        // reaches confirmButtonClick once.
        confirmButton_.onClick.AddListener(confirmButtonClick);
        
        yield break;
    }

    /// <summary>
    /// Rejects repeat taps while an exit is running, plays the click sound, then starts the
    /// mode-specific coroutine. It also resets match state that must change at once, whatever the
    /// server later answers.
    /// </summary>
    void confirmButtonClick()
    {
        tapCount++;
        // Repeat taps while an exit runs are swallowed. Because tapCount starts at 1, the busy
        // message first appears on the 12th tap overall (tapCount 13). Since tapCount is never
        // reset, every rejected tap after that shows it as well.
        if(isExe==true)
        {
            if(tapCount>12)
            {
                // The localized text asks the player to slow down and try again later; it stays on
                // screen for 1.5 seconds.
                CMM.current.ui.showSingletonMessage(l.localize("操作频繁，请稍后再试！"), 1.5f);
            }
            return;
        }
        // Set before any coroutine starts, so a second tap in the same frame or during the server
        // round trip hits the early return above.
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.soundEffect.volume = 1.0f;
		GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;//女助手的位置
        // Each case only starts a coroutine, which runs synchronously up to its first yield. A
        // match type with no case starts nothing, so isExe stays true and every later tap is
        // rejected.
        switch (CoreGameManager.currentMatchType)
        {
            case MatchType.Guide:
                startPassTrainingResultPanel();
                break;
            case MatchType.Carrer:
                startPopListCarrarResultPanel();
                break;
            case MatchType.Topspeed:
                startPopListTopspeedResultPanel();
                break;
            case MatchType.Arena:
                startPopListArenaResultPanel();
                break;
            case MatchType.LadderTournament:
                startPopListSuperArenaResultPanel();
                break;
            case MatchType.Tactician:
                startPopListTacticianResultPanel();
                break;
            case MatchType.EliteCarrer:
                startPopListEliteCarrerResultPanel();
                break;
            case MatchType.YoungCup:
                startPopListYoungCupResultPanel();
                break;
            case MatchType.GoldenAwards:
                startPopListGoldenAwardResultPanel();
                break;
            case MatchType.League:
                startPopListLeagueAwardResultPanel();
                break;
            case MatchType.FriendChallenge:
                startPopListFriendChallengeAwardResultPanel();
                break;
            case MatchType.Qualifying:
                startQualifyingAwardResultPanel();
                break;
            case MatchType.Pata:
                startPataAwardResultPanel();
                break;
            case MatchType.GuildBattle:
                startGuildBattleAwardResultPanel();
                break;
            case MatchType.CupRacePreliminary:
                startCupMacthAwardResultPanel();
                break;
            case MatchType.CupRaceRound:
                startCupMacthGropAwardResultPanel();
                break;
            case MatchType.GuildCupRacePreliminary:
                startPopListCupMatchGuildResultPanel();
                break;
            case MatchType.GuildCupRaceRound:
                startCupMacthGuildGropAwardResultPane();
                break;
            case MatchType.PKMatch:
                startPKMatchResultPane();
                break;
            case MatchType.GuildWorldBoss:
                startGuildWorldBossResultPane();
                break;
        }
        // Runs in the same frame as the tap, before any server reply, because StartCoroutine
        // returns at the coroutine's first yield. This reset and the lineup call below therefore
        // take effect even when the exit request later fails.
        ScoreBoard.startime = false;

        CoreGameManager.current.SetLineupNewTacticsAttack();
    }


    private void startPassTrainingResultPanel()
    {
        StartCoroutine(popPassTrainingtPanel());
    }

    /// <summary>
    /// Guide matches make no server call. The coroutine clears the three playerClub game-mode flags
    /// and loads Community after the 0.7 second loading pause.
    /// </summary>
    IEnumerator popPassTrainingtPanel()
    {
        CMM.current.ui.show<LoadingBoard>();

        yield return new WaitForSeconds(0.7f);
        isExe = false;
        GM.current.playerClub.isLongPassBallGame = false;
        GM.current.playerClub.isDownPassCenterGame = false;
        GM.current.playerClub.isTrainGame = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }

    private void startPopListCarrarResultPanel()
    {
        StartCoroutine(popListCarrarResultPanel());
    }
    /// <summary>
    /// Sends the career exit with the stage id from the career match input. On a server error it
    /// clears isExe and loads Logon rather than Community, as the topspeed, arena and elite career
    /// exits also do.
    /// </summary>
    IEnumerator popListCarrarResultPanel()
    {
		// Kept in a local before the sync, so careerSmallId is still readable for the guide check
		// after clearDelivery has run.
		CareerMatchInputWrapper finishCareerMatchWrapper = GM.current.getDelivery<CareerMatchInputWrapper>();

		ExitGameWrapper wapper = new ExitGameWrapper();
		wapper.careerSmallId = finishCareerMatchWrapper.careerSmallId;
		wapper.matchType = MatchType.Carrer;

        // The coroutine waits here until the request completes; hasServerError is only read
        // afterwards.
        yield return StartCoroutine(wapper.sync());
		
		if(wapper.hasServerError)
		{
			isExe = false;
			CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
			yield break;
		}

		wapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        // Only stage 1 triggers this guide event, and it is sent after the scene load has been
        // requested.
        if (finishCareerMatchWrapper.careerSmallId == 1)
        {
            GM.current.SendGuideTaskId("世巡赛退出_1");
        }

        yield break;
    }

    private void startPopListTopspeedResultPanel()
    {
        StartCoroutine(popListTopspeedResultPanel());
    }

    /// <summary>
    /// Same sequence as the career exit, with careerSmallId taken from the topspeed wrapper.
    /// ExitGameWrapper is also used for the career and elite career exits, so matchType is the
    /// field that differs between them.
    /// </summary>
    IEnumerator popListTopspeedResultPanel()
    {
		TopspeedMatchWrapper tmwrapper = GM.current.getDelivery<TopspeedMatchWrapper>();

		ExitGameWrapper wapper = new ExitGameWrapper();
		wapper.careerSmallId = tmwrapper.careerSmallId;
		wapper.matchType = MatchType.Topspeed;

		yield return StartCoroutine(wapper.sync());

		if(wapper.hasServerError)
		{
			isExe = false;
			CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
			yield break;
		}

		wapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }

    private void startPopListSuperArenaResultPanel()
    {
        StartCoroutine(popListSuperArenaResultPanel());
    }

    /// <summary>
    /// Reports the forfeit as a 0 to 3 loss with an empty JSON detail against the ladder club from
    /// the challenge wrapper. Unlike the career path, a server error loads Community, not Logon.
    /// </summary>
    IEnumerator popListSuperArenaResultPanel()
    {
		//男子天梯比赛 退出
		SuperArenaChallengeWrapper superArenaChallengeWrapper = GM.current.getDelivery<SuperArenaChallengeWrapper>();

		ExitSuperArenaMatchWrapper wrapper = new ExitSuperArenaMatchWrapper();
		wrapper.ourGoal = 0;
		wrapper.npcGoal = 3;
        wrapper.superArenaClubId = superArenaChallengeWrapper.superArenaClub.id;
		wrapper.detailedResult = "{}";
		
		yield return StartCoroutine(wrapper.sync());
		
		if(wrapper.hasServerError)
		{
			isExe = false;
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			yield break;
		}
		//同步天梯比赛胜负结果
		wrapper.syncToMemory();

		CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }


    private void startPopListTacticianResultPanel()
    {
        StartCoroutine(popListTacticianResultPanel());
    }
        

    /// <summary>
    /// Like the ladder exit, but it also sends the opponent club's areaId and the player's current
    /// tacticianCupMatch. Start checks that same value against 2 to change the title.
    /// </summary>
    IEnumerator popListTacticianResultPanel()
    {
		//战术家联赛比赛 退出
		TacticianChallengeWrapper tacticianChallengeWrapper = GM.current.getDelivery<TacticianChallengeWrapper>();
		
		ExitTacticianWrapper wrapper = new ExitTacticianWrapper();
		wrapper.ourGoal = 0;
		wrapper.npcGoal = 3;
        wrapper.tacticianClubId = tacticianChallengeWrapper.tacticianClub.id;
        wrapper.tacticianAreaId = tacticianChallengeWrapper.tacticianClub.areaId;
		wrapper.detailedResult = "{}";
        wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
        yield return StartCoroutine(wrapper.sync());

       

        if (wrapper.hasServerError)
		{
			isExe = false;
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			yield break;
		}
		//同步战术家比赛胜负结果
		wrapper.syncToMemory();

		CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }

    private void startPopListArenaResultPanel()
    {
        StartCoroutine(popListArenaResultPanel());
    }
    
    /// <summary>
    /// Sends only the arena club id with no score fields, and a server error loads Logon.
    /// </summary>
    IEnumerator popListArenaResultPanel()
    {
        //男子巅峰联赛比赛 退出
        ChallengeClubWrapper challengeClubWrapper = GM.current.getDelivery<ChallengeClubWrapper>();
		
		ExitArenaMatchWrapper wrapper = new ExitArenaMatchWrapper();
		wrapper.arenaClubId = challengeClubWrapper.arenaClubId;

		yield return StartCoroutine(wrapper.sync());
		
		if(wrapper.hasServerError)
		{
			isExe = false;
			CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
			yield break;
		}
		//同步巅峰联赛比赛胜负结果
		wrapper.syncToMemory();

		CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }

    private void startPopListEliteCarrerResultPanel()
    {
        StartCoroutine(popListEliteCarrerResultPanel());
    }

    /// <summary>
    /// Mirrors the career exit with the elite input wrapper and matchType EliteCarrer, but sends no
    /// guide event afterwards.
    /// </summary>
    IEnumerator popListEliteCarrerResultPanel()
    {
        EliteCareerMatchInputWrapper finishCareerMatchWrapper = GM.current.getDelivery<EliteCareerMatchInputWrapper>();

        ExitGameWrapper wapper = new ExitGameWrapper();
        wapper.careerSmallId = finishCareerMatchWrapper.careerSmallId;
        wapper.matchType = MatchType.EliteCarrer;
        yield return StartCoroutine(wapper.sync());
        if (wapper.hasServerError)
        {
            isExe = false;
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
            yield break;
        }

        wapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        GM.current.clearDelivery();
        yield break;
    }

    private void startPopListYoungCupResultPanel()
    {
        StartCoroutine(popListYoungCupResultPanel());
    }
    /// <summary>
    /// Makes no exit request for the match itself. It only sends guide events and, on the first cup
    /// match, may mark three optional guides before loading Community.
    /// </summary>
    IEnumerator popListYoungCupResultPanel()
    {
        // The else-if chain checks guides 530, 592 and 593 in that order, so at most one guide
        // event is sent. For example, if both 530 and 592 are pending, only the first-match event
        // goes out. The event is sent only when getResetState returns false.
        if (GM.current.playerClub.needGuide(530))//青年邀请赛第一场
        {
            if (GM.current.playerClub.getResetState() == false)
            {
                GM.current.SendGuideTaskId("青年邀请赛第一场失败_主动退出");
            }
        }
        else if (GM.current.playerClub.needGuide(592))//青年邀请赛第二场
        {
            if (GM.current.playerClub.getResetState() == false)
            {
                GM.current.SendGuideTaskId("青年邀请赛第二场失败_主动退出");
            }
        }
        else if (GM.current.playerClub.needGuide(593))//青年邀请赛第三场
        {
            if (GM.current.playerClub.getResetState() == false)
            {
                GM.current.SendGuideTaskId("青年邀请赛第三场失败_主动退出");
            }
        }
        // On the first cup match with guide 20203 still pending, guides 20201, 20202 and 20203 are
        // reported together as one comma-separated list.
        if (GM.current.playerClub.cupYoung == 1)//是第一场
        {
            if (GM.current.playerClub.needGuide(20203))
            {
                GuideNotForceWrapper guideNotForceWrapper = new GuideNotForceWrapper();
                guideNotForceWrapper.guideIds = "20201,20202,20203";
                yield return StartCoroutine(guideNotForceWrapper.sync());
                if (guideNotForceWrapper.hasServerError)
                {
                    // If marking the guides fails, the coroutine stops here. No scene is loaded,
                    // and isExe is cleared so a later tap can try again.
                    isExe = false;
                    yield break;
                }
                guideNotForceWrapper.syncToMemory();
            }     
        }

        // Here clearDelivery runs before the loading pause, whereas the career exit calls it after
        // the scene load.
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield break;
    }

    private void startPopListGoldenAwardResultPanel()
    {
        StartCoroutine(PopListGoldenAwardResultPanel());
    }
    /// <summary>
    /// Settles the golden awards match as a 0 to 1 loss rather than the 0 to 3 used by most other
    /// modes, keyed by goldenAwardsTeamId from the match wrapper.
    /// </summary>
    IEnumerator PopListGoldenAwardResultPanel()
    {
        //黄金赛比赛 退出
        GoldenAwardsMatchWrapper finishSocietyMatchWrapper = GM.current.getDelivery<GoldenAwardsMatchWrapper>();
        GoldenAwardsSettlementWrapper wrapper = new GoldenAwardsSettlementWrapper();
        wrapper.ourGoal = 0;
        wrapper.npcGoal = 1;
        wrapper.goldenAwardsTeamId = finishSocietyMatchWrapper.goldenAwardsTeamId;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            isExe = false;
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        GM.current.clearDelivery();
        wrapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield break;
    }


    private void startPopListLeagueAwardResultPanel()
    {
        StartCoroutine(PopListLeagueAwardResultPanel());
    }
    IEnumerator PopListLeagueAwardResultPanel()
    {

        LeagueMatchWrapper finishSocietyMatchWrapper = GM.current.getDelivery<LeagueMatchWrapper>();

        // The league exit sends the match count and quitMidWay set to YES instead of a score.
        ExitLeagueMatchWrapper wrapper = new ExitLeagueMatchWrapper();
        wrapper.leagueMatchCount = finishSocietyMatchWrapper.leagueMatchCount;
        wrapper.quitMidWay = MatchQuitState.YES;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        GM.current.clearDelivery();
        wrapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        // Runs after the scene load is requested. The league guide event is sent only while guide
        // 5142 is still needed and guide 5150 is not.
        if (GM.current.playerClub.needGuide(5142) && !GM.current.playerClub.needGuide(5150))
        {
            GM.current.SendGuideTaskId("联赛第一场比赛主动退出");
        }
        yield break;
    }

    private void startPopListFriendChallengeAwardResultPanel() {
        StartCoroutine(FriendChallengeResultPanel());
    }
    /// <summary>
    /// Fills a settlement wrapper with a 0 to 3 score and applies it with syncToMemory; no value is
    /// read from the delivery.
    /// </summary>
    IEnumerator FriendChallengeResultPanel() {
        FriendChallengeSettlementWrapper wrapper = new FriendChallengeSettlementWrapper();
        wrapper.ourGoal = 0;
        wrapper.npcGoal = 3;
        if(wrapper.hasServerError) {
            isExe = false;
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield break;
    }

    private void startQualifyingAwardResultPanel() {
        StartCoroutine(QualifyingResultPanel());
    }

    /// <summary>
    /// Reports a 0 to 3 loss with an empty JSON detail, identified by the player club's insertId
    /// and revengeId. On a server error, syncToMemory is still called before Community loads, so
    /// the wrapper is applied in both branches.
    /// </summary>
    IEnumerator QualifyingResultPanel() {
        GetLaunchQualifyChallengeResult wrapper = new GetLaunchQualifyChallengeResult();

        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.homeDetailedResult = "{}";

        wrapper.insertId = GM.current.playerClub.insertId;
        wrapper.revengeId = GM.current.playerClub.revengeId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }


    private void startPataAwardResultPanel() {
        StartCoroutine(PataResultPanel());
    }

    /// <summary>
    /// Same as the qualifying exit, except that only insertId is sent, with no revengeId.
    /// </summary>
    IEnumerator PataResultPanel() {
        GetLaunchPataMatchChallengeResult wrapper = new GetLaunchPataMatchChallengeResult();

        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.homeDetailedResult = "{}";

        wrapper.insertId = GM.current.playerClub.insertId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startFriendAwardResultPanel() {
        StartCoroutine(FriendResultPanel());
    }

    /// <summary>
    /// Builds the same request type as the qualifying exit with the 0 to 3 score, but sets neither
    /// insertId nor revengeId.
    /// </summary>
    IEnumerator FriendResultPanel() {
        GetLaunchQualifyChallengeResult wrapper = new GetLaunchQualifyChallengeResult();

        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.homeDetailedResult = "{}";

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startCupMacthAwardResultPanel() {
        StartCoroutine(CupMacthResultPanel());
    }

    /// <summary>
    /// Sends a 0 to 3 loss for the cup preliminary using playerClub.matchId and cupMatchinsertId.
    /// The error branch also calls syncToMemory before loading Community.
    /// </summary>
    IEnumerator CupMacthResultPanel() {
        LaunchPreCupMatchChallengeResult wrapper = new LaunchPreCupMatchChallengeResult();

        wrapper.matchId = GM.current.playerClub.matchId;
        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.resultDetail = "{}";

        wrapper.insertId = GM.current.playerClub.cupMatchinsertId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startCupMacthGropAwardResultPanel() {
        StartCoroutine(CupMacthResuGropltPanel());
    }

    /// <summary>
    /// For a cup round, the exit sends discard set to YES with the match and insert ids instead of
    /// goals. On a server error, syncToMemory is skipped.
    /// </summary>
    IEnumerator CupMacthResuGropltPanel() {
        LaunchCupMatchChallengeResult wrapper = new LaunchCupMatchChallengeResult();

        wrapper.matchId = GM.current.playerClub.matchId;
        wrapper.discard = MatchQuitState.YES;

        wrapper.insertId = GM.current.playerClub.cupMatchinsertId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startGuildBattleAwardResultPanel() {
        StartCoroutine(GuildBattleResultPanel());
    }

    /// <summary>
    /// Combines the StartSocietyMatchWrapper delivery (match count, enemy area id, opponent club
    /// id) with the player club's name and the opponent society club's name. It reports quitMidWay
    /// YES with a 0 to 3 score.
    /// </summary>
    IEnumerator GuildBattleResultPanel() {
        StartSocietyMatchWrapper start = GM.current.getDelivery<StartSocietyMatchWrapper>();

        FinishSocietyMatchWrapper wrapper = new FinishSocietyMatchWrapper();

        wrapper.guildMatchCount = start.guildMatchCount;
        wrapper.quitMidWay = MatchQuitState.YES;

        wrapper.ourGoal = 0;
        wrapper.npcGoal = 3;
        wrapper.teamAName = GM.current.playerClub.name;
        // teamBName comes from playerClub.opponentClub.matchSocietyClub, while enemyClubId comes
        // from the delivery's opponentClub, so the two values are read from different objects.
        wrapper.teamBName = GM.current.playerClub.opponentClub.matchSocietyClub.name;
        wrapper.enemyAreaId = start.enemyAreaId;
        wrapper.enemyClubId = start.opponentClub.id;
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            isExe = false;
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }

        GM.current.clearDelivery();
        wrapper.syncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        isExe = false;
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startPopListCupMatchGuildResultPanel() {
        StartCoroutine(CupMacthGuildResultPanel());
    }

    /// <summary>
    /// Same fields as the individual cup preliminary, sent through the society variant of the
    /// request. The error branch applies syncToMemory before loading Community.
    /// </summary>
    IEnumerator CupMacthGuildResultPanel() {
        LaunchSocietyPreCupMatchChallengeResult wrapper = new LaunchSocietyPreCupMatchChallengeResult();

        wrapper.matchId = GM.current.playerClub.matchId;
        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.resultDetail = "{}";

        wrapper.insertId = GM.current.playerClub.cupMatchinsertId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startCupMacthGuildGropAwardResultPane() {
        StartCoroutine(CupMacthGuildResuGropltPanel());
    }

    /// <summary>
    /// The guild cup round exit sends a 0 to 3 score with its detail in ResultLog, whereas the
    /// individual cup round sends discard instead of goals.
    /// </summary>
    IEnumerator CupMacthGuildResuGropltPanel() {
        FinishSocietyCupMatchWrapper wrapper = new FinishSocietyCupMatchWrapper();

        wrapper.matchId = GM.current.playerClub.matchId;
        wrapper.ourGoal = 0;
        wrapper.enemyGoal = 3;
        wrapper.ResultLog = "{}";
        wrapper.insertId = GM.current.playerClub.cupMatchinsertId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startPKMatchResultPane() {
        StartCoroutine(PKMatchResultPanel());
    }

    /// <summary>
    /// The PK match exit uses goal0 and goal1 for the 0 to 3 score plus discard YES, keyed by
    /// playerClub.pKMatchScheduleId.
    /// </summary>
    IEnumerator PKMatchResultPanel() {
        LaunchPKMatchChallengeResult wrapper = new LaunchPKMatchChallengeResult();

        wrapper.goal0 = 0;
        wrapper.goal1 = 3;
        wrapper.detailResult = "{}";
        wrapper.discard = MatchQuitState.YES;
        wrapper.scheduleId = GM.current.playerClub.pKMatchScheduleId;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void startGuildWorldBossResultPane() {
        StartCoroutine(GuildWorldBossResultPanel());
    }

    /// <summary>
    /// The world boss exit sends only the 0 to 3 score and discard YES; no id is set on the request
    /// here.
    /// </summary>
    IEnumerator GuildWorldBossResultPanel() {
        LaunchWorldBossChallengeResult wrapper = new LaunchWorldBossChallengeResult();

        wrapper.goal0 = 0;
        wrapper.goal1 = 3;
        wrapper.discard = MatchQuitState.YES;

        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError) {
            wrapper.syncToMemory();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.clearDelivery();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }
}
