/*
 * Match-time variant of the tactics panel that reads and writes team A's lineup held by
 * CoreGameManager instead of a LineupBoard. It closes through a Continue button that runs the
 * pause button's Click. While the young-cup guide is active, choosing Middle attack and then
 * Stance defense closes guide steps and shows the next hints. Continue can submit the guide ids to
 * the server before applying the tactics.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using JSONObject = SimpleJson.JsonObject;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using GFDataCenter;

public class TacticsSettingCoreGameBorad : TacticsSettingBorad
{
    [SerializeField]
    protected Button ContinueBtn;

    public PauseGameButton pauseGameButton;

    // 是否需要发送引导消息
    private bool needSubmitGuide = false;

    void Awake()
    {
        // No close-button listener is added here. The pass buttons are wired and hidden, and Start
        // does not call showPassBallBtn, so they stay hidden until ChangeData shows one.
        loadpassBallData();
        ContinueBtn.onClick.AddListener(ContinueBtnClick);
    }

    void Start()
    {
        attackType = CoreGameManager.current.teamA.data.lineup.newTacticsAttackId;    //主队的  主队是A
        defenseType = CoreGameManager.current.teamA.data.lineup.newTacticsDefendId;
        // When the young-cup guide is active and step 20403 is no longer needed, the starting
        // choice becomes SideAI with Bus defense and a guide hint is shown.
        if (CoreGameManager.current.yongCupGuideState && GM.current.playerClub.cupYoung == 0 && !GM.current.playerClub.needGuide(20403))
        {
            attackType = TacticsAttackType.SideAI;
            defenseType = TacticsDefenseType.Bus;
            CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20403 });
        }
        getAttackMaxType();
        LoadData(attackTypeMax, defenseType);
    }

    /// <summary>
    /// 战术切换
    /// </summary>
    public override void ChangeData()
    {
        // The guide checks run after the base applies the toggles, so attackType and defenseType
        // already hold the new values.
        base.ChangeData();
        if (CoreGameManager.current.yongCupGuideState && GM.current.playerClub.cupYoung == 0)
        {
            if (GM.current.playerClub.needGuide(20403) && !GM.current.playerClub.needGuide(20404))
            {
                if (attackType == TacticsAttackType.Middle)
                {
                    Debug.Log("attackType == TacticsAttackType.Middle");
                    GM.current.playerClub.closeGuide(20404);
                    CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20405 });
                }
            }
            if (GM.current.playerClub.needGuide(20405) && !GM.current.playerClub.needGuide(20406))
            {
                if (defenseType == TacticsDefenseType.Stance)
                {
                    Debug.Log("defenseType == TacticsDefenseType.Stance");
                    GM.current.playerClub.closeGuide(20406);
                    CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20407 });
                }
            }
        }
    }

    /// <summary>
    /// 继续
    /// </summary>
    void ContinueBtnClick()
    {
        if (CoreGameManager.current.yongCupGuideState && GM.current.playerClub.cupYoung == 0)
        {
            if (GM.current.playerClub.needGuide(20407) && !GM.current.playerClub.needGuide(20408))
            {
                GM.current.playerClub.closeGuide(20408);
                needSubmitGuide = true;
                if (!GM.current.playerClub.getResetState())
                    GM.current.SendGuideTaskId("战术引导");
            }
        }
        StartCoroutine(IEContinueBtnClick());
    }

    IEnumerator IEContinueBtnClick()
    {
        // On a server error the coroutine stops before the ids are written, and the panel stays
        // open.
        if (needSubmitGuide)
        {
            GuideNotForceWrapper req = new GuideNotForceWrapper();
            req.guideIds = "20401,20402,20403,20404,20405,20406,20407,20408";
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            req.syncToMemory();
            req = null;
        }
        //主队 A队的新进攻ID
        CoreGameManager.current.teamA.data.lineup.newTacticsAttackId = attackType;
        CoreGameManager.current.teamA.data.lineup.newTacticsDefendId = defenseType;

        // A hidden pause button is activated first, so its Click coroutine runs either way. When
        // it is null, the panel just closes.
        if (pauseGameButton != null && pauseGameButton.gameObject.activeSelf)
        {
            yield return StartCoroutine(pauseGameButton.Click());
        }
        else if (pauseGameButton != null)
        {
            pauseGameButton.gameObject.SetActive(true);
            yield return StartCoroutine(pauseGameButton.Click());
        }
        UIExtend.CCClose(transform, true);
    }
}
