/*
 * Runs the goal celebration overlay. setTarget fills in the scorer's name and goal text and turns
 * the overlay on. Update then waits for the Celebrate match state, parents a pivot to the shooter,
 * sets the celebration camera to a start pose from the action-cam tables, and calls blackIn.
 * blackIn slides the two bars in and hides or moves away the match HUD; blackOut undoes each step,
 * brings back the match cameras and turns the overlay off. setCelebrateIndex must be called before
 * the Celebrate state begins, because Update indexes the camera table with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CelebrateMasks : MonoBehaviour
{
    /// <summary>
    /// Index 0 is a format string whose {0} takes the goal count; indexes 1 to 3 serve goal counts
    /// 2 to 4 and have no placeholder (see setTarget).
    /// </summary>
    private string[] goalTexts = { "完成了个人的<color=#55ff00>第{0}粒</color>进球", "<color=#55ff00>梅开二度</color>", "完成了<color=#55ff00>帽子戏法</color>", "完成了<color=#55ff00>大四喜</color>" };

    [SerializeField]
    private Text ballerName_;
    [SerializeField]
    private Text goalText_;
    [SerializeField]
    private RectTransform topRectTrans_;
    [SerializeField]
    private RectTransform bottomRectTrans_;
    [SerializeField]
    private CelebrateCameraController celebrateCameraController_;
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

    private Baller shooter_;
    /// <summary>
    /// Empty pivot made in Start; Update parents it to the shooter 0.914 units above the shooter's
    /// origin and hangs the celebration camera under it, so table poses are relative to the
    /// shooter.
    /// </summary>
    private GameObject obj;
    /// <summary>
    /// Start poses from the source table; entry n-1 belongs to animation layer n.
    /// </summary>
    private ActionCamInitialize[] actionCamInitialize;
    private int randomCelebrateIndex;
    private ActionCam[] ac;
    /// <summary>
    /// Set once Update has run the celebration setup, so that setup runs only once per Celebrate
    /// phase; blackOut clears it for the next goal.
    /// </summary>
    private bool isBlackIn_ = false;
    /// <summary>
    /// The skip button's activeSelf, captured in blackIn so blackOut restores it rather than
    /// forcing it on.
    /// </summary>
    private bool isShowConditionSkipButton_;
    // Use this for initialization
    void Start()
    {
        // A zero scale hides the counter while its object stays active; blackOut sets the scale
        // back to 1.
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = Vector3.zero;
        }

        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = Vector3.zero;
        }

        teamStatisticData_.gameObject.SetActive(false);
        if (gameLotBuff_!=null)
        {
            gameLotBuff_.SetActive(false);
        }
        
        pauseButton_.gameObject.SetActive(false);
        positionButton_.gameObject.SetActive(false);

        obj = new GameObject();
        obj.name = "CelebratePar";

        actionCamInitialize = CCEntityFactory.createBySource<ActionCamInitialize>();
        ac = CCEntityFactory.createBySource<ActionCam>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isBlackIn_ && CoreGameManager.current.matchState == MatchState.Celebrate)
        {
            isBlackIn_ = true;
            celebrateCameraController_.GetComponent<Animator>().enabled = false;
            shooter_ = CoreGameManager.current.lastShootBaller;
            CoreGameManager.current.lastCelebrateBaller = CoreGameManager.current.lastShootBaller;
            obj.transform.SetParent(shooter_.transform);
            // The normal match cameras stay off while the celebration camera is on; blackOut turns
            // them back on and calls correctCurrentCamera.
            CoreGameManager.current.switchCameras.gameObject.SetActive(false);
            celebrateCameraController_.gameObject.SetActive(true);
            obj.transform.localPosition = new Vector3(0f, 0.914f, 0f);
            obj.transform.localRotation = Quaternion.identity;
            celebrateCameraController_.transform.SetParent(obj.transform);
            string camAniNames = ac[randomCelebrateIndex - 1].camAniName;
            string[] camAnimations = camAniNames.Split(';');
            System.Random rand = new System.Random();
            // camAniName holds several names separated by ';'. Random.Next excludes its upper
            // bound, so the pick falls in 0..Length-2, and is 0 when there is one name.
            int pick = rand.Next(0, camAnimations.Length - 1);
            // The layer number is the text after the first 17 characters of the chosen name. A
            // shorter name, or text there that isn't a number, throws here.
            int layerIndex = int.Parse(camAnimations[pick].Remove(0, 17));
            celebrateCameraController_.setLayerIndex(layerIndex);
            // layerIndex is one-based, so actionCamInitialize[layerIndex - 1] gives the camera's start pose for that
            // layer.
            Vector3 pos = new Vector3(actionCamInitialize[layerIndex - 1].positionX, actionCamInitialize[layerIndex - 1].positionY, actionCamInitialize[layerIndex - 1].positionZ);
            Vector3 startRotation = new Vector3(actionCamInitialize[layerIndex - 1].rotationX, actionCamInitialize[layerIndex - 1].rotationY, actionCamInitialize[layerIndex - 1].rotationZ);
            celebrateCameraController_.transform.localPosition = pos;
            celebrateCameraController_.transform.localRotation = Quaternion.Euler(startRotation);
            blackIn();
            // Requests a generation-0 collection; Optimized mode lets the runtime skip it if it
            // judges a collection not worthwhile.
            System.GC.Collect(0, System.GCCollectionMode.Optimized);
        }
    }

    public void setCelebrateIndex(int index)
    {
        randomCelebrateIndex = index;
    }
    /// <summary>
    /// Hides the shoot camera if there is one, turns the overlay on, and fills in the name and goal
    /// text from lastShootBaller.
    /// </summary>
    public void setTarget(Vector3 runToPos)
    {
        if (CoreGameManager.current.shootCamera_)
        {
            CoreGameManager.current.shootCamera_.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);

        // With the match camera named "3DCamera", the name labels stay hidden and the controller's
        // first child is shown in place of its own Camera; otherwise the reverse.
        if (CoreGameManager.current.switchCameras.current.name == "3DCamera")
        {
            ballerName_.gameObject.GetComponent<Text>().enabled = false;
            ballerName_.transform.GetChild(0).GetComponent<Text>().enabled = false;
            celebrateCameraController_.gameObject.GetComponent<Camera>().enabled = false;
            celebrateCameraController_.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            ballerName_.gameObject.GetComponent<Text>().enabled = true;
            ballerName_.transform.GetChild(0).GetComponent<Text>().enabled = true;
            celebrateCameraController_.gameObject.GetComponent<Camera>().enabled = true;
            celebrateCameraController_.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            ballerName_.gameObject.SetActive(true);
        }

        ballerName_.text = CoreGameManager.current.lastShootBaller.data.name;

        int count = CoreGameManager.current.lastShootBaller.statisticData.goalCount;

        // Counts 2 to 4 pick goalTexts[count - 1]; any other count, 0, 1 or 5 and up, uses the
        // format at index 0. E.g. count 3 gives goalTexts[2], and count 6 gives goalTexts[0]
        // formatted with 6.
        if (count > 1 && count < 5)
        {
            goalText_.text = l.localize(goalTexts[count - 1]);
        }
        else
        {
            goalText_.text = string.Format(l.localize(goalTexts[0]), CoreGameManager.current.lastShootBaller.statisticData.goalCount);
        }
    }

    void blackIn()
    {
        // This match-type test is repeated before hiding the skip button and in blackOut; all
        // three must match, or blackOut restores a state that was never saved.
        if (CoreGameManager.currentMatchType != MatchType.GoldenAwards && CoreGameManager.currentMatchType != MatchType.GuildBattle && CoreGameManager.currentMatchType != MatchType.CupRacePreliminary 
            && CoreGameManager.currentMatchType != MatchType.CupRaceRound && CoreGameManager.currentMatchType != MatchType.GuildCupRacePreliminary && CoreGameManager.currentMatchType != MatchType.GuildCupRaceRound 
            && CoreGameManager.currentMatchType != MatchType.GuildWorldBoss && conditionSkipButton_ != null)
        {
            isShowConditionSkipButton_ = conditionSkipButton_.gameObject.activeSelf;
        }

        topRectTrans_.stopAllAction();
        bottomRectTrans_.stopAllAction();
        // Each bar is first put one bar height past its rest position, top up and bottom down,
        // then moved back over 0.5 seconds. E.g. a 100-high top bar goes from y=100 to y=0.
        topRectTrans_.anchoredPosition = new Vector2(topRectTrans_.anchoredPosition.x, topRectTrans_.sizeDelta.y);
        bottomRectTrans_.anchoredPosition = new Vector2(bottomRectTrans_.anchoredPosition.x, -bottomRectTrans_.sizeDelta.y);
        topRectTrans_.runAction(new CCMoveByAP(new Vector3(0, -topRectTrans_.sizeDelta.y, 0), 0.5f));
        bottomRectTrans_.runAction(new CCMoveByAP(new Vector3(0, topRectTrans_.sizeDelta.y, 0), 0.5f));

        var radarPanel = transform.parent.GetAnyComponent<RadarPanel>();
        // The radar's parent drops 20000 units to leave the screen, and blackOut adds 20000 back,
        // so each blackIn needs exactly one blackOut. E.g. y=50 becomes -19950, then 50 again.
        radarPanel.transform.parent.position = new Vector3(radarPanel.transform.parent.position.x, radarPanel.transform.parent.position.y - 20000, radarPanel.transform.parent.position.z);
        transform.parent.GetAnyComponent<DisplayBallerHeadText>().gameObject.SetActive(false);
        var gamePointPanel = transform.parent.GetAnyComponent<GamePoint>();
        gamePointPanel.setResetPos();
        gamePointPanel.OnClose();

        transform.parent.GetAnyComponent<ScoreBoard>().gameObject.SetActive(false);
        // Joystick buttons are hidden only in hand and half-auto play; blackOut shows them again
        // under the same test.
        if (CoreGameManager.current.playMode == PlayMode.HandPlay || CoreGameManager.current.playMode == PlayMode.HalfAutoPlay)
        {
            transform.parent.GetAnyComponent<JoystickButtons>().gameObject.SetActive(false);
        }

        
		if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
			goldenAwardCount_.transform.localScale = Vector3.zero;
		}

        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = Vector3.zero;
        }

        if (CoreGameManager.currentMatchType != MatchType.GoldenAwards && CoreGameManager.currentMatchType != MatchType.GuildBattle && CoreGameManager.currentMatchType != MatchType.CupRacePreliminary
            && CoreGameManager.currentMatchType != MatchType.CupRaceRound && CoreGameManager.currentMatchType != MatchType.GuildCupRacePreliminary
            && CoreGameManager.currentMatchType != MatchType.GuildCupRaceRound && CoreGameManager.currentMatchType != MatchType.GuildWorldBoss && conditionSkipButton_ != null)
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
    }

    void blackInEnd()
    {
        ballerName_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears isBlackIn_ so the next Celebrate state runs Update's setup again. It also moves the
    /// bars from 0 outward by one height, brings back the HUD and match cameras, and finally turns
    /// this overlay off until setTarget runs.
    /// </summary>
    public void blackOut()
    {
        
        isBlackIn_ = false;
        topRectTrans_.stopAllAction();
        bottomRectTrans_.stopAllAction();
        topRectTrans_.anchoredPosition = new Vector2(topRectTrans_.anchoredPosition.x, 0.0f);
        bottomRectTrans_.anchoredPosition = new Vector2(bottomRectTrans_.anchoredPosition.x, 0.0f);
        topRectTrans_.runAction(new CCMoveByAP(new Vector3(0, topRectTrans_.sizeDelta.y, 0), 0.5f));
        bottomRectTrans_.runAction(new CCMoveByAP(new Vector3(0, -topRectTrans_.sizeDelta.y, 0), 0.5f));

        var radarPanel = transform.parent.GetAnyComponent<RadarPanel>();
        radarPanel.transform.parent.position = new Vector3(radarPanel.transform.parent.position.x, radarPanel.transform.parent.position.y + 20000, radarPanel.transform.parent.position.z);
        if (CoreGameManager.current.playMode == PlayMode.HandPlay || CoreGameManager.current.playMode == PlayMode.HalfAutoPlay)
        {
            transform.parent.GetAnyComponent<JoystickButtons>().gameObject.SetActive(true);
        }
        var gamePointPanel = transform.parent.GetAnyComponent<GamePoint>();
        gamePointPanel.setResetPos();
        gamePointPanel.OnShow();
        ballerName_.gameObject.SetActive(false);

        transform.parent.GetAnyComponent<ScoreBoard>().gameObject.SetActive(true);
        celebrateCameraController_.gameObject.SetActive(false);
        CoreGameManager.current.switchCameras.gameObject.SetActive(true);
        CoreGameManager.current.switchCameras.correctCurrentCamera();
        transform.parent.GetAnyComponent<DisplayBallerHeadText>().gameObject.SetActive(true);

        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = new Vector3(1,1,1);
        }

        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = new Vector3(1, 1, 1);
        }

        if (CoreGameManager.currentMatchType != MatchType.GoldenAwards && CoreGameManager.currentMatchType != MatchType.GuildBattle && CoreGameManager.currentMatchType != MatchType.CupRacePreliminary
            && CoreGameManager.currentMatchType != MatchType.CupRaceRound && CoreGameManager.currentMatchType != MatchType.GuildCupRacePreliminary
            && CoreGameManager.currentMatchType != MatchType.GuildCupRaceRound && CoreGameManager.currentMatchType != MatchType.GuildWorldBoss && conditionSkipButton_ != null)
        {
            // Restores the visibility recorded in blackIn.
            conditionSkipButton_.gameObject.SetActive(isShowConditionSkipButton_);
        }

        teamStatisticData_.gameObject.SetActive(true);
        if (gameLotBuff_ != null)
        {
            gameLotBuff_.SetActive(true);
        }

        if (!CoreGameManager.current.guideState)
        {
            pauseButton_.gameObject.SetActive(true);
        }
        
        positionButton_.gameObject.SetActive(true);
        

        gameObject.SetActive(false);
    }
}
