/*
 * Sets up and starts a match once CoreGameManager reports its data ready. Start returns the
 * startMatch coroutine. That coroutine waits, loads a position table, creates the team flying-text
 * UIs, and clears the club's substitution records. It then picks exactly one mode: first-run guide
 * game, pass training, down-pass-centre training, long-pass game or a normal match. A normal match
 * that is not FootballShow shows a full loading board, starts the first half, and runs a timed
 * sequence that removes the board, plays commentary and may show career speech or the young cup
 * guide. showLoading100 tells the final step whether to close the champions boards.
 */
using System.Collections;
using IFix;
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏比赛的开始与结束
/// </summary>
public class GameStart : MonoBehaviour
{
    public GameObject godeye;
    /// <summary>
    /// True only when the normal-match branch showed the loading board; it is reset at the end of
    /// startMatch.
    /// </summary>
    bool showLoading100;

    IEnumerator Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37176))
        {
            return IFix.WrappersManagerImpl.GetPatch(37176).__Gen_Wrap_11(this);
        }
        return startMatch();
    }

    IEnumerator startMatch()
    {
        // Waits for both the manager instance and its isDataReady flag; a null manager just keeps
        // the loop waiting.
        while (CoreGameManager.current == null || !CoreGameManager.current.isDataReady)
        {
            yield return new WaitForEndOfFrame();
        }
        CCTableReader.LoadMatrix("Data/Tables/Positioncut", 1);

        ActiveFlyingText_TeamA flyingTextAMan = CMM.current.ui.show<ActiveFlyingText_TeamA>();
        CoreGameManager.current.activeFlyingTextTeamA = flyingTextAMan;
        // Both flying-text UIs are shown so they can be registered with the manager, then stopped
        // until needed.
        flyingTextAMan.stopDisplay();

        ActiveFlyingText_TeamB flyingTextBMan = CMM.current.ui.show<ActiveFlyingText_TeamB>();
        CoreGameManager.current.activeFlyingTextTeamB = flyingTextBMan;
        flyingTextBMan.stopDisplay();

        CMM.current.ui.stopUGUI3DZAxle();

        // Substitution state is cleared before every mode, so records from an earlier match never
        // carry over.
        GM.current.playerClub.isChangeBaller = false;
        GM.current.playerClub.originalCardIds.Clear();
        GM.current.playerClub.nowCardIds.Clear();
        GM.current.playerClub.replacedCardIds.Clear();

        // The first entered game takes priority over every training flag below, and the branches
        // are exclusive.
        if (GM.current.playerClub.isFirstEnterGame()) //新手试玩
        {
            GM.current.playerClub.isHuangMaVSBaSaGame = true;

            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffect.Stop();

            CoreGameManager.current.guideState = false;//引导状态
            CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;

            GM.current.showAppearence = false;

            // trainClose runs before the joystick object is deactivated.
            CoreGameManager.current.joystickButtons.trainClose();
            CoreGameManager.current.joystickButtons.gameObject.SetActive(false);//关摇杆

            CMM.current.ui.show<GuideStep1_0>();//显示黄马vs巴萨游戏界面
            CoreGameManager.current.switchCameras.gameObject.SetActive(false);//玩不能观察视野引导用的，结束关掉
            // The guide and all training modes start through GuideStartGame with TrainBaSaTime;
            // only a normal match uses StartGame.
            CoreGameManager.current.GuideStartGame(MatchTimeState.TrainBaSaTime);
        }
        else if (GM.current.playerClub.isTrainGame) //传球训练游戏
        {
            CMM.current.backgroudMusic.Stop();
            // The training-start clip loops on the backup sound channel.
            CMM.current.soundEffectBackup2.loop = true;
            CMM.current.playSoundEffectBackup2("Audio/trainBegin");

            CoreGameManager.current.guideState = false;//引导状态
            CoreGameManager.current.playMode = PlayMode.HandPlay;

            GM.current.showAppearence = false;

            CoreGameManager.current.joystickButtons.trainClose();
            // Unlike the guide game, pass training keeps the joystick active and restores its pass
            // controls.
            CoreGameManager.current.joystickButtons.resumeTrainPass();

            CoreGameManager.current.GuideStartGame(MatchTimeState.TrainBaSaTime);
            CoreGameManager.current.startTrainGame2Person();
        }
        else if (GM.current.playerClub.isDownPassCenterGame)//守门员下底传中训练游戏
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffectBackup2.loop = true;
            CMM.current.playSoundEffectBackup2("Audio/trainBegin");

            CoreGameManager.current.guideState = false;
            CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;

            GM.current.showAppearence = false;

            CoreGameManager.current.switchCameras.Switch(0);

            CoreGameManager.current.GuideStartGame(MatchTimeState.TrainBaSaTime);
            // Turns on the goalkeeper hint object that DownPassCenterTiShi registered on the
            // manager in its own Start.
            CoreGameManager.current.downPassCenterTiShi.gameObject.SetActive(true);//开启守门员指引

            CoreGameManager.current.startDownPassCenterGame();
        }
        else if (GM.current.playerClub.isLongPassBallGame) //强开
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffectBackup2.loop = true;
            CMM.current.playSoundEffectBackup2("Audio/trainBegin");

            CoreGameManager.current.guideState = false;
            CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;

            GM.current.showAppearence = false;

            CoreGameManager.current.switchCameras.Switch(0);

            CoreGameManager.current.GuideStartGame(MatchTimeState.TrainBaSaTime);

            CoreGameManager.current.startLongPassBallGame();
        }
        else
        {
            // FootballShow matches run no setup in this method, and with showLoading100 still
            // false they fall through to closing the champions boards.
            if (CoreGameManager.currentMatchType != MatchType.FootballShow) {
                // Captured so the callback below can call playGameStartCommentary on this
                // instance.
                GameStart gameStart = this;
                    string bundleUrl = "Prefabs/UI/DynamicReading/loadingBoard_100";
                    // The board is taken from the object pool under the UI root and forced to unit
                    // scale.
                    GameObject loadingBoardGameObj = GM.current.objectPool.pop("loadingBoard_100", bundleUrl, CMM.current.ui.transform);
                    LoadingBoard_100 loadingBoard = loadingBoardGameObj.gameObject.GetComponent<LoadingBoard_100>();
                    loadingBoardGameObj.gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
                    loadingBoard.setProgress100();
                    CMM.current.loadingProgress = 100;
                    showLoading100 = true;
                    
                    CoreGameManager.current.resetTimeScale();
                    // The sequence runs on this transform. After 0.1 seconds it destroys the
                    // loading board and plays the opening commentary. After another 2.0 seconds,
                    // about 2.1 seconds in total, it checks for career speech and the young cup
                    // guide.
                    transform.runAction(new CCSequence(new CCDelayTime(0.1f), new CCCallFunc(() =>
                	{
                	    GameObject.DestroyImmediate(loadingBoard.transform.gameObject);
                	    gameStart.playGameStartCommentary();
                	}),
                    new CCDelayTime(2.0f), new CCCallFunc(() =>
                        {
                            if (CoreGameManager.currentMatchType == MatchType.Carrer)//比赛播报
                            {
                                CareerMatchInputWrapper delivery = GM.current.getDelivery<CareerMatchInputWrapper>();
                                CareerSpeech referenceCA = CCEntityFactory.create<CareerSpeech>(delivery.careerSmallId);
                                if (referenceCA.haveSpeech == 1)//游戏开播语
                                {
                                    // The time scale is set to 0 while the career speech board is
                                    // up, which pauses the match just after it has started.
                                    CoreGameManager.current.setTimeScale(0);
                                    CMM.current.ui.show<CareerSpeechBoard>().loadData(delivery, referenceCA);
                                }
                            }
                            //青年杯指引
                            if (CoreGameManager.currentMatchType == MatchType.YoungCup)
                            {
                                // The guide is turned on only while the club's cupYoung value is
                                // 0.
                                if (GM.current.playerClub.cupYoung == 0)
                                {
                                    CoreGameManager.current.yongCupGuideState = true;
                                }
                            }
                })));
                // StartGame runs at once; it does not wait for the delayed sequence above.
                CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
            }
        }

        // Champions boards under uiStay are closed only in modes that showed no loading board: the
        // guide, the three training modes and FootballShow.
        if (!showLoading100) {
            //打开所有冠军球队界面
            if (CMM.current.uiStay != null)
            {
                ChampionsBoard[] championsBoards = CMM.current.uiStay.GetComponentsInChildren<ChampionsBoard>();
                if (championsBoards != null)
                {
                    for (int i = 0, max = championsBoards.Length; i < max; ++i)
                    {
                        UIExtend.CCClose(championsBoards[i].transform, true);
                    }
                }
            }
        }
        else {
            // Resetting the flag leaves this component ready for another run of startMatch.
            showLoading100 = false;
        }
    }

    void playGameStartCommentary() {
        if (IFix.WrappersManagerImpl.IsPatched(37211))
        {
            IFix.WrappersManagerImpl.GetPatch(37211).__Gen_Wrap_2(this);
            return;
        }
        // The opening line always plays first; a second, random line may follow.
        CMM.current.playCommentary("1_start_1_2", 1);//开场解说

        // The integer overload excludes the upper bound, so r falls in 0 to 70. Seven bands of ten
        // pick one clip each; for example, r = 35 plays "3_start_1_1". Only r = 70 plays no second
        // line.
        int r = UnityEngine.Random.Range(0, 71);
        if (r < 10)
        {
            CMM.current.playCommentary("2_start_1_1", 1);//随机解说概率问题
        }
        else if (r < 20)
        {
            CMM.current.playCommentary("2_start_2_2", 1);//随机解说
        }
        else if (r < 30)
        {
            CMM.current.playCommentary("2_start_3_1", 1);//随机解说
        }
        else if (r < 40)
        {
            CMM.current.playCommentary("3_start_1_1", 1);//球队解说
        }
        else if (r < 50)
        {
            CMM.current.playCommentary("3_start_2_2", 1);//球队解说
        }
        else if (r < 60)
        {
            CMM.current.playCommentary("3_start_3_1", 1);//球队解说
        }
        else if (r < 70)
        {
            CMM.current.playCommentary("4_start_1_2", 1);//泰亚解说游戏规则
        }

    }
}
