/*
 * A floating label over a baller that queues its texts. display activates the object, enqueues the
 * text and adds 0.8 s to hideTime. Each Update, when not busy, starts a coroutine that takes the
 * next queued text and runs i_display. i_display places the label above the head and lifts it for
 * 0.8 s. When hideTime runs down to zero, the object deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PassiveFlyingText : ActiveFlyingText {
    
    protected bool busy;

    [HideInInspector]
    public Baller baller_;

    [SerializeField]
    protected Image skillIcon_;

    protected CCFlyingTextManager<string> flyingTexts = new CCFlyingTextManager<string>();

    protected float duration = 1f;

    public float hideTime;

    protected override void Awake()
    {
        base.Awake();

        hideTime = 0;
        busy = false;
    }

    void Update()
    {
        // busy is set inside i_display before its first yield, so one text plays at a time and
        // texts arriving meanwhile wait in flyingTexts.
        if (flyingTexts.count > 0 && busy == false)
        {
            loadTexts();
        }

        // hideTime grows by 0.8 s per display call and counts down here; at zero the label hides
        // and stop is set.
        if (hideTime <= 0)
        {
            hideTime = 0;
            busy = false;
            stop = true;

            gameObject.SetActive(false);
        }
        else
        { 
            hideTime -= GM.current.deltaTime;
        }
   }

    void loadTexts()
    {
        StartCoroutine(loadText());
    }

    IEnumerator loadText()
    {
        string text = flyingTexts.next();

        // A text dequeued while baller_ is null is dropped without being shown.
        if(text != null && baller_ != null)
        {
            yield return StartCoroutine(i_display(text));
        }
    }

    public override void display(string text, Team team)
    {
        gameObject.SetActive(true);
        team_ = team;

        flyingTexts.add(text);
        hideTime += 0.8f;
    }


    protected override IEnumerator i_display(string text)
    {
        busy = true;

        float showTime = duration * 0.8f;
        float delta = 0;

        if (!string.IsNullOrEmpty(text))
        {
            if (team_ == CoreGameManager.current.teamB)
            {
                text_.color = teamBColor;
            }
            else
            {
                text_.color = teamAColor;
            }

            text_.text = text;
            Vector3 pos = baller_.headTranform.position + Vector3.up * 0.15f;
            Vector2 canvasPos = CoreGameManager.current.convertToCanvasPosition(pos);

            Vector3 startPos = CMM.current.ui.getWoldPosFromScreen(canvasPos, rectTrans_);

            startPos = Vector3.Slerp(rectTrans_.position, startPos, 0.5f);
            rectTrans_.position = startPos;
        }
        else
        {
            // An empty text skips the animation loop and only clears the label.
            showTime = 0;
        }

        while (delta < showTime && CoreGameManager.current.matchState != MatchState.Celebrate)
        {
            delta += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            // The label rises one unit per second above the starting head offset.
            Vector3 pos = baller_.headTranform.position + Vector3.up * (0.15f + delta * 1f);
            Vector2 canvasPos = CoreGameManager.current.convertToCanvasPosition(pos);
            Vector3 woldPosFromScreen = CMM.current.ui.getWoldPosFromScreen(canvasPos, rectTrans_);

            rectTrans_.position = woldPosFromScreen;
        }

        text_.text = "";
        busy = false;
    }
}
