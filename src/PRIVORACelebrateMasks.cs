/*
 * Runs the goal-celebration presentation. Update checks the match state each frame, and on the
 * first frame of Celebrate it hangs a celebration camera rig on the scoring player, picks a camera
 * pose from configuration tables and calls blackIn. blackIn slides the top and bottom mask bars in
 * and hides the match HUD. setTarget fills in the scorer's name and goal message, or hides them
 * when the close-up camera named "3DCamera" is current. blackOut reverses blackIn, restores the
 * HUD and the skip button's saved visibility, and deactivates this object. The isBlackIn_ flag
 * limits the setup to one run per celebration until blackOut clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class PRIVORACelebrateMasks : MonoBehaviour {

    [SerializeField]
    private Text ballerName_;

    [SerializeField]
    private Text goalText_;

    [SerializeField]
    private RectTransform topRectTrans_;

    [SerializeField]
    private RectTransform bottomRectTrans_;

    [SerializeField]
    private PRIVORACelebrateCameraController celebrateCameraController_;

    [SerializeField]
    protected GameObject teamStatisticData_;

    [SerializeField]
    protected GameObject gameLotBuff_;

    [SerializeField]
    protected GameObject pauseButton_;

    [SerializeField]
    protected Button positionButton_;

    [SerializeField]
    protected GameObject goldenAwardCount_;

    [SerializeField]
    protected GameObject worldBossExp_;

    [SerializeField]
    protected GameObject conditionSkipButton_;

    [SerializeField]
    protected GameObject fetterBoard_;

    [SerializeField]
    protected PRIVORACoachSkillButtons coachSkillButtons_;

    /// <summary>
    /// Scorer captured when the celebration starts; the camera anchor is parented to its transform.
    /// </summary>
    private PRIVORABaller shooter_;
    /// <summary>
    /// Empty anchor created in Start; it is re-parented to each scorer so the celebration camera
    /// can be placed relative to that player.
    /// </summary>
    private GameObject obj;
    /// <summary>
    /// Camera start-pose rows, read with the layer number minus one, so layer 1 is element 0.
    /// </summary>
    private PRIVORAActionCamInitialize[] actionCamInitialize;
    /// <summary>
    /// 1-based index into ac, set through setCelebrateIndex. It must be at least 1 before the
    /// Celebrate state is reached, because Update reads ac[randomCelebrateIndex - 1].
    /// </summary>
    private int randomCelebrateIndex = 0;
    private PRIVORAActionCam[] ac;//调度摄影机（玩家自选摄影机位置时使用）
    /// <summary>
    /// Keeps Update from repeating the setup; it is set in Update and cleared only by blackOut.
    /// </summary>
    private bool isBlackIn_ = false;
    // 条件达成结束后跳过 btn 状态，记录用于恢复
    private bool isShowConditionSkipButton_;

    /// <summary>
    /// Entry 0 takes the goal count through {0}; entries 1 to 3 are used as they are for a second,
    /// third and fourth goal, as chosen in setTarget.
    /// </summary>
    string[] goalTexts = 
    {
        "完成了个人的<color=#55ff00>第{0}粒</color>进球",
        "<color=#55ff00>梅开二度</color>",
        "完成了<color=#55ff00>帽子戏法</color>",
        "完成了<color=#55ff00>大四喜</color>"
    };

    /// <summary>
    /// Hides the in-match HUD pieces at load and builds the camera anchor and both config tables
    /// before any celebration reads them. A zero scale hides the golden-award counter and the
    /// world-boss bar without deactivating them; blackOut brings them back at scale 1.
    /// </summary>
    void Start () {
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = Vector3.zero;
        }
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = Vector3.zero;
        }
        teamStatisticData_.gameObject.SetActive(false);
        if (gameLotBuff_ != null)
        {
            gameLotBuff_.SetActive(false);
        }
        pauseButton_.gameObject.SetActive(false);
        positionButton_.gameObject.SetActive(false);
        //手动建立空物体跟随
        obj = new GameObject();
        obj.name = "CelebratePar";
        actionCamInitialize = PRIVORAEntityFactory.createBySource<PRIVORAActionCamInitialize>();
        ac = PRIVORAEntityFactory.createBySource<PRIVORAActionCam>();
    }

    public void setCelebrateIndex(int index)
    {
        randomCelebrateIndex = index;
    }

    /// <summary>
    /// Once the Celebrate state is seen, this sets up the camera and masks and then does nothing
    /// until blackOut clears isBlackIn_.
    /// </summary>
    void Update()
    {
        if (!isBlackIn_)
        {
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate)
            {
                isBlackIn_ = true;
                
                celebrateCameraController_.GetComponent<Animator>().enabled = false;

                shooter_ = PRIVORACoreGameManager.current.lastShootBaller;
                PRIVORACoreGameManager.current.lastCelebrateBaller = PRIVORACoreGameManager.current.lastShootBaller;

                //将动态建立的庆祝摄影机父类移动到进球者身上
                obj.transform.SetParent(shooter_.transform);
                PRIVORACoreGameManager.current.switchCameras.gameObject.SetActive(false);
                celebrateCameraController_.gameObject.SetActive(true);
                // Local position and rotation are set after SetParent, so they are measured from
                // the scorer. The anchor sits 0.914 units above the player's origin and is aligned
                // with the player's rotation. The camera pose below is then local to this anchor.
                obj.transform.localPosition = new Vector3(0, 0.914f, 0);
                obj.transform.localRotation = Quaternion.identity;
                celebrateCameraController_.transform.SetParent(obj.transform);
                //获取庆祝摄影机的参数
                string[] camAniNames = ac[randomCelebrateIndex - 1].camAniName.Split(';');
                // System.Random.Next excludes its upper bound, so with n names the index falls in
                // 0 to n-2; with a single name, Next(0, 0) returns 0.
                int mIndex = new System.Random().Next(0, camAniNames.Length - 1);
                // The first 17 characters of the chosen name are dropped and the rest is parsed as
                // the layer number; int.Parse throws if the remainder is not an integer. The
                // number is 1-based, so layer 2 reads actionCamInitialize[1].
                int layerIndex_ = int.Parse(camAniNames[mIndex].Remove(0, 17));
                celebrateCameraController_.setLayerIndex(layerIndex_);
                // The start position and Euler rotation come from that layer's row and are applied
                // in the anchor's local space.
                Vector3 pos = new Vector3(actionCamInitialize[layerIndex_ - 1].positionX, actionCamInitialize[layerIndex_ - 1].positionY, actionCamInitialize[layerIndex_ - 1].positionZ);
                Vector3 rota = new Vector3(actionCamInitialize[layerIndex_ - 1].rotationX, actionCamInitialize[layerIndex_ - 1].rotationY, actionCamInitialize[layerIndex_ - 1].rotationZ);
                celebrateCameraController_.transform.localPosition = pos;
                celebrateCameraController_.transform.localRotation = Quaternion.Euler(rota);

                blackIn();

                // Optimized mode lets the runtime decide whether a generation-0 collection is
                // worthwhile, so this call may not collect at all.
                GC.Collect(
                    generation          : 0,
                    mode                : GCCollectionMode.Optimized
                );
            }
        }
    }

    /// <summary>
    /// Turns off the shot camera if present and shows the overlay. When the current match camera is
    /// named "3DCamera", it hides both name texts, disables the controller's Camera, enables the
    /// controller's first child, and returns without setting any text. Otherwise it reverses those
    /// four settings and fills in the name and goal message.
    /// </summary>
    public void setTarget(Vector3 runToPos)
    {
        if (PRIVORACoreGameManager.current.shootCamera_)
        {
            PRIVORACoreGameManager.current.shootCamera_.gameObject.SetActive(false);
        }
        gameObject.SetActive(true);

        if (PRIVORACoreGameManager.current.switchCameras.current.name == "3DCamera")
        {
            //特写镜头下才进行屏蔽
            ballerName_.gameObject.GetComponent<Text>().enabled = false;
            // The name's first child holds a second Text, which is toggled together with the name.
            ballerName_.transform.GetChild(0).GetComponent<Text>().enabled = false;
            celebrateCameraController_.gameObject.GetComponent<Camera>().enabled = false;
            celebrateCameraController_.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        else
        {
            ballerName_.gameObject.GetComponent<Text>().enabled = true;
            ballerName_.transform.GetChild(0).GetComponent<Text>().enabled = true;
            celebrateCameraController_.gameObject.GetComponent<Camera>().enabled = true;
            celebrateCameraController_.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

        ballerName_.gameObject.SetActive(true);
        ballerName_.text = PRIVORACoreGameManager.current.lastShootBaller.data.name;
        int goalCount = PRIVORACoreGameManager.current.lastShootBaller.statisticData.goalCount;
        // Goal counts 2, 3 and 4 pick a fixed message at index count - 1, so 3 goals gives
        // goalTexts[2]. Any other count, including 1, uses entry 0 with the count formatted into
        // {0}; for example, 5 gives the fifth-goal text.
        if (goalCount > 1 && goalCount < 5)
        {
            goalText_.text = DFCI.Matchlocalize(goalTexts[goalCount - 1]);
        }
        else
        {
            goalText_.text = string.Format(DFCI.Matchlocalize(goalTexts[0]), PRIVORACoreGameManager.current.lastShootBaller.statisticData.goalCount);
        }
    }

    /// <summary>
    /// Slides the mask bars in over 0.5 s and hides the HUD. Each element hidden here is shown
    /// again by blackOut, so the two must stay in step.
    /// </summary>
    private void blackIn()
    {
        //非击倒赛都隐藏
        if(PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GoldenAwards
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildWorldBoss
            && conditionSkipButton_ != null)
        {
            // The skip button's visibility is saved before it is hidden further down, so blackOut
            // can restore it as it was. The same match-type test guards all three places.
            isShowConditionSkipButton_ = conditionSkipButton_.gameObject.activeSelf;
        }
        // Stopping running moves first keeps a bar that is still sliding from carrying on past the
        // reset position set next.
        topRectTrans_.stopAllAction();
        bottomRectTrans_.stopAllAction();

        // The top bar starts one bar height up and moves down by that height, ending at y = 0; for
        // example, a 100-unit bar goes from 100 to 0. The bottom bar starts one of its own heights
        // down and moves up by the top bar's height.
        topRectTrans_.anchoredPosition = new Vector2(topRectTrans_.anchoredPosition.x, topRectTrans_.sizeDelta.y);
        bottomRectTrans_.anchoredPosition = new Vector2(bottomRectTrans_.anchoredPosition.x, -bottomRectTrans_.sizeDelta.y);

        topRectTrans_.runAction
        (
            new CCMoveByAP(new Vector3(0, -topRectTrans_.sizeDelta.y, 0), 0.5f)
        );

        bottomRectTrans_.runAction
        (
            new CCMoveByAP(new Vector3(0, topRectTrans_.sizeDelta.y, 0), 0.5f)
        );

        PRIVORARadarPanel radar = transform.parent.PRIVORAGetAnyComponent<PRIVORARadarPanel>();
        // The radar's parent is moved 20000 units down instead of being deactivated. blackOut adds
        // the same 20000 back, so the two calls must stay paired or the radar is left displaced.
        radar.transform.parent.position = new Vector3(radar.transform.parent.position.x, radar.transform.parent.position.y - 20000f, radar.transform.parent.position.z);
        transform.parent.PRIVORAGetAnyComponent<PRIVORADisplayBallerHeadText>().gameObject.SetActive(false);
        PRIVORAGamePoint gamePoint = transform.parent.PRIVORAGetAnyComponent<PRIVORAGamePoint>();
        gamePoint.setResetPos();
        gamePoint.OnClose();
        transform.parent.PRIVORAGetAnyComponent<PRIVORAScoreBoard>().gameObject.SetActive(false);

        // The joystick panel is toggled only in the hand-play and half-auto play modes, here and
        // in blackOut alike.
        if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HandPlay || PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HalfAutoPlay)
        {
            transform.parent.PRIVORAGetAnyComponent<PRIVORAJoystickButtons>().gameObject.SetActive(false);
        }
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = Vector3.zero;
        }
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = Vector3.zero;
        }
        //非击倒赛都隐藏
        if (PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GoldenAwards
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildWorldBoss
            && conditionSkipButton_ != null)
        {
            conditionSkipButton_.gameObject.SetActive(false);
        }
        teamStatisticData_.gameObject.SetActive(false);
        if (gameLotBuff_ != null)
        {
            gameLotBuff_.SetActive(false);
        }
        pauseButton_.gameObject.SetActive(false);
        positionButton_.gameObject.SetActive(false);
        fetterBoard_.gameObject.SetActive(false);
        coachSkillButtons_.OnClose();
    }

    private void blackInEnd()
    {
        ballerName_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends the celebration. It clears isBlackIn_ so Update can react to the next Celebrate state,
    /// reverses each change made by blackIn, and finally deactivates this object, which setTarget
    /// reactivates.
    /// </summary>
    public void blackOut()
    {
        isBlackIn_ = false;
        topRectTrans_.stopAllAction();
        bottomRectTrans_.stopAllAction();

        // The bars are snapped to y = 0, where blackIn's slide ends, and then move off by the top
        // bar's height over 0.5 s.
        topRectTrans_.anchoredPosition = new Vector2(topRectTrans_.anchoredPosition.x, 0);
        bottomRectTrans_.anchoredPosition = new Vector2(bottomRectTrans_.anchoredPosition.x, 0);

        topRectTrans_.runAction
        (
            new CCMoveByAP(new Vector3(0, topRectTrans_.sizeDelta.y, 0), 0.5f)
        );

        bottomRectTrans_.runAction
        (
            new CCMoveByAP(new Vector3(0, -topRectTrans_.sizeDelta.y, 0), 0.5f)
        );

        PRIVORARadarPanel radar = transform.parent.PRIVORAGetAnyComponent<PRIVORARadarPanel>();
        radar.transform.parent.position = new Vector3(radar.transform.parent.position.x, radar.transform.parent.position.y + 20000f, radar.transform.parent.position.z);
        if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HandPlay || PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HalfAutoPlay)
        {
            transform.parent.PRIVORAGetAnyComponent<PRIVORAJoystickButtons>().gameObject.SetActive(true);
        }
        PRIVORAGamePoint gamePoint = transform.parent.PRIVORAGetAnyComponent<PRIVORAGamePoint>();
        gamePoint.setResetPos();
        gamePoint.OnShow();
        ballerName_.gameObject.SetActive(false);
        transform.parent.PRIVORAGetAnyComponent<PRIVORAScoreBoard>().gameObject.SetActive(true);

        celebrateCameraController_.gameObject.SetActive(false);
        // The camera switcher is reactivated only when isCanOpen allows it, but
        // correctCurrentCamera runs in either case.
        if (PRIVORACoreGameManager.current.switchCameras.isCanOpen())
        {
            PRIVORACoreGameManager.current.switchCameras.gameObject.SetActive(true);
        }
        PRIVORACoreGameManager.current.switchCameras.correctCurrentCamera();
        transform.parent.PRIVORAGetAnyComponent<PRIVORADisplayBallerHeadText>().gameObject.SetActive(true);
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = new Vector3(1,1,1);
        }
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = new Vector3(1,1,1);
        }
        //非击倒赛都显示
        if (PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GoldenAwards
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRacePreliminary
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRaceRound
            && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildWorldBoss
            && conditionSkipButton_ != null)
        {
            //恢复跳过 btn 状态
            conditionSkipButton_.gameObject.SetActive(isShowConditionSkipButton_);
        }
        teamStatisticData_.gameObject.SetActive(true);
        if (gameLotBuff_ != null)
        {
            gameLotBuff_.SetActive(true);
        }
        pauseButton_.gameObject.SetActive(true);
        positionButton_.gameObject.SetActive(true);
        fetterBoard_.gameObject.SetActive(true);
        coachSkillButtons_.OnShow();
        gameObject.SetActive(false);
    }
}
