/*
 * Shows one answer choice and, on click, marks it right or wrong, then calls the parent
 * PRIVORAAnswerBoard's setMask. It reports the result to the server and, if that succeeds, asks
 * the board for the next question through getAnswerNew. loadDate must run before any click, since
 * click compares answer_.solution with the index_ stored there. On a wrong pick the board's
 * setTrueFx is also called with the correct index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One answer button of a quiz board. Reveals right or wrong on click and leaves the lock-out to
/// the parent PRIVORAAnswerBoard.
/// </summary>
public class PRIVORAAnswerItem : MonoBehaviour
{
    [SerializeField]
    Text answerText_;
    [SerializeField]
    protected Image yesImage_;
    [SerializeField]
    protected Image noImage_;
    [SerializeField]
    protected Button item_;
    [SerializeField]
    GameObject fx_;

    PRIVORAAnswer answer_;
    int index_;

    PRIVORAAnswerType answerType_;

    void Start()
    {
        item_.onClick.AddListener(click);
        yesImage_.gameObject.SetActive(false);
        noImage_.gameObject.SetActive(false);
        fx_.gameObject.SetActive(false);
    }

    void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        int isRight = 0;
        // index_ is the 1-based position set in loadDate (1 = A to 4 = D), so it matches solution
        // only when this item is the right answer.
        if (answer_.solution == index_)
        {
            isRight = 1;
            yesImage_.gameObject.SetActive(true);
            noImage_.gameObject.SetActive(false);
        }
        else
        {
            yesImage_.gameObject.SetActive(false);
            noImage_.gameObject.SetActive(true);

            // A wrong pick tells the board which index is correct, so that item can be marked as
            // well.
            GetComponentInParent<PRIVORAAnswerBoard>().setTrueFx(answer_.solution);

        }
        StartCoroutine(setAnswer(isRight));
    }

    /// <summary>
    /// Sends an int flag (1 right, 0 wrong) with the question type. On a server error it stops
    /// without storing the result or loading the next question, so the board stays as setMask left
    /// it.
    /// </summary>
    IEnumerator setAnswer(int isRight)
    {
        GetComponentInParent<PRIVORAAnswerBoard>().setMask();
        PRIVORASetAnswerWrapper wrapper = new PRIVORASetAnswerWrapper();
        wrapper.type = (int)answerType_;
        wrapper.right = isRight;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // The result is stored and a frame passes before the board loads the next question.
        yield return new WaitForEndOfFrame();
        GetComponentInParent<PRIVORAAnswerBoard>().getAnswerNew();
    }

    public void showFx()
    {
        fx_.gameObject.SetActive(true);
    }

    /// <summary>
    /// index picks which result field is shown and which letter goes before it; for example, index
    /// 2 with result2 "Paris" shows "B.Paris". An index outside 1 to 4 leaves the text empty and
    /// hides the item, but an empty result still gives "B." and the item stays visible.
    /// </summary>
    public void loadDate(PRIVORAAnswer answer, int index, PRIVORAAnswerType answerType)
    {
        answer_ = answer;
        index_ = index;
        answerType_ = answerType;
        string answerStr = "";
        if (index == 1)
        {
            answerStr = string.Format("A.{0}", answer.result1);
        }
        else if (index == 2)
        {
            answerStr = string.Format("B.{0}", answer.result2);
        }
        else if (index == 3)
        {
            answerStr = string.Format("C.{0}", answer.result3);
        }
        else if (index == 4)
        {
            answerStr = string.Format("D.{0}", answer.result4);
        }
        answerText_.text = answerStr;

        if (answerStr == "")
        {
            gameObject.SetActive(false);
        }
    }

}
