/*
 * Submits a finished-match result to the server when the confirm button is clicked, for whichever
 * match mode CoreGameManager.currentMatchType holds. Start wires the button to confirmButtonClick,
 * which plays a click sound and dispatches to one start method per mode. Each start method runs a
 * coroutine that fills a mode-specific request with a 3 to 0 score and an empty "{}" detail log,
 * yields on its sync coroutine, and stops if hasServerError is set; otherwise it calls
 * syncToMemory. Several modes read the request that began the match through GM.current.getDelivery
 * and clear it with clearDelivery once the sync succeeds. Each coroutine then refreshes or reopens
 * the matching board under the same parent transform and closes this dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Must sit under the same parent as the mode's board, because every handler finds that board
/// through transform.parent.GetComponentInChildren.
/// </summary>
public class EnemyLineupErrorBoard : CCMaskBehaviour
{
/// <summary>
/// Assigned in the Inspector; its click is the only thing that starts a submission.
/// </summary>
[SerializeField]
    protected Button confirmButton_;

    void Start()
    {
        // The listener is added once per instance, but each click starts a new coroutine, so a
        // second click before the dialog closes sends the request again.
        confirmButton_.onClick.AddListener (confirmButtonClick);
    }

    void confirmButtonClick(){
        CMM.current.playSoundEffect ("Audio/hitButton");
        // Forces the shared soundEffect source to full volume right after the click sound is
        // requested.
        CMM.current.soundEffect.volume = 1f;
        // Modes without a case fall to default, so the click only plays the sound and the dialog
        // stays open.
        switch(CoreGameManager.currentMatchType)
        {
            case MatchType.Arena:
                startPopListArenaResultPanel ();
                break;
            case MatchType.LadderTournament:
               // LadderTournament is settled through the super arena request types.
               startPopListSuperArenaResultPanel ();
                break;
            case MatchType.Tactician:
                startPopListTacticianResultPanel ();
                break;
            case MatchType.League:
                startPopListLeagueResultPanel ();
                break;
            case MatchType.Qualifying:
                startQualifyingAwardResultPanel ();
                break;
            case MatchType.Pata:
                startPataAwardResultPanel ();
                break;
            case MatchType.GuildBattle:
                startGuildBattleAwardResultPanel ();
                break;
            case MatchType.CupRacePreliminary:
                startCupMacthAwardResultPanel ();
                break;
            case MatchType.CupRaceRound:
                startCupMacthGropAwardResultPanel ();
                break;
            case MatchType.GuildCupRacePreliminary:
                startPopListCupMatchGuildResultPanel ();
                break;
            case MatchType.GuildCupRaceRound:
                startCupMacthGuildGropAwardResultPane ();
                break;
            case MatchType.PKMatch:
                startPKMatchResultPane ();
                break;
            case MatchType.GuildWorldBoss:
                startGuildWorldBossResultPane ();
                break;
        default:
        break;
        }
    }
//资格赛结果面板
void startQualifyingAwardResultPanel(){
        StartCoroutine(QualifyingResultPanel());
    }
    IEnumerator QualifyingResultPanel(){
 
        // insertId and revengeId are copied from GM.current.playerClub, so the match that was
        // entered must already have set them.
        var result=new GetLaunchQualifyChallengeResult();
        result.ourGoal=3;//我方进球数
        result.enemyGoal=0;//敌方进球数
        result.homeDetailedResult="{}";//比赛结果
        result.insertId=GM.current.playerClub.insertId;
        result.revengeId=GM.current.playerClub.revengeId; 
        yield return StartCoroutine(result.sync());

        // An error ends the coroutine before syncToMemory, so local state is untouched and the
        // dialog stays open for another try.
        if (result.hasServerError) {
            yield break;
        }

        result.syncToMemory();
        // The board is used without a null check, so a QualifyingBoard must exist under the
        // parent.
        var boardquali=this.transform.parent.GetComponentInChildren<QualifyingBoard>();
        boardquali.OnUpdateClick();
        UIExtend.CCClose (this.transform, true);
    }

    void startPataAwardResultPanel(){
        StartCoroutine (PataResultPanel ());
    }
    //佩塔杯结果面板
    IEnumerator PataResultPanel(){
       
        // Same request shape as qualifying but with no revengeId.
        var result=new GetLaunchPataMatchChallengeResult();
        result.ourGoal=3;//我方进球数
        result.enemyGoal=0;//敌方进球数
        result.homeDetailedResult="{}";//比赛结果
        result.insertId=GM.current.playerClub.insertId; 
        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            yield break;
        }

        result.syncToMemory();
        PataMatchBoard pataboard=this.transform.parent.GetComponentInChildren<PataMatchBoard>();
        // If no PataMatchBoard is found under the parent, only the dialog is closed.
        if (pataboard != null) {
            pataboard.LoadInfo ();
        }
        UIExtend.CCClose (this.transform, true);


    }
//淘汰赛结果面板
    void startCupMacthAwardResultPanel(){
StartCoroutine (CupMacthResultPanel ());
    }
    IEnumerator CupMacthResultPanel(){
      
        // Cup matches identify the entry with playerClub.cupMatchinsertId rather than insertId,
        // together with matchId.
        var LaunchResult=new LaunchPreCupMatchChallengeResult();
        LaunchResult.matchId=GM.current.playerClub.matchId;
        LaunchResult.ourGoal=3;//我方进球数
        LaunchResult.enemyGoal=0;//敌方进球数
        LaunchResult.resultDetail="{}";//比赛结果
        LaunchResult.insertId=GM.current.playerClub.cupMatchinsertId; 
        yield return StartCoroutine(LaunchResult.sync());
        // Unlike the qualifying and Pata handlers, syncToMemory runs even after a server error;
        // the coroutine then stops without closing the dialog.
        if (LaunchResult.hasServerError) {
            LaunchResult.syncToMemory();
            yield break;
        }

        LaunchResult.syncToMemory();
        var cupMacthboard=this.transform.parent.GetComponentInChildren<CupMatchBorad>();
        cupMacthboard.OnUpdateClick();
        UIExtend.CCClose (this.transform, true);
    }
//淘汰赛小组赛结果面板
    void startCupMacthGropAwardResultPanel(){
        StartCoroutine (CupMacthResuGropltPanel ());
    }
    IEnumerator CupMacthResuGropltPanel(){

        // The group round uses a different request type, with the log in ResultLog and discard set
        // to 0.
        var result=new LaunchCupMatchChallengeResult();
        result.matchId=GM.current.playerClub.matchId;
        result.ourGoal=3;//我方进球数
        result.enemyGoal=0;//敌方进球数
        result.ResultLog="{}";//比赛结果
		result.discard=0;
        result.insertId=GM.current.playerClub.cupMatchinsertId; 
        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            yield break;
        }

        result.syncToMemory();
        var GropBoard=this.transform.parent.GetComponentInChildren<CupMatchRankInfo>();
        // OnEnable is called directly to rerun the rank panel's enable-time setup without toggling
        // the object.
        GropBoard.OnEnable();
        UIExtend.CCClose (this.transform, true);
    }

    //军团战结果面板
      void startGuildBattleAwardResultPanel(){
        StartCoroutine (GuildBattleResultPanel ());
    }
    IEnumerator GuildBattleResultPanel(){

        // The delivery is the request that started the guild match; its guildMatchCount,
        // enemyAreaId and opponentClub.id identify the match being settled.
        var start = GM.current.getDelivery<StartSocietyMatchWrapper>();//取得发送给服务器的数值
        var result=new FinishSocietyMatchWrapper();
        result.guildMatchCount = start.guildMatchCount;//比赛ID
        result.quitMidWay = 0;//提前结束标志
        result.ourGoal=3;//我方进球数
        result.npcGoal=0;//敌方进球数
        result.teamAName = GM.current.playerClub.name;//我方球队名
        // The opponent's name comes from playerClub.opponentClub.matchSocietyClub, not from the
        // delivery.
        result.teamBName = GM.current.playerClub.opponentClub.matchSocietyClub.name;//敌方球队名
        result.enemyAreaId = start.enemyAreaId;//敌方地区
        result.enemyClubId = start.opponentClub.id;//敌方俱乐部

        result.guildMatchResultLog = "{}";//比赛结果
        result.useJoyBtnWin = 0;
        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            yield break;
        }
        // Here the delivery is cleared before syncToMemory, whereas most other handlers clear it
        // afterwards; in both cases this happens only on success.
        GM.current.clearDelivery();
        result.syncToMemory();
        var guildboard=this.transform.parent.GetComponentInChildren<GuildLeagueBoard>();
        if (guildboard != null) {
          guildboard.Load();

        }
        UIExtend.CCClose (this.transform, true);
    }
    //天梯赛结果面板
    public void startPopListSuperArenaResultPanel(){
        StartCoroutine (popListSuperArenaResultPanel ());         
    }
    IEnumerator popListSuperArenaResultPanel(){
       // The challenged club's id in the delivered SuperArenaChallengeWrapper is what the
       // settlement refers to.
       var battle = GM.current.getDelivery<SuperArenaChallengeWrapper>();//取得发送给服务器的数值
       var result=new SuperArenaSettlementWrapper();
       result.ourGoal = 3;//我方进球数
       result.npcGoal = 0;//敌方进球数
       result.useJoyBtnWin=0;//舞力爆表球员结算使用，全部正常用0
       result.superArenaClubId =battle.superArenaClub.id;//天梯挑战ID
       result.detailedResult = "{}";//比赛结果

       yield return StartCoroutine(result.sync());
       if (result.hasServerError) {
          yield break;
       }
       result.syncToMemory();
       GM.current.clearDelivery();
       var ladderboard=this.transform.parent.GetComponentInChildren<LadderTournamentBoard>();
       if (ladderboard != null) {
           ladderboard.Load();

       }
       UIExtend.CCClose (this.transform, true);

    }
        //战术大师结果面板
    public void startPopListTacticianResultPanel(){
        StartCoroutine (popListTacticianResultPanel ());         
    }
    IEnumerator popListTacticianResultPanel(){
       // Tactician settlement also sends the challenged club's areaId and the
       // playerClub.tacticianCupMatch value.
       var battle = GM.current.getDelivery<TacticianChallengeWrapper>();//取得发送给服务器的数值
       var result=new TacticianSettlementWrapper();
       result.ourGoal = 3;//我方进球数
       result.npcGoal = 0;//敌方进球数
       result.useJoyBtnWin=0;//舞力爆表球员结算使用，全部正常用0
       result.tacticianClubId =battle.tacticianClub.id;//战术大师挑战ID
        result.tacticianAreaId =battle.tacticianClub.areaId;
       result.detailedResult = "{}";//比赛结果
       result.cupMatch = GM.current.playerClub.tacticianCupMatch;//判断是否自己打完比赛是否继续最后淘汰赛
          
       yield return StartCoroutine(result.sync());

       if (result.hasServerError) {
          yield break;
       }
       result.syncToMemory();
       GM.current.clearDelivery();
       var TacticanBoard = this.transform.parent.GetComponentInChildren<TacticianMainBoard> ();        
       if (TacticanBoard != null) {
		 		// Refresh happens only when a TacticianMainBoard is present.
		 		TacticanBoard.ToRefreshData ();
       }
       UIExtend.CCClose (this.transform, true);
    }
//竞技场结果面板
    public void startPopListArenaResultPanel(){
       StartCoroutine(popListArenaResultPanel());

    }
    IEnumerator popListArenaResultPanel(){


        // Arena sends two requests in order: setArenaMatchingInfo first, then
        // ArenaSettlementWrapper; the first one's error flag is not read, so the settlement is
        // sent whatever it returns.
        var settle = new setArenaMatchingInfo();

        settle.ourGoal = 3;
        settle.npcGoal = 0;
        // Mathf.RoundToInt(0) is 0, so the reported time is zero.
        settle.time = Mathf.RoundToInt (0);
        yield return StartCoroutine (settle.sync ());
        // One frame end separates the two requests.
        yield return new WaitForEndOfFrame ();
        //发送最后比赛ID
        var battle = GM.current.getDelivery<ChallengeClubWrapper>();//取得发送给服务器的数值
        var result=new ArenaSettlementWrapper();
        result.ourGoal = 3;//我方进球数
        result.npcGoal = 0;//敌方进球数
        result.arenaClubId =battle.arenaClubId;//竞技场挑战ID
        result.detailedResult = "{}";//比赛结果

        yield return StartCoroutine(result.sync());

        if (result.hasServerError) {
            yield break;
        }

        result.syncToMemory();

        GM.current.clearDelivery();

        // Instead of refreshing, an open ArenaMatchBBoard is closed and a new one is shown with
        // showScale.
        if (this.transform.parent.GetComponentInChildren<ArenaMatchBBoard> () != null) {
            UIExtend.CCClose (this.transform.parent.GetComponentInChildren<ArenaMatchBBoard> ().transform, true);
        }

         
        // The frame wait keeps closing the old board and showing the new one in separate steps.
        yield return new WaitForEndOfFrame ();
        CMM.current.ui.showScale<ArenaMatchBBoard>();
        UIExtend.CCClose (this.transform, true);
    }
//联赛结果面板
    public void startPopListLeagueResultPanel(){
      StartCoroutine(popListLeagueResultPanel());

    }
    IEnumerator popListLeagueResultPanel(){
        // The delivered LeagueMatchWrapper is read first because both requests need its
        // leagueMatchCount; settle.curRound receives that same count.
        var leagueWrapper = GM.current.getDelivery<LeagueMatchWrapper>();

        var settle = new setLeagueMatchingInfo();
        settle.ourGoal = 3;
        settle.npcGoal = 0;
        settle.time = Mathf.RoundToInt (0);
        settle.curRound = leagueWrapper.leagueMatchCount;
        yield return StartCoroutine (settle.sync ());
        // As in the arena handler, the first request's result is not read before the exit request
        // is built.
        yield return new WaitForEndOfFrame ();
//发送最后比赛ID
        var result=new ExitLeagueMatchWrapper();
        result.ourGoal = 3;//我方进球数
        result.npcGoal = 0;//敌方进球数
        result.leagueResultLog = "{}";//比赛结果
        result.leagueMatchCount=leagueWrapper.leagueMatchCount;//联赛ID
        result.quitMidWay=0;//提前结束标志
        yield return StartCoroutine(result.sync());

        if (result.hasServerError) {
            yield break;
        }

        result.syncToMemory();
        GM.current.clearDelivery();
        // The league table is closed and reopened like the arena board, but with show rather than
        // showScale.
        if (this.transform.parent.GetComponentInChildren<leagueRaceTableBoard> () != null) {
            UIExtend.CCClose (this.transform.parent.GetComponentInChildren<leagueRaceTableBoard> ().transform, true);
        }
        yield return new WaitForEndOfFrame ();
        CMM.current.ui.show<leagueRaceTableBoard>();
        UIExtend.CCClose (this.transform, true);
    }

    //军团淘汰赛结果面板
    void startPopListCupMatchGuildResultPanel(){
        StartCoroutine (CupMacthGuildResultPanel ());
    }
    IEnumerator CupMacthGuildResultPanel(){

        // Mirrors the cup preliminary handler with the guild request type and CupMatchGuildBorad.
        var LaunchResult=new LaunchSocietyPreCupMatchChallengeResult();
        LaunchResult.matchId=GM.current.playerClub.matchId;
        LaunchResult.ourGoal=3;//我方进球数
        LaunchResult.enemyGoal=0;//敌方进球数
        LaunchResult.resultDetail="{}";//比赛结果
        LaunchResult.insertId=GM.current.playerClub.cupMatchinsertId; 
        yield return StartCoroutine(LaunchResult.sync());
        if (LaunchResult.hasServerError) {
            LaunchResult.syncToMemory();
            yield break;
        }

        LaunchResult.syncToMemory();
        var cupMacthboard=this.transform.parent.GetComponentInChildren<CupMatchGuildBorad>();
        cupMacthboard.OnUpdateClick();
        UIExtend.CCClose (this.transform, true);
    }

    //军团淘汰赛小组赛结果面板
    void startCupMacthGuildGropAwardResultPane(){
        StartCoroutine (CupMacthGuildResuGropltPanel ());
    }
    IEnumerator CupMacthGuildResuGropltPanel(){

        // Unlike the non-guild group round, this request sets no discard value, and the delivery
        // is also cleared on success.
        var result=new FinishSocietyCupMatchWrapper();
        result.matchId=GM.current.playerClub.matchId;
        result.ourGoal=3;//我方进球数
        result.enemyGoal=0;//敌方进球数
        result.ResultLog="{}";//比赛结果
        result.insertId=GM.current.playerClub.cupMatchinsertId; 
        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            // syncToMemory runs on the error path too, and then the dialog is left open.
            result.syncToMemory();
            yield break;
        }

        result.syncToMemory();
        GM.current.clearDelivery();
        var GropBoard=this.transform.parent.GetComponentInChildren<CupMatchGuildRankInfo>();
        // The guild rank panel is refreshed through a direct OnEnable call, as in the non-guild
        // group round.
        GropBoard.OnEnable();
        UIExtend.CCClose (this.transform, true);
    }
     //PK战结果面板
     void startPKMatchResultPane(){
        StartCoroutine (PKMatchResultPanel ());
    }
    IEnumerator PKMatchResultPanel(){

       var result=new LaunchPKMatchChallengeResult();
         // PK matches use goal0 for the home side and goal1 for the away side instead of ourGoal
         // and enemyGoal.
         result.goal0 = 3;//主队比分（我方比分）
         result.goal1 = 0;//客队比分（敌方比分）
         result.detailResult = "{}";//详细比赛结果
         result.discard = 0;//是否放弃本次比赛

        // The match is identified only by playerClub.pKMatchScheduleId.
        result.scheduleId = GM.current.playerClub.pKMatchScheduleId;//本场比赛ID

        
        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            result.syncToMemory();
            yield break;
        }

        result.syncToMemory();
        GM.current.clearDelivery();
        var GropBoard=this.transform.parent.GetComponentInChildren<PKMatchBorad>();
        // The PK board is refreshed only if one exists under the parent.
        if(GropBoard!=null)
        	GropBoard.updateData();
        UIExtend.CCClose (this.transform, true);
    }
     void startGuildWorldBossResultPane(){
        StartCoroutine (GuildWorldBossResultPanel ());
    }
    IEnumerator GuildWorldBossResultPanel(){

       // Only the scores and discard are set; no match identifier is assigned in this handler.
       var result=new LaunchWorldBossChallengeResult();
         result.goal0 = 3;//主队比分（我方比分）
         result.goal1 = 0;//客队比分（敌方比分）
         result.discard = 0;//是否放弃本次比赛

        yield return StartCoroutine(result.sync());
        if (result.hasServerError) {
            result.syncToMemory();
            yield break;
        }

        result.syncToMemory();
        GM.current.clearDelivery();
        
        // GuildWorldBossBoard is reloaded when present; the dialog closes either way.
        var GropBoard=this.transform.parent.GetComponentInChildren<GuildWorldBossBoard>();
        if(GropBoard!=null)
            GropBoard.Load();
        UIExtend.CCClose (this.transform, true);
    }
}
