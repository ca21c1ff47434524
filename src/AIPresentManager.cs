/*
 * Shows a tappable skill button above a baller's head for an offered AI, then resolves that AI to
 * ReadyForExecuting or AllOver from the player's response. Start builds a hidden 4×4 pool of
 * PerformSkill buttons, one row per colorButton prefab. Each add coroutine claims a free button in
 * its AI's row and lists the pair in abList_, so Update keeps the button over the head. It then
 * waits up to two seconds for a click and unlists the pair. At most four pairs are listed, and
 * AIOrderComparer decides between two offers for the same baller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class AIPresentManager : MonoBehaviour
{
    /// <summary>
    /// Pairs an offered AI with its baller and the pool button it took; add sets button right after
    /// construction.
    /// </summary>
    private sealed class AIAndBaller
    {
        public SingleAI ai;
        public Baller baller;
        public PerformSkill button;

        public AIAndBaller(SingleAI a, Baller b)
        {
            this.ai = a;
            this.baller = b;
        }
    }

    private const int max_count_of_skill = 4;
    private const float button_display_duration = 2;

    private List<AIAndBaller> abList_ = new List<AIAndBaller>();
    private AIOrderComparer<Baller> comparer = new AIOrderComparer<Baller>();
    /// <summary>
    /// The four names set the pool's row and column counts and name its instances.
    /// </summary>
    private string[] skillNames = new string[]{ l.localize("A"), l.localize("B"), l.localize("C"), l.localize("D") };
    /// <summary>
    /// Indexed [colorButton, slot]; slot is the first one in the row not held by a listed entry.
    /// </summary>
    private PerformSkill[,] passButtonArrs_ = new PerformSkill[max_count_of_skill, max_count_of_skill];


    public int tappedCount = 0;

    System.Collections.IEnumerator Start()
    {
        // Waits until teamA has ballers before building the pool.
        while (CoreGameManager.current.teamA.ballers.Length == 0)
            yield return new WaitForEndOfFrame();

        GameObject[] preFabs = new GameObject[max_count_of_skill];
        for (int i = 0; i < skillNames.Length; i++)
            preFabs[i] = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/PerformSkill" + i.ToString());

        for (int i = 0; i < this.skillNames.Length; i++)
        {
            for (int j = 0; j < this.skillNames.Length; j++)
            {
                // Row i clones prefab PerformSkill{i} four times, so up to four offers sharing a
                // color can be shown at once. Every copy starts inactive.
                GameObject go = GameObject.Instantiate(preFabs[i]) as GameObject;
                go.name = this.skillNames[j] + i + j;
                go.transform.SetParent(this.transform, false);
                PerformSkill ps = go.GetComponent<PerformSkill>();
                this.passButtonArrs_[i, j] = ps;
                go.SetActive(false);
            }
        }
    }

    void Update()
    {
        for (int i = 0, cnt = abList_.Count; i < cnt; ++i)
        {
            var pair = abList_[i];
            Vector3 targetPos = generateButtonPos(pair.baller.headTranform.position);
            Vector3 newPos = CMM.current.ui.getWoldPosFromScreen(targetPos, pair.button.rectTrans);
            // Buttons for non-slow-motion AIs ease toward the head point with SmoothDamp over 0.05
            // s, starting from a fresh velocity each frame. Slow-motion ones snap to it.
            if (!pair.ai.slowMotion)
            {   
                Vector3 v = Vector3.one;
                newPos = Vector3.SmoothDamp(pair.button.transform.position, newPos, ref v,0.05f);
            }
            pair.button.transform.position = newPos;
        }
    }

    private Vector3 generateButtonPos(Vector3 origin)
    {
        // The canvas point sits 0.65 units above the head under the camera named "F", and 2 units
        // above under any other.
        if (CoreGameManager.current.switchCameras.current.name == "F")
            return CoreGameManager.current.convertToCanvasPosition(origin + Vector3.up * 0.65f);
        else
            return CoreGameManager.current.convertToCanvasPosition(origin + Vector3.up * 2f);
    }

    public IEnumerator changeGamePoints(Baller currentBaller, Vector3 fromWolrdPos, int points)
    {
        // Points are added at once; the coroutine only waits one frame afterward.
        currentBaller.team.data.points += points;
        yield return new WaitForEndOfFrame();
    }

    private int freeSlot(int colorButton)
    {
        // Example: if listed pairs hold columns 0 and 2 of this row, the scan returns 1. add calls
        // this with at most three pairs listed, so a free column exists among the four.
        for (int j = 0; j < max_count_of_skill; ++j)
        {
            bool used = false;
            for (int i = 0; i < abList_.Count; ++i)
            {
                if (abList_[i].button == passButtonArrs_[colorButton, j])
                    used = true;
            }
            if (!used)
                return j;
        }
        return abList_.Count;
    }

    public IEnumerator addAndExcute(SingleAI ai, Baller baller)
    {
        // Skips the button: after 0.1 s the AI goes straight to ReadyForExecuting.
        yield return new WaitForSeconds(0.1f);
        ai.executeState = AIExecuteState.ReadyForExecuting;
    }

    public IEnumerator add(SingleAI ai, Baller baller, bool enoughPoint)
    {
        // Nothing is shown while the baller is off camera; the offer waits, checking each physics
        // step, with no timeout.
        while (!baller.isInCameraRange())
        {
            yield return new WaitForFixedUpdate();
        }

        // A fifth offer is rejected at once with AllOver.
        if (abList_.Count >= max_count_of_skill)
        {
            ai.executeState = AIExecuteState.AllOver;
            Debug.LogWarning("AIPresentManager::add, you can not add new Initiative ai!");
            yield break;
        }
        for (int i = 0, cnt = abList_.Count; i < cnt; ++i)
        {
            var pair = abList_[i];
            if (pair.baller == baller)
            {
                // If the comparer orders the listed AI first, its button is brought to the front
                // and the new AI is rejected. Otherwise the listed button is hidden and its AI set
                // AllOver. That pair stays listed until its own add coroutine ends its wait and
                // removes it.
                if (comparer.Compare(pair.ai, ai) < 0)
                {
                    pair.button.transform.SetAsLastSibling(); ;
                    ai.executeState = AIExecuteState.AllOver;
                    yield break;
                }
                else
                {
                    pair.button.hide();
                    pair.ai.executeState = AIExecuteState.AllOver;
                }
            }
        }

        AIAndBaller newPair = new AIAndBaller(ai, baller);
        // The slot is the first one in the row whose button no listed entry holds.
        newPair.button = passButtonArrs_[ai.colorButton, freeSlot(ai.colorButton)];
        newPair.button.transform.SetAsLastSibling();
        abList_.Add(newPair);
        {
            Vector3 targetPos = generateButtonPos(newPair.baller.headTranform.position);
            // The button is placed over the head at once rather than waiting for Update. It
            // accepts clicks only when enoughPoint is true.
            newPair.button.rectTrans.position = CMM.current.ui.getWoldPosFromScreen(targetPos, newPair.button.rectTrans);
            newPair.button.show();
            newPair.button.setInteractable(enoughPoint);
        }
        // Time is scaled only when the camera is not "F"; the same test after the wait decides
        // whether to stop scaling.
        if (ai.slowMotion && CoreGameManager.current.switchCameras.current.name != "F")
            GM.current.ScaleTimeTemporarily(0.1f, 1f);

        float waitTime = 0;
        Team ctmTeam = CoreGameManager.current.currentAttackingTeam;
        while (!newPair.button.clicked)
        {
            // waitTime sums Time.deltaTime, so the two-second limit counts scaled game time. The
            // wait also ends early when the match leaves Normal or the attacking team changes.
            waitTime += Time.deltaTime;
            if (waitTime > button_display_duration || CoreGameManager.current.matchState != MatchState.Normal || CoreGameManager.current.currentAttackingTeam != ctmTeam)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        if (ai.slowMotion && CoreGameManager.current.switchCameras.current.name != "F")
            GM.current.StopScaleTime();

        // A click counts only with enough points. The pair stays listed until the button's
        // GameObject goes inactive after hide, and only then is the AI released. A timeout, a
        // state change or a click without points hides the button, unlists the pair and sets the
        // AI to AllOver.
        if (newPair.button.clicked && enoughPoint)
        {
            newPair.button.hide();
            while (newPair.button.gameObject.activeSelf)
            {
                yield return new WaitForEndOfFrame();
            }
            abList_.Remove(newPair);
            ai.executeState = AIExecuteState.ReadyForExecuting;
        }
        else
        {
            newPair.button.hide();
            abList_.Remove(newPair);
            ai.executeState = AIExecuteState.AllOver;
        }
    }

    public void hideAll()
    {
        // Entries are hidden and ended but not removed; each add coroutine removes its own pair
        // once its wait loop ends.
        for (int i = 0, cnt = abList_.Count; i < cnt; ++i)
        {
            AIAndBaller pair = abList_[i];
            pair.button.hide();
            pair.ai.executeState = AIExecuteState.AllOver;
        }
    }
}
