/*
 * A one-shot label shown above a given baller. display is ignored while a run is in progress;
 * otherwise it activates the object and starts i_display. i_display colours the text by team and
 * eases it toward the head position. It then lifts the label for 1.5 s, clears it and hides the
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpotFlyingText : ActiveFlyingText {

    public Baller baller_;

    private bool busy;

    public void display(string text, Team team, Baller baller)
    {
        // Calls that arrive while busy are dropped, not queued.
        if (busy)
            return;

        busy = true;
        gameObject.SetActive(true);

        baller_ = baller; 
        team_ = team;

        StartCoroutine(i_display(text));
    }

    protected override IEnumerator i_display(string text)
    {
        float showTime =  1.5f;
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

            //如果移动过快，通过插值的方法慢慢趋向目标位置
            startPos = Vector3.Slerp(rectTrans_.position, startPos, 0.5f);
            rectTrans_.position = startPos;
        }
        else
        {
            // An empty text skips the rise and goes straight to clearing and hiding.
            showTime = 0;
        }

        // The celebration state ends the rise early.
        while (delta < showTime && CoreGameManager.current.matchState != MatchState.Celebrate)
        {
            delta += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            // The offset grows by one unit per second, e.g. 0.15 + 1.5 = 1.65 above the head when
            // the rise ends.
            Vector3 pos = baller_.headTranform.position + Vector3.up * (0.15f + delta * 1f);
            Vector2 canvasPos = CoreGameManager.current.convertToCanvasPosition(pos);
            Vector3 woldPosFromScreen = CMM.current.ui.getWoldPosFromScreen(canvasPos, rectTrans_);

            rectTrans_.position = woldPosFromScreen;
        }

        text_.text = "";
        busy = false;
        gameObject.SetActive(false);
    }
}
