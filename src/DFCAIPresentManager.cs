/*
 * Shows a tappable skill prompt above a baller's head for a proposed PRIVORASingleAI, and sets
 * that AI's executeState from whether the prompt is tapped. Start waits until team A has ballers,
 * then builds a four by four grid of hidden buttons, one prefab per row. Each add call is its own
 * coroutine, which runs these steps in order: wait for the baller to be on camera, enforce the
 * four-prompt cap, settle conflicts with prompts for the same baller, take a free button of the
 * AI's colour, and wait up to two seconds for a click. abList_ holds the live prompts; Update
 * moves them with their ballers' heads and hideAll cancels them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

// 技能释放UI管理器
public sealed class DFCAIPresentManager : MonoBehaviour
{
    /// <summary>
    /// Both the grid size and the cap on live prompts checked in add.
    /// </summary>
    private const int max_count_of_skill = 4;
    private const float button_display_duration = 2f;
    /// <summary>
    /// Entries are added by add and removed only by the same add coroutine once its wait ends.
    /// </summary>
    private List<AIAndBaller> abList_ = new List<AIAndBaller>();
    private DFCAIOrderComparer<PRIVORABaller> comparer = new DFCAIOrderComparer<PRIVORABaller>();
    public int tappedCount;
    /// <summary>
    /// Its length drives the loops in Start, so it has to equal max_count_of_skill for the grid to
    /// be filled.
    /// </summary>
    private string[] skillNames = new string[] { DFCI.DFClocalize("A"), DFCI.DFClocalize("B"), DFCI.DFClocalize("C"), DFCI.DFClocalize("D") };
    /// <summary>
    /// Rows are indexed by the AI's colorButton and columns by a slot no live prompt holds, so colorButton
    /// must stay below max_count_of_skill.
    /// </summary>
    private PRIVORAPerformSkill[,] passButtonArrs_ = new PRIVORAPerformSkill[DFCAIPresentManager.max_count_of_skill, DFCAIPresentManager.max_count_of_skill];

    private sealed class AIAndBaller
    {
        public PRIVORASingleAI ai;
        public PRIVORABaller baller;
        public PRIVORAPerformSkill button;
        public AIAndBaller(PRIVORASingleAI a, PRIVORABaller b) { ai = a; baller = b; }
    }



    /// <summary>
    /// Polls each frame until team A's ballers array is non-empty, then builds the grid.
    /// </summary>
    IEnumerator Start()
    {
        // wait when some ballers are not instantiated
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        //初始化技能按钮
        var prefabArr = new GameObject[skillNames.Length]; //技能按钮预制体

        for (int i = 0; i < skillNames.Length; i++)
        {
            prefabArr[i] = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORAPerformSkill" + i);
        }

        for (int i = 0; i < skillNames.Length; i++)
        {
            for (int j = 0, n = skillNames.Length; j < n; j++)
            {
                // Row i copies prefab i; each column gets its own instance, named from column j's
                // name followed by i and j.
                var buttonObject = Instantiate(prefabArr[i]) as GameObject;
                buttonObject.name = (skillNames[j] + i + j);
                buttonObject.transform.SetParent(transform, false);
                var script = buttonObject.GetComponent<PRIVORAPerformSkill>();
                passButtonArrs_[i, j] = script;
                buttonObject.SetActive(false); //最初全部都隐藏
            }
        }
    }

    void Update()
    {
        for (int index = 0, count = abList_.Count; index < count; index++)
        {
            var abItem = abList_[index];

            var vv = generateButtonPos(abItem.baller.headTranform.position);
            var wsPos = CMM.current.ui.getWoldPosFromScreen(vv, abItem.button.rectTrans);


            // cVel is recreated every frame, so the damping carries no velocity between frames.
            // Slow-motion prompts skip it and snap to the target.
            if (!abItem.ai.slowMotion)
            {
                var cVel = Vector3.one;
                wsPos = Vector3.SmoothDamp(abItem.button.transform.position, wsPos, ref cVel, 0.05f);
            }

            abItem.button.transform.position = wsPos;


        }
    }

    // 计算技能按钮的位置
    private Vector3 generateButtonPos(Vector3 origin)
    {

        // Camera "F" places the prompt 0.65 units above the head; any other camera places it 2
        // units above.
        if (PRIVORACoreGameManager.current.switchCameras.current.name == "F")
        {
            return PRIVORACoreGameManager.current.convertToCanvasPosition(origin + Vector3.up * 0.65f); //前庭调用
        }
        else
        {
            return PRIVORACoreGameManager.current.convertToCanvasPosition(origin + Vector3.up * 2);
        }
    }

    /// <summary>
    /// Returns the first column in the colour's row that no live entry holds, or null if all four
    /// are held. Since add checks the cap with no yield before calling it, at most three entries
    /// exist then, so a column is found.
    /// </summary>
    private PRIVORAPerformSkill freeButton(int color)
    {
        for (int j = 0; j < DFCAIPresentManager.max_count_of_skill; j++)
        {
            var candidate = passButtonArrs_[color, j];
            if (!abList_.Exists(item => item.button == candidate))
                return candidate;
        }
        return null;
    }

    public IEnumerator changeGamePoints(PRIVORABaller currentBaller, Vector3 fromWolrdPos, int points)
    {
        //Change game points
        currentBaller.team.data.points += points;
        yield return new WaitForEndOfFrame();
    }


    public IEnumerator addAndExcute(PRIVORASingleAI ai, PRIVORABaller baller)
    {
        // The AI is marked ReadyForExecuting after a fixed 0.1 second delay, with no prompt shown.
        yield return new WaitForSeconds(0.1f);//所有被劫持球都走这里，延迟一下再进行点击AI监听
        ai.executeState = DFCAIExecuteState.ReadyForExecuting;
    }



    /// <param name="ai">添加的AI</param>
    /// <param name="baller">使用技能的球员</param>
    /// <param name="enoughPoint">积分是否足够</param>
    public IEnumerator add(PRIVORASingleAI ai, PRIVORABaller baller, bool enoughPoint)
    {
        // Loops once per physics step for as long as the baller stays off camera, so the cap check
        // below uses the list as it is at that moment.
        while (!baller.isInCameraRange())
        {
            yield return new WaitForFixedUpdate();//没有点到摄像头就等着
        }
        if (abList_.Count >= DFCAIPresentManager.max_count_of_skill)
        {
            ai.executeState = DFCAIExecuteState.AllOver; //不添加触发AI
            Debug.LogWarning("DFCAIPresentManager::add, you can not add new Initiative ai!");
            yield break;
        }
        //必须先要删除冲突的技能, 不然后面计算位置时会有问题。
        for (int index = 0, count = abList_.Count; index < count; index++)
        {
            AIAndBaller abItem = abList_[index];
            if (abItem.baller != baller)
                continue;

            // A negative comparison keeps the existing prompt, brings its button to the front and
            // ends the new AI. Otherwise the older prompt is hidden and set AllOver, but its entry
            // remains in abList_ until its own coroutine finishes waiting.
            if (comparer.Compare(abItem.ai, ai) < 0)
            {
                abItem.button.transform.SetAsLastSibling();

                ai.executeState = DFCAIExecuteState.AllOver;
                yield break;

            }
            // 后来者优先
            abItem.button.hide();
            abItem.ai.executeState = DFCAIExecuteState.AllOver;
        }

        // add new ai
        var newItem = new AIAndBaller(ai, baller);
        // The slot column is the first one of this colour no live prompt holds, so two live prompts
        // never share one button object.
        newItem.button = freeButton(ai.colorButton);
        newItem.button.transform.SetAsLastSibling(); //前台
        abList_.Add(newItem);

        var wolrdPos = generateButtonPos(newItem.baller.headTranform.position);

        // The first position is set directly; Update smooths it only from later frames.
        newItem.button.rectTrans.position = CMM.current.ui.getWoldPosFromScreen(wolrdPos, newItem.button.rectTrans);
        newItem.button.show();

        // A prompt without enough points is shown but cannot be clicked, so it can only time out.
        newItem.button.setInteractable(enoughPoint);
      
        // The same camera test guards StopScaleTime after the wait, so the temporary time scale is
        // only stopped where it was started.
        if (ai.slowMotion)
        {
            // 摄像机i不滑动
            if (PRIVORACoreGameManager.current.switchCameras.current.name != "F")
            {
                PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.1f, 1);
            }
        }
   
        float elapsedTime = 0f;
        PRIVORATeam beginAttackTeam = PRIVORACoreGameManager.current.currentAttackingTeam;
        //2秒消失
        while (!newItem.button.clicked)
        {
            // The wait ends on a click, after more than button_display_duration of CMM deltaTime,
            // when the match leaves Normal, or when the attacking team changes.
            elapsedTime += CMM.current.deltaTime;
            if (elapsedTime > button_display_duration
                || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal
                || PRIVORACoreGameManager.current.currentAttackingTeam != beginAttackTeam)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        if (ai.slowMotion)
        {
            // 摄像机i不滑动
            if (PRIVORACoreGameManager.current.switchCameras.current.name != "F")
            {
                PRIVORACoreGameManager.current.StopScaleTime();
            }
        }

        //尝试执行AI
        if (newItem.button.clicked && enoughPoint)
        {
            //AI执行成功
            newItem.button.hide(); //点击后的小球小时
            // The entry stays listed, and Update keeps moving its button, until the button's
            // object is inactive; only then is the AI queued.
            while (newItem.button.gameObject.activeSelf)
            {
                yield return new WaitForEndOfFrame();
            }
            abList_.Remove(newItem);
            //直接执行
            ai.executeState = DFCAIExecuteState.ReadyForExecuting;
        }
        else
        {

            //AI无法执行
            newItem.button.hide();
            abList_.Remove(newItem);
            ai.executeState = DFCAIExecuteState.AllOver;
        }

    }


    // 隐藏所有技能按钮
    public void hideAll()
    {
        // Entries are not removed here; each is dropped when its own add coroutine finishes.
        for (int index = 0, count = abList_.Count; index < count; index++)
        {
            AIAndBaller abItem = abList_[index];
            abItem.button.hide();
            abItem.ai.executeState = DFCAIExecuteState.AllOver; //不执行任何
        }
    }



}
