/*
 * Shows floating texts above a baller's head, one at a time, from a queue. display activates the
 * object, enqueues the text and adds 0.8 seconds to hideTime. Update starts i_display for the next
 * queued text whenever busy is clear, and counts hideTime down with the game's deltaTime until it
 * reaches zero and hides the object. PRIVORAFlyingTextManager wraps a Queue with reads that return
 * a default value when it is empty, plus an optional size cap.
 */
using UniLinq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPassiveFlyingText : PRIVORAActiveFlyingText {

    /// <summary>
    /// display uses add rather than addLimit, so this queue has no cap.
    /// </summary>
    protected PRIVORAFlyingTextManager<string> flyingTexts = new PRIVORAFlyingTextManager<string>();
    protected float duration = 1;
    protected bool busy = false;

    [HideInInspector]
    public PRIVORABaller    baller_;
    [SerializeField]
    protected Image     skillIcon_;

    public float hideTime;

    protected override void Awake()
    {
        base.Awake();

        hideTime = 0;
        busy = false;
    }

    void Update()
    {
        if ( flyingTexts.count > 0 && !busy)
        {
            loadTexts();
        }


        // Three display calls in a row give hideTime 2.4 s, enough for three 0.8 s messages in
        // turn; once it runs out the object hides even if texts are still queued.
        if (hideTime <= 0)
        {
            hideTime = 0;
            busy = false;
            stop = true;//如果直接中断动画，会导致busy一直为true
            gameObject.SetActive(false);
            return;
        }

        hideTime -= CMM.current.deltaTime;
    }

    private void loadTexts()
    {
        StartCoroutine(loadText());
    }

    private IEnumerator loadText()
    {
        string text = flyingTexts.next();

        // If the text is null or no baller is set, the text is dropped and busy stays false, so
        // Update takes the next one on a later frame.
        if (text != null && baller_ != null)
        {
            yield return StartCoroutine(i_display(text));
        }
    }

    public override void display(string text, PRIVORATeam team)
    {
        gameObject.SetActive(true);
        team_ = team;

        flyingTexts.add(text);

        hideTime += 0.8f;
    }

    protected override IEnumerator i_display(string text)
    {

        busy = true;
        float tick = 0.8f * duration;

        if (!string.IsNullOrEmpty(text))
        {
            if (team_ == PRIVORACoreGameManager.current.teamB)
            {
                text_.color = teamBColor;
            }
            else
            {
                text_.color = teamAColor;
            }

            text_.text = text;

            Vector3 wpos = baller_.headTranform.position + Vector3.up * 0.15f;
            Vector3 npos = PRIVORACoreGameManager.current.convertToCanvasPosition(wpos);
            Vector3 woldPos = CMM.current.ui.getWoldPosFromScreen(npos, rectTrans_);
            // The first frame moves only halfway from the previous position toward the head,
            // smoothing the jump between consecutive texts.
            woldPos = Vector3.Slerp(rectTrans_.position, woldPos, 0.5f);
            rectTrans_.position = woldPos;
        }
        else
        {
            tick = 0;
        }

        float timer = 0;

        while (timer < tick
            && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            timer += CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            // The text rises one world unit per second of timer above the 0.15 offset and is
            // projected again each frame, so it follows the moving baller.
            Vector3 wpos = baller_.headTranform.position + Vector3.up * (0.15f + timer * 1);
            Vector3 npos = PRIVORACoreGameManager.current.convertToCanvasPosition(wpos);
            Vector3 woldPos = CMM.current.ui.getWoldPosFromScreen(npos, rectTrans_);
            rectTrans_.position = woldPos;
        }

        text_.text = "";

        busy = false;
    }

}

/// <summary>
/// 用队列管理字符
/// </summary>
public class PRIVORAFlyingTextManager<T>
{
    public int limit { get; private set; }

    Queue<T> quene_ = new Queue<T>();

    public PRIVORAFlyingTextManager()
    {
        limit = 10;
        clear();
    }

    private void clear()
    {
        quene_.Clear();
    }

    public void add(T t)
    {
        quene_.Enqueue(t);
    }

    public void addLimit(T t)
    {
        quene_.Enqueue(t);
        // Enqueuing first and then dropping the oldest keeps the count at or below limit: an
        // eleventh item evicts the first.
        if (quene_.Count > limit)
        {
            quene_.Dequeue();
        }
    }

    public int count { get { return quene_.Count; } }


    public T next()
    {
        if (quene_.Count == 0)
        {
            // next, last and first all return default(T) on an empty queue, which for string is
            // null.
            return default(T);
        }

        return quene_.Dequeue();
    }

    public T last()
    {
        if (quene_.Count == 0)
        {
            return default(T);
        }

        return quene_.Last<T>();
    }

    public T first()
    {
        if (quene_.Count == 0)
        {
            return default(T);
        }

        return quene_.First<T>();
    }

    public T[] toArray()
    {
        return quene_.ToArray();
    }
}
