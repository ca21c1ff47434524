/*
 * Lets the player cycle through a coach's two attack tactics with left and right buttons and shows
 * the chosen tactic's name. On start it takes the lineup and the save mode from the enclosing
 * LineupBoard, then reload finds the index that matches the current attack tactic. Each step wraps
 * the index. loadTactics then either just sets the label or, when the id differs from the
 * lineup's, saves the attack/defend pair in a coroutine that sets the label when it finishes. The
 * tappEnabled flag blocks further steps while a save runs and for half a second after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AttackTacticsArea : MonoBehaviour
{
    LineupBoard lineupBoard_;

    [SerializeField]
    private Button goLeftButton_;
    [SerializeField]
    private Button goRightButton_;
    [SerializeField]
    private Text text_;


    /// <summary>
    /// Position in tacticsArr_. If reload finds no match it keeps its previous value, which starts
    /// at 0.
    /// </summary>
    protected int currentIndx_;
    protected int[] tacticsArr_;

    protected Lineup lineup_;
    /// <summary>
    /// Read once in Start, and for every later change it decides between saveToServer and
    /// saveToLocal.
    /// </summary>
    private bool isSaveServer_;

    void Start()
    {

        // LineupBoard must be an ancestor, and lineup_ and isSaveServer_ have to come from it
        // before reload runs.
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(transform);
        lineup_ = lineupBoard_.getLineupData();
        isSaveServer_ = lineupBoard_.IsSaveServer();

        goLeftButton_.onClick.AddListener(goLeft);
        goRightButton_.onClick.AddListener(goRight);

        reload();
    }

    public virtual void reload()
    {
        // The two ids and the current attack id come from the club lineup in GM, while loadTactics
        // compares against lineup_ from LineupBoard.
        tacticsArr_ = new int[2] { GM.current.playerClub.lineup.coach.attackTactics1, GM.current.playerClub.lineup.coach.attackTactics2 };
        for (int i = 0; i < tacticsArr_.Length; i++)
        {
            if (tacticsArr_[i] == GM.current.playerClub.lineup.tacticsAttackId)
            {
                currentIndx_ = i;
                break;
            }
        }

        loadTactics(GM.current.playerClub.lineup.tacticsAttackId);
    }

    bool tappEnabled = true;
    /// <summary>
    /// Chooses which half of the attack/defend pair loadTactics edits; nothing in this class sets
    /// it to false.
    /// </summary>
    protected bool isAttack_ = true;

    void goLeft()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The sound plays before this check, so a blocked tap still clicks.
        if (!tappEnabled) { return; }
        currentIndx_ -= 1;
        // Wraps around: with two entries, index 0 steps to 1 here, and in goRight index 1 steps to
        // 0.
        if (currentIndx_ < 0) { currentIndx_ = tacticsArr_.Length - 1; }

        loadTactics(tacticsArr_[currentIndx_]);
        checkGuide56();
    }

    void goRight()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (!tappEnabled) { return; }
        currentIndx_ += 1;
        if (currentIndx_ >= tacticsArr_.Length) { currentIndx_ = 0; }

        loadTactics(tacticsArr_[currentIndx_]);
        checkGuide56();
    }

    void checkGuide56()
    {
        GM.current.playerClub.closeGuide(509);
        if (!GM.current.playerClub.needGuide(510))
            CMM.current.ui.show<GuideStep5_10>();
    }

    protected void loadTactics(int tacticsId)
    {
        int nowTacticsId = isAttack_ ? lineup_.tacticsAttackId : lineup_.tacticsDefendId;
        // When the ids differ, the label is set by the save coroutine after it finishes, not here.
        if(tacticsId != nowTacticsId)
        {//阵型改变
            if (isAttack_)
            {
                if (isSaveServer_)
                {
                    // The unchanged half of the pair is passed through, so both ids always travel
                    // together.
                    StartCoroutine(saveToServer(tacticsId, lineup_.tacticsDefendId));
                }
                else
                {
                    StartCoroutine(saveToLocal(tacticsId, lineup_.tacticsDefendId));
                }
            }
            else
            {
                if (isSaveServer_)
                {
                    StartCoroutine(saveToServer(lineup_.tacticsAttackId, tacticsId));
                }
                else
                {
                    StartCoroutine(saveToLocal(lineup_.tacticsAttackId, tacticsId));
                }

            }
        }
        else
        {//阵型没改变
            setTactics(tacticsId);
        }
    }

    void setTactics(int tacticsId)
    {
        Tactics tactics = CCEntityFactory.create<Tactics>(tacticsId);
        text_.text = (tactics.name);
    }

    IEnumerator saveToServer(int tacticsAttackId,int tacticsDefendId)
    {
        tappEnabled = false;
        SetLineupCoachWrapper wrapper = new SetLineupCoachWrapper();
        wrapper.coachId = lineup_.coach.id;
        wrapper.tacticsAttackId = tacticsAttackId;
        wrapper.tacticsDefendId = tacticsDefendId;
        yield return StartCoroutine(wrapper.sync());
        // On error the label and lineup stay as they were and tapping resumes at once.
        if (wrapper.hasServerError) { tappEnabled = true; yield break; }
        wrapper.syncToMemory();

        setTactics(isAttack_ ? tacticsAttackId : tacticsDefendId);

        // Keeps taps blocked for half a second after a successful save.
        yield return new WaitForSeconds(0.5f);
        tappEnabled = true;
    }

    IEnumerator saveToLocal(int tacticsAttackId, int tacticsDefendId)
    {
        tappEnabled = false;
        // Writes straight into lineup_, so the next loadTactics comparison sees the new id.
        lineup_.coachId = lineup_.coach.id;
        lineup_.tacticsAttackId = tacticsAttackId;
        lineup_.tacticsDefendId = tacticsDefendId;

        setTactics(isAttack_ ? tacticsAttackId : tacticsDefendId);
        yield return new WaitForSeconds(0.5f);
        tappEnabled = true;
    }

}
