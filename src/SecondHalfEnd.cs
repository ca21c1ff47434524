/*
 * Runs the full-time result screen. A caller passes the score margin to loadData or
 * topSpeedLoadData, which show the win, draw or loss effect and sound. One second later the board
 * fills with a random remark from the GameOverRemindList group for that result and, when the
 * assistant jersey applies, dresses and animates the assistant model. Closing comes from the
 * button or happens by itself after three seconds, and closeSelf then runs once, opening the
 * result panel for the match type and any pending guide steps. The screen is destroyed only when
 * Update sees the submit state turn to success, while a failed submit lets closing run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UniLinq;
using GFDataCenter;

public class SecondHalfEnd : MonoBehaviour {
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Text memoText_;
    public bool openCloseEyes;
    [SerializeField]
    private GameObject board_;
    [SerializeField]
    private GameObject[] resultFx_;
    [SerializeField]
    protected Transform role3D; //显示女生的骨骼根

    private bool isExe;

    /// <summary>
    /// Frees unused assets and forces a generation-0 collection, then resets the submit state so
    /// Update does not act on a state left over from before this screen.
    /// </summary>
    private void Awake() {
        Resources.UnloadUnusedAssets();
        System.GC.Collect(0, System.GCCollectionMode.Forced);
        GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
        closeButton_.onClick.AddListener(closeButtonClick);
        board_.SetActive(false);
        for (int i = 0; i < resultFx_.Length; i++) {
            resultFx_[i].SetActive(false);
        }
    }

    /// <summary>
    /// Counts down three seconds of GM.current.deltaTime, one frame at a time, then closes without
    /// a tap.
    /// </summary>
    private IEnumerator Start() {
        float times = 3;
        while (times > 0) {
            times -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        closeButtonClick();
    }

    private MatchType matchType_;
    /// <summary>
    /// scoreNumber is read as our margin: above zero is a win, zero a draw, below zero a loss;
    /// resultFx_ needs at least three entries in that order.
    /// </summary>
    public void loadData(int scoreNumber, MatchType matchType) {
        matchType_ = matchType;
        if (scoreNumber > 0) {
            resultFx_[0].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
        } else if (scoreNumber == 0) {
            resultFx_[1].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverDraw");
        } else if (scoreNumber < 0) {
            resultFx_[2].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverLose");
        }
        StartCoroutine(loadText(scoreNumber));
    }

    /// <summary>
    /// Waits one second of scaled time before showing the board. Remark groups: a margin of 3 or
    /// more gives 4, 1 to 2 gives 3, a draw 2, a loss 1; for example, a margin of 2 picks group 3.
    /// </summary>
    private IEnumerator loadText(int scoreNumber) {
        yield return new WaitForSeconds(1f);
        board_.SetActive(true);
        if (scoreNumber >= 3) {
            exeGameResult(4);
        } else if (scoreNumber > 0 && scoreNumber < 3) {
            exeGameResult(3);
        } else if (scoreNumber == 0) {
            exeGameResult(2);
        } else if (scoreNumber < 0) {
            exeGameResult(1);
        }
    }

	
    /// <summary>
    /// Same effects and sounds as loadData, but topSpeedLoadText picks the remark group and can
    /// also use resultState.
    /// </summary>
    public void topSpeedLoadData(int scoreNumber, MatchType matchType, int resultState) {
        matchType_ = matchType;
        if (scoreNumber > 0) {
            resultFx_[0].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
        } else if (scoreNumber == 0) {
            resultFx_[1].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverDraw");
        } else if (scoreNumber < 0) {
            resultFx_[2].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverLose");
        }
        StartCoroutine(topSpeedLoadText(scoreNumber,resultState));
    }

    private IEnumerator topSpeedLoadText(int scoreNumber, int resultState) {
        yield return new WaitForSeconds(1f);
        board_.SetActive(true);
        // When resultState is 1, any Topspeed win uses group 9. Otherwise groups 8 to 5 follow the same
        // order as loadText.
        if(scoreNumber > 0 && resultState ==1)
        {
            exeGameResult(9);
        }
        else if (scoreNumber >= 3) {
            exeGameResult(8);
        } else if (scoreNumber > 0 && scoreNumber < 3) {
            exeGameResult(7);
        } else if (scoreNumber == 0) {
            exeGameResult(6);
        } else if (scoreNumber < 0) {
            exeGameResult(5);
        }
    }

    /// <summary>
    /// Looks up every remark row for the group; Random.Range with ints excludes the upper bound, so
    /// the index runs from 0 to count-1 and the group must have at least one row.
    /// </summary>
    private void exeGameResult(int gameResult) {
		GameOverRemindList[] gameOverRemindLists = CCEntityFactory.createBySource<GameOverRemindList>().Where(a => a.gameResult == gameResult).ToArray();
		GameOverRemindList gameOverRemindList = gameOverRemindLists [UnityEngine.Random.Range (0, gameOverRemindLists.Length)];
		memoText_.text = gameOverRemindList.memo;

        // voice is a file name under Audio/BabyAudio; a null voice plays nothing, and the model
        // step still runs.
        if (gameOverRemindList.voice != null) {
            string path = "Audio/BabyAudio/" + gameOverRemindList.voice;
            CMM.current.PlaySoundEffectBaby(path);
        }
        //穿助理球衣，在赢、平、输的界面能显示
        if (!GM.current.playerClub.CanLoadAssistantJerseyModel) {
            // The remark text and voice are already set when these early returns skip the model.
            return;
        }
        var wearAssistantJersey = GM.current.playerClub.GetWearAssistantJersey;
        if (null == wearAssistantJersey) {
            return;
        }
        var modelPath = "Prefabs/DressingGirl/" + wearAssistantJersey.modelName;
        var modelName = wearAssistantJersey.modelName + "(Clone)";
        // The pool key is the prefab name plus (Clone), the name Unity gives instantiated objects,
        // and the instance is parented under role3D.
        var instent = GM.current.objectPool.pop(modelName, modelPath, role3D.transform);
        instent.layer = LayerMask.NameToLayer("UI");
        // GetComponentsInChildren includes the root, so every part of the model moves to the UI
        // layer.
        foreach (var item in instent.GetComponentsInChildren<Transform>()) {
            item.gameObject.layer = LayerMask.NameToLayer("UI");
        }
        if (null != instent) {
            instent.GetComponent<girlClothChose>().changeCloth(wearAssistantJersey, gameResult);
        }
        // Plays the face animation from the same remark row, using its actionTime and faceId, on
        // the first girlClothChose under role3D.
        role3D.GetComponentInChildren<girlClothChose>().playGirlFaceAnimation(gameOverRemindList.actionTime, gameOverRemindList.faceId);
    }

    /// <summary>
    /// Starts at 1 and rises on every close attempt; only a failed submit resets it, to 0.
    /// </summary>
    private int tapCount = 1;
    /// <summary>
    /// Hides the result effects right away, even when closeSelf then ignores the call as a repeat.
    /// </summary>
    private void closeButtonClick() {
        for (int i = 0; i < resultFx_.Length; i++) {
            resultFx_[i].SetActive(false);
        }
        StartCoroutine(closeSelf());
    }

    private IEnumerator closeSelf() {
        tapCount++;
        // While a close is in progress, further calls do nothing, and after more than 15 attempts
        // a throttle message shows.
        if (isExe) {
            if (tapCount > 15) {
                CMM.current.ui.showSingletonMessage(l.localize("操作频繁，请稍后再试！"), 1.5f);
            }
            yield break;
        }
        // Set before the first yield so taps during the 0.1 s wait are ignored; only closeNow or a
        // failed submit clears it.
        isExe = true;
        CMM.current.playSoundEffect("Audio/closeBoard");
        yield return new WaitForSeconds(0.1f);
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;
        CCPomeloManager.current.ClearAllMessage();
        // Each listed match type opens its own result panel; any other type opens none.
        switch (matchType_) {
            case MatchType.Carrer:
                CoreGameManager.current.startPopListCarrarResultPanel();
                break;
            case MatchType.YoungCup:
                CoreGameManager.current.startPopListYoungCupResultPanel();
                break;
            case MatchType.Topspeed:
                CoreGameManager.current.startPopListTopspeedResultPanel();
                break;

            case MatchType.Arena:
                CoreGameManager.current.startPopListArenaResultPanel();
                break;
            case MatchType.LadderTournament:
                CoreGameManager.current.startPopListLadderTournamentResultPanel();
                break;
            case MatchType.Tactician:
                CoreGameManager.current.startPopListTacticianResultPanel();
                break;

            case MatchType.EliteCarrer:
                CoreGameManager.current.startPopListEliteCarrerResultPanel();
                break;

            case MatchType.PVP:
                CoreGameManager.current.startPopListPVPResultPanel();
                break;

            case MatchType.GoldenAwards:
                CoreGameManager.current.startPopListGoldenAwardsResultPanel();
                break;
            case MatchType.League:
                CoreGameManager.current.startPopListLeagueResultPanel();
                break;

             case MatchType.FriendChallenge:
                CoreGameManager.current.startPopFriendChallengeResultPanel();
                break;
            case MatchType.Qualifying:
                CoreGameManager.current.startPopListQualifyingResultPanel();
                break;

            case MatchType.Pata:
                CoreGameManager.current.startPopListPataResultPanel();
                break;
            case MatchType.GuildBattle:
                CoreGameManager.current.startPopListGuildBattleResultPanel();
                break;
            case MatchType.CupRacePreliminary:
                CoreGameManager.current.startPopListCupMatchResultPanel();
                break;
		    case MatchType.CupRaceRound:
                CoreGameManager.current.startPopListCupMatchGropResultPanel();
                break;
            case MatchType.GuildCupRacePreliminary:
                CoreGameManager.current.startPopListCupMatchGuildResultPanel();
                break;
		    case MatchType.GuildCupRaceRound:
                CoreGameManager.current.startPopListCupMatchGuildGropResultPanel();
                break;
			case MatchType.PKMatch:
                CoreGameManager.current.startPKMatchResultPane();
                break;
            case MatchType.GuildWorldBoss:
                CoreGameManager.current.startGuildWorldBossResultPane();
                break;
        }
        // Stops the scoreboard countdown through its static flag.
        ScoreBoard.startime = false;
        CoreGameManager.current.SetLineupNewTacticsAttack();
        // 游戏结束后弹出的对话
        if (GM.current.playerClub.needGuide(20503) && !GM.current.playerClub.needGuide(20504)) {
            GuideNotForceWrapper gui = new GuideNotForceWrapper();
            gui.guideIds = "20501,20502,20503,20504";
            
            var endGuide = StartCoroutine(gui.sync());
            yield return endGuide;
            if (gui.hasServerError) {
                yield break;
            }

            gui.syncToMemory();
        }
    }
	
    void Update() {
        // The submit state is set outside this class; success tears the screen down, and failure
        // resets the guards so closing can run again.
        if (GM.current.submitWrapperType == SubmitWrapperType.SubmitSuccess) {
            closeNow();
        }
        if (GM.current.submitWrapperType == SubmitWrapperType.SubmitFail) {
            GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
            isExe = false;
            tapCount = 0;
        }
    }

    private void closeNow() {
        // Resets the time scale before destroying this screen at once.
        CoreGameManager.current.resetTimeScale();
        isExe = false;
        DestroyImmediate(this.gameObject);
    }
}
