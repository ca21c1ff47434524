/*
 * Shows a single floating text above a given baller for 1.5 seconds, then hides itself. There is
 * no queue: display ignores calls while busy, so a text sent during another one is lost. i_display
 * colors the text by team, eases it toward the head position, then lifts it with the baller until
 * time runs out or the match enters Celebrate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASpotFlyingText : PRIVORAActiveFlyingText
{
    public PRIVORABaller   baller_;
    bool busy = false;

    public void display(string text, PRIVORATeam team, PRIVORABaller baller)
    {
        if (busy)
        {
            return;
        }

        busy = true;

        gameObject.SetActive(true);
        baller_ = baller;
        team_ = team;

        StartCoroutine(i_display(text));
    }



    protected override IEnumerator i_display(string text)
    {
        float wt = 1.5f;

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
            woldPos = Vector3.Slerp(rectTrans_.position, woldPos, 0.5f);
            rectTrans_.position = woldPos;
        }
        else
        {
            // With no text the loop never yields, so the coroutine runs to its end and hides the
            // object inside the display call.
            wt = 0;
        }


        float timer = 0;

        while (timer < wt
            && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            timer += CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            Vector3 wpos = baller_.headTranform.position + Vector3.up * (0.15f + timer * 1);
            Vector3 npos = PRIVORACoreGameManager.current.convertToCanvasPosition(wpos);
            Vector3 woldPos = CMM.current.ui.getWoldPosFromScreen(npos, rectTrans_);
            rectTrans_.position = woldPos;
        }

        text_.text = "";

        busy = false;
        // busy is cleared before hiding so that the next display call can show a new text.
        gameObject.SetActive(false);
    }

}
