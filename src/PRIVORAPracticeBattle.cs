/*
 * Drives the practice match screen: loadData receives the lineup board and the chosen practice
 * entry, resets the club's match currency and NPC cards, and sets up the lineup and strategy
 * buttons, which open sub-boards that read the stored practice data. FixedUpdate mirrors the
 * club's match currency into the label. SyncClick is the start-match coroutine: it saves the
 * lineup, asks the server to start the practice, builds both team records on the shared club
 * object and loads the core game scene. loadData must run before either button or SyncClick is
 * used, since all three dereference the stored board and data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 对战界面
/// </summary>
public class PRIVORAPracticeBattle : PRIVORAButtonClickBehaviour
{
    private PRIVORALineupBoard privoRaLineupBoard_;
    private PRIVORAPracticeData privoRaPracticeData_;
    [SerializeField]
    private Text tacticsCurrencyTxt;
    [SerializeField]
    private GameObject practicelObj;
    [SerializeField]
    private Button lineupBtn;
    [SerializeField]
    private Button strategyBtn;
    /// <summary>
    /// Last currency value written to the label; it starts at 0, so a club currency of 0 leaves the
    /// prefab's text until the value changes.
    /// </summary>
    private int tacticsCurrency;

    protected override void Awake()
    {
        // In debug state both buttons are hidden before the base Awake runs; loadData later turns
        // them on again.
        if (CMM.current.getDebugState())
        {
            lineupBtn.gameObject.SetActive(false);
            strategyBtn.gameObject.SetActive(false);
        }
        base.Awake();
    }

    void Start()
    {
        lineupBtn.onClick.AddListener(lineupClick);
        strategyBtn.onClick.AddListener(StrategyBtnClick);
    }

    /// <summary>
    /// 显示战术详情
    /// </summary>
    private void StrategyBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAPracticeStragegyInfo>("Prefabs/UI/Practice/").onload(privoRaPracticeData_.id, privoRaPracticeData_.level);
    }

    void lineupClick()
    {
        // Opens the move board as a child of the lineup board, passing this screen and the
        // practice lineup id; the lineup button stays hidden until SetLineupBtnActive(true) is
        // called again, as loadData also does.
        CMM.current.ui.show<PRIVORAPracticeMoveBoard>("Prefabs/UI/Practice/", privoRaLineupBoard_.transform).loadData(this,privoRaPracticeData_.lineupId);
        SetLineupBtnActive(false);
    }

    public void SetLineupBtnActive(bool isActive)
    {
        lineupBtn.gameObject.SetActive(isActive);
    }

    public void loadData(PRIVORALineupBoard privoRaLineupBoard, PRIVORAPracticeData privoRaPracticeData)
    {
        SetLineupBtnActive(true);
        strategyBtn.gameObject.SetActive(true);
        // Sets the match currency to a fixed 99999, which FixedUpdate then shows in the label.
        DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = 99999;
        privoRaLineupBoard_ = privoRaLineupBoard;
        privoRaPracticeData_ = privoRaPracticeData;
        practicelObj.gameObject.SetActive(true);
        DFCGM.current.PRIVORAPlayerClub.npcCards = privoRaPracticeData.getAllcard();
        lineupBtn.image.sprite = CMM.current.ui.createSprite<PracticeFormation>(privoRaPracticeData.lineupId);
    }

    void FixedUpdate()
    {
        if (tacticsCurrency != DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
        {
            tacticsCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency;
            tacticsCurrencyTxt.text = tacticsCurrency.ToString();
        }
    }

    protected override IEnumerator SyncClick()
    {
        // The lineup is saved and the kept UI cleared before the server call, so a server error
        // ends the coroutine with these steps already done.
        privoRaLineupBoard_.savePracticeLineup();

        if (CMM.current.uiStay != null)
        {
            CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
        }
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

        PRIVORAStartChallengePracticeWrapper serverData = new PRIVORAStartChallengePracticeWrapper();
        serverData.practiceLevel = privoRaPracticeData_.level;
        serverData.practiceId = privoRaPracticeData_.id;
        yield return StartCoroutine(serverData.sync());

        if (serverData.hasServerError)
        {
            yield break;
        }
        serverData.syncToMemory();
        DFCGM.current.setDelivery(serverData);

        PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Practice;

        CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");

        yield return new WaitForSeconds(0.7f);

        PRIVORALineup privoRaLineup_ = privoRaLineupBoard_.getLineupData();

        PRIVORATeamData privoRaTeamData_A_ = new PRIVORATeamData();

        privoRaTeamData_A_.name = DFCGM.current.PRIVORAPlayerClub.name;
        privoRaTeamData_A_.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
        privoRaTeamData_A_.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
        privoRaTeamData_A_.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        privoRaTeamData_A_.points = 10;
        // The starting ids get a new array filled element by element, so team A holds its own copy
        // rather than the array of the board's lineup.
        privoRaTeamData_A_.lineup = privoRaLineup_.cloneField<PRIVORALineup>();
        privoRaTeamData_A_.lineup.cardStartingIds = new int[privoRaLineup_.cardStartingIds.Length];
        for(int i=0;i<privoRaLineup_.cardStartingIds.Length;i++)
        {
            privoRaTeamData_A_.lineup.cardStartingIds[i] = privoRaLineup_.cardStartingIds[i];
        }
        privoRaTeamData_A_.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
        privoRaTeamData_A_.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
        privoRaTeamData_A_.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
        privoRaTeamData_A_.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
        privoRaTeamData_A_.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
        privoRaTeamData_A_.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
        privoRaTeamData_A_.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;
        privoRaTeamData_A_.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
        DFCGM.current.PRIVORAPlayerClub.teamDataA = privoRaTeamData_A_;

        PRIVORATeamData privoRaTeamData_B_ = new PRIVORATeamData();
        privoRaTeamData_B_.id = privoRaPracticeData_.id;
        privoRaTeamData_B_.name = privoRaPracticeData_.name;
        privoRaTeamData_B_.badgeId = privoRaPracticeData_.lineupId;
        privoRaTeamData_B_.jerseyId = privoRaPracticeData_.dFCNPCTeamPractice.jerseyId;
        // Avoids a kit clash: when both teams' jerseys share a colour type, team B switches to its
        // jersey's backup id.
        if (privoRaTeamData_A_.jersey.colorType == privoRaTeamData_B_.jersey.colorType)
        {
            privoRaTeamData_B_.jerseyId = privoRaTeamData_B_.jersey.backupId;
        }
        privoRaTeamData_B_.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        privoRaTeamData_B_.points = 10;
        privoRaTeamData_B_.lineup = privoRaPracticeData_.dFCNPCTeamPractice;

        // Every NPC card is tied to team B before fetters are computed from those same cards.
        PRIVORACard[] privoraCardAI_ = privoRaPracticeData_.getAllcard();
        for(int i=0;i<privoraCardAI_.Length;i++){
            privoraCardAI_[i].setTeam(privoRaTeamData_B_);
        }

        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;

        DFCGM.current.PRIVORAPlayerClub.teamDataB = privoRaTeamData_B_;
        // Fetter attributes for B are computed only when the club's own match type is Practice, a
        // check separate from the static currentMatchType set above; otherwise matchAttrs is not
        // assigned for B.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice)
        {
            privoRaTeamData_B_.matchAttrs = DFCGM.current.getPracticeFetters(
                DFCGM.current.PRIVORAPlayerClub.matchAttrs,
                privoRaTeamData_B_.lineup.cardStartingIds,privoraCardAI_,
                DFCGM.current.PRIVORAPlayerClub.fetterOpen);   
        }

        DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;

        // Records the practice board and its prefab path as the board to return to, then refreshes
        // settings and loads the core game scene last, after all team data is in place.
        DFCGM.current.lastShowBoard = "PRIVORAPracticeBoard";
        DFCGM.current.lastShowBoardPath = "Prefabs/UI/Practice/";
        DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = System.DateTime.Now;
        DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard = false;
        DFCGM.current.refreshCoreGameSettings();
        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
    }

}
