/*
 * Lists timed matches as countdown rows and routes a tap on a row to the screen for that match
 * type. CountDownAllBorad fetches the match list from the server and builds one
 * CountDownAllBoradCell per item under its content transform. Each cell shows its match's
 * remaining time and, through a callback, asks the parent board to reload. The board ignores
 * reload requests while a load is running. Every navigation path that reaches its target screen
 * closes the whole parent board, not just the cell.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CountDownAllBorad : CCMaskBehaviour
{
    /// <summary>
    /// Parent for the generated cells; the load clears all its children before rebuilding them.
    /// </summary>
    [SerializeField]
    protected Transform content;

    /// <summary>
    /// Set for the duration of loadCup so that OnUpdate does not start a second overlapping load.
    /// </summary>
    private bool loading;

	/// <summary>
	/// Called by Unity on first activation and again by OnUpdate, so each call starts a new load
	/// coroutine.
	/// </summary>
	void Start () {
        StartCoroutine(loadCup());
	}

    void OnDisable() {
        // Disabling stops a running load, so it must not keep blocking later reloads.
        loading = false;
    }

	/// <summary>
	/// On a server error the flag is cleared and the existing rows stay untouched. The rows are
	/// cleared only after a successful fetch.
	/// </summary>
	IEnumerator loadCup() {
        loading = true;
        GetAllMatchItems sync = new GetAllMatchItems();
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError) {
            loading = false;
            yield break;
        }
        sync.syncToMemory();
        UIExtend.CCRemoveAllChildren(content);
        // Waiting for the end of each frame creates one cell per frame, so a list of 10 items is
        // built over 10 frames.
        for (int i = 0; i < sync.matchItems.Length; i++)
        {
            CMM.current.ui.show<CountDownAllBoradCell>(content).loadData(sync.matchItems[i]);
            yield return new WaitForEndOfFrame();
        }
        loading = false;
    }

    /// <summary>
    /// Entry point used by the cells' countdown callback; while a load is running the request is
    /// dropped rather than queued.
    /// </summary>
    public void OnUpdate() {
        if (loading) {
            return;
        }
        Start();
    }
}

public class CountDownAllBoradCell : CCMaskBehaviour
{
    [SerializeField]
    protected UnityEngine.UI.Text nameTxt;
    [SerializeField]
    protected UnityEngine.UI.Text countDownTxt;
    [SerializeField]
    protected UnityEngine.UI.Button GotoBtn;
    [SerializeField]
    protected UnityEngine.UI.Image redImg;
    [SerializeField]
    protected UnityEngine.UI.Image infoImage;
    [SerializeField]
    protected UnityEngine.UI.Image[] state;
    /// <summary>
    /// Kept from loadData so that Click can dispatch on its type and matchId later.
    /// </summary>
    private MatchItemInfo info_;

    /// <summary>
    /// Handle to the running guild-navigation coroutine so that a repeated tap can stop the earlier
    /// one.
    /// </summary>
    IEnumerator gotoGuildIEnumerator;

    void Awake() {
        redImg.gameObject.SetActive(false);
        GotoBtn.onClick.AddListener(Click);
    }

    public void loadData(MatchItemInfo info) {
        info_ = info;
        nameTxt.text = info.timerName;
        // Whole seconds left until the match timer, measured against server time and truncated. A
        // timer 90.7 s ahead gives 90.
        int countDown = (int)(info.timer - GM.current.playerClub.serverCurrentTime).TotalSeconds;
        // The listed types get their own icon. Any other type uses the generic icon 0 only when
        // notifyMatch is positive, and otherwise keeps the prefab's sprite.
        if (info.type == 8)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(8);
        }
        else if (info.type == 11)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(11);
        }
        else if (info.type == 12)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(12);
        }
        else if (info.type == 13)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(13);
        }
        else if (info.type == 14)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(14);
        }
        else if (info.type == 18)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(18);
        }
        else if (info.type == 19)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(19);
        }
        else if (info.type == 20)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(20);
        }
        else if (info.type == 22)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(22);
        }
        else if (info.type == 21)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(21);
        }
        else if (info.notifyMatch > 0)
        {
            infoImage.sprite = CMM.current.ui.createSprite<MatchTypeInfo>(0);
        }
        // State 0 and states 1 or 2 each activate a different marker. Other values activate
        // neither, and the array needs at least two entries.
        if (info.state == 0)
        {
            state[0].gameObject.SetActive(true);
        }
        else if (info.state == 1 || info.state == 2)
        {
            state[1].gameObject.SetActive(true);
        }
        // A running timer starts the countdown with a callback that finds the enclosing board and
        // asks it to reload. An expired or zero timer closes this cell immediately.
        if (countDown > 0)
        {
            CountDown(countDownTxt, "", countDown, delegate(object param) {
                UIExtend.CCFindInParents<CountDownAllBorad>(this.transform).OnUpdate();
            });
        }
        else
        {
            UIExtend.CCClose(this.transform, true);
        }
    }

    void Click() {
        // Types with no case, and Pata, do nothing on tap. All four tactics-master variants share
        // one handler, which later tells them apart by type.
        switch (info_.type)
        {
            case (int)MacthType.Qualifying:
                GotoQualifying();
                break;
            case (int)MacthType.GuildMatch:
                    GotoGuildMatch(GuildGoto.GuildMatch);
                break;
            case (int)MacthType.CupMatch:
                GotoAllCup();
                break;
            case (int)MacthType.GuildCupMatch:
                GotoGuildCupMatch();
                break;
            case (int)MacthType.PKMatch:
                GotoPKMatch();
                break;
            case (int)MacthType.WorldBoss:
                GotoGuildMatch(GuildGoto.WorldBoss);
                break;
            case (int)MacthType.LadderTournament:
                GotoLadderTournament();
                break;
            case (int)MacthType.SuperDrawCard:
                GotoSuperDrawCard();
                break;
            case (int)MacthType.SnowBall:
                GotoSnowball();
                break;
            case (int)MacthType.DrawCard:
                GotoDrawCard();
                break;
            //战术大师
            case (int)MacthType.TacticsMaster:
            case (int)MacthType.TacticsMasterCupMatch:
            case (int)MacthType.TacticsMasterSpeed:
            case (int)MacthType.TacticsMasterCupSpeed:
                GotoTactician();
                break;
            case (int)MacthType.RedPocketActive:
                GotoRedPocketActive();
                break;
            case (int)MacthType.Pata:
                break;
        }
    }

    private void GotoRedPocketActive()
    {
        CMM.current.ui.show<RedPacketActiveInfoBoard>();
        Close();
    }

    private void GotoDrawCard()
    {
        // The entity built from matchId decides which DrawBoard tab to select. Unrecognized draw
        // types fall back to the normal tab.
        DrawCard drawCrad = CCEntityFactory.create<DrawCard>(info_.matchId);
        var drawBoard = CMM.current.ui.show<DrawBoard>();
        switch (drawCrad.type)
        {
            case DrawCardType.FetterLevelUp:
                drawBoard.BtnFetterLevelUp_click();
                break;
            case DrawCardType.CardGroup:
                drawBoard.BtnCardGroup_click();
                break;
            case DrawCardType.FixTime:
                drawBoard.BtnFixTime_click();
                break;
            case DrawCardType.Turntable:
                drawBoard.BtnCardTurntable_click();
                break;
            default:
                drawBoard.BtnNormal_click();
                break;
        }

        Close();
    }

    private void GotoSnowball()
    {
        // The last-shown board is reset first and then set to this board's name, before the board
        // is opened.
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "SnowBallWar";
        CMM.current.ui.show<SnowBallWar>();
        Close();
    }

    private void GotoPKMatch()
    {
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "PKMatchBorad";
        CMM.current.ui.show<PKMatchBorad>();
        Close();
    }

    private void GotoAllCup()
    {
        CMM.current.ui.show<CupMatchAllInfoBorad>();
        Close();
    }

    private void GotoQualifying()
    {
        // Requires club level 5 or above; at level 4 only the localized message appears and
        // nothing closes.
        if(GM.current.playerClub.level <= 4) {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到5级后开放此功能"), 1.5f);
            return;
        }
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "QualifyingBoard";
        CMM.current.ui.showScale<QualifyingBoard>();
        Close();
    }

    private void GotoSuperDrawCard()
    {
        CMM.current.ui.show<TurntableSuperDrawCradBoard>();
        Close();
    }

    private void GotoLadderTournament()
    {
        // Requires level 6, so a level-5 club can enter qualifying but is stopped here.
        if (GM.current.playerClub.level < 6)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到6级后开放此功能"), 1.5f);
            return;
        }
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "LadderTournamentBoard";
        CMM.current.ui.showScale<LadderTournamentBoard>();
        Close();
    }

    private void GotoGuildMatch(GuildGoto guildGoto)
    {
        GotoGuild(guildGoto);
    }

    /// <summary>
    /// Stops any earlier guild coroutine still waiting on its request before starting a new one, so
    /// rapid taps cannot open two guild boards.
    /// </summary>
    public void GotoGuild(GuildGoto guildGoto = GuildGoto.GuildInfo)
    {
        if (gotoGuildIEnumerator != null)
        {
            StopCoroutine(gotoGuildIEnumerator);
        }
        gotoGuildIEnumerator = IEGotoGuild(guildGoto);
        StartCoroutine(gotoGuildIEnumerator);
    }

    /// <summary>
    /// Checks level 5, then fetches the club's society id. A value of -1 opens the base guild
    /// board, and any other value opens the guild info board on the requested section. On a server
    /// error nothing opens and the board stays.
    /// </summary>
    IEnumerator IEGotoGuild(GuildGoto guildGoto = GuildGoto.GuildInfo) {
        if (GM.current.playerClub.level < 5)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到5级后开放此功能"), 1.5f);
            yield break;
        }
        SyncToMemoryObject gotoItGuild = new getClubSocietyIdWrapper();
        yield return StartCoroutine(gotoItGuild.sync());
        if (gotoItGuild.hasServerError) {
            yield break;
        }
        gotoItGuild.syncToMemory();
        if (GM.current.playerClub.societyId == -1) {
            CMM.current.ui.show<GuildBaseInfoBoard>();
        } else {
            CMM.current.ui.show<GuildInfoBoard>().Show(guildGoto);
        }
        this.Close();
    }

    void GotoCupMatch() {
        StartCoroutine(GotoCupMatchBorad());
    }

    /// <summary>
    /// Fetches the cup info for this matchId and stores the id both on the club and in PlayerPrefs.
    /// Then it opens the setup board when curRound is 0 and the group board otherwise.
    /// </summary>
    IEnumerator GotoCupMatchBorad() {
        SyncToMemoryObject sendMessage = new getCupMatchInfo{
            matchId = info_.matchId
        };
        yield return StartCoroutine(sendMessage.sync());
        if (sendMessage.hasServerError) {
            yield break;
        }
        sendMessage.syncToMemory();
        GM.current.playerClub.matchId = info_.matchId;
        PlayerPrefs.SetString("CupMatchAllInfoMatchId", info_.matchId.ToString());
        PlayerPrefs.Save();
        GM.current.resetLastShowBoard();
        CMM.current.playSoundEffect("Audio/hitButton");
        if (GM.current.playerClub.cupMatchSetting.curRound == 0) {
            GM.current.lastShowBoard = "CupMatchBorad";
            CMM.current.ui.showScale<CupMatchBorad>();
        } else {
            GM.current.lastShowBoard = "CupMatchGroupInfoBorad";
            CMM.current.ui.showScale<CupMatchGroupInfoBorad>();
        }
        this.Close();
    }

    void GotoTactician() {
        StartCoroutine(GotoTacticianBorad());
    }
    IEnumerator GotoTacticianBorad() {
        TacticianWrapper sendMessage = new TacticianWrapper();
        // Maps type 18, 20, 21 and 22 to cupMatch 0, 1, 2 and 3. Any other tactics type keeps the
        // wrapper's default. The value is stored on the club before the request is sent.
        if (info_.type == 18)
        {
            sendMessage.cupMatch = 0;
        }
        else if (info_.type == 20)
        {
            sendMessage.cupMatch = 1;
        }
        else if (info_.type == 21)
        {
            sendMessage.cupMatch = 2;
        }else if (info_.type == 22) {
            sendMessage.cupMatch = 3;
        }
        GM.current.playerClub.tacticianCupMatch = sendMessage.cupMatch;
        yield return StartCoroutine(sendMessage.sync());
        if (sendMessage.hasServerError) {
            yield break;
        }
        sendMessage.syncToMemory();
        // Sign-up is shown only before stage 3 for a club that has not joined. Modes 0 and 2
        // always qualify, and modes 1 and 3 qualify only at round 0. For example, mode 1 at round
        // 2 goes to the main board.
        if (sendMessage.stage < 3 && sendMessage.isJoin == 0 && (sendMessage.cupMatch == 0 || sendMessage.cupMatch == 2 || (sendMessage.cupMatch == 1 && sendMessage.curRound == 0) || (sendMessage.cupMatch == 3 && sendMessage.curRound == 0))) {
            CMM.current.ui.show<TacticianSignUpBoard>().LoadData(sendMessage);
        } else {
            CMM.current.ui.show<TacticianMainBoard>().LoadData(sendMessage);
        }
        this.Close();
    }

    void Close() {
        // Closes the enclosing board found up the hierarchy, which also removes this cell.
        UIExtend.CCClose(UIExtend.CCFindInParents<CountDownAllBorad>(transform).transform, true);
    }

    void GotoGuildCupMatch() {
        StartCoroutine(GotoGuildCupMatchBorad());
    }

    /// <summary>
    /// Follows the same steps as the cup path, but at round 0 the society sign-up state picks the
    /// board. A signed guild sees the guild cup board, and an unsigned one sees the sign-up board.
    /// </summary>
    IEnumerator GotoGuildCupMatchBorad() {
        SyncToMemoryObject sendMessage = new getSocietyCupMatchInfo{
            matchId = info_.matchId
        };
        yield return StartCoroutine(sendMessage.sync());
        if (sendMessage.hasServerError) {
            yield break;
        }
        sendMessage.syncToMemory();
        GM.current.playerClub.matchId = info_.matchId;
        PlayerPrefs.SetString("CupMatchAllInfoMatchId", info_.matchId.ToString());
        PlayerPrefs.Save();
        GM.current.resetLastShowBoard();
        CMM.current.playSoundEffect("Audio/hitButton");
        if (GM.current.playerClub.cupMatchSetting.curRound == 0) {
            if ((sendMessage as getSocietyCupMatchInfo).signInfo.signed == 1) {
                GM.current.lastShowBoard = "CupMatchGuildBorad";
                CMM.current.ui.showScale<CupMatchGuildBorad>();
            } else {
                GM.current.lastShowBoard = "CupMatchGuildSignUpBoard";
                CMM.current.ui.showScale<CupMatchGuildSignUpBoard>();
            }
        } else {
            GM.current.lastShowBoard = "CupMatchGuildGroupInfoBorad";
            CMM.current.ui.showScale<CupMatchGuildGroupInfoBorad>();
        }
        this.Close();
    }
}
