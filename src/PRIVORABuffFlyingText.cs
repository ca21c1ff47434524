/*
 * Floats buff text above a player's head for 80% of the inherited duration, coloured and marked
 * according to whether the buff is a minus one. The coroutine sets busy while it runs, places the
 * text at the head's projected canvas position, then each frame raises the target point and eases
 * toward it. An empty text skips the animation and only clears the marks and text. The float also
 * ends early when the match enters Celebrate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABuffFlyingText : PRIVORAPassiveFlyingText
{
    public DFCBUFFWrapper buffWrapper;

    [SerializeField]
    protected Image addMark;
    [SerializeField]
    protected Image decMark;

    protected override IEnumerator i_display(string text)
    {
        busy = true;
        // For example, a base duration of 2 gives a float of 1.6 seconds.
        var arg0 = 0.8f * this.duration;

        float duration = arg0;

        if (!string.IsNullOrEmpty(text))
        {
            text_.text = text;
            Vector3 headPos = baller_.headTranform.position + Vector3.up * 0.05f + Vector3.forward * 0.5f;
            Vector3 headCanvasPos = PRIVORACoreGameManager.current.convertToCanvasPosition(headPos);
            Vector3 worldPos = CMM.current.ui.getWoldPosFromScreen(headCanvasPos, rectTrans_);
            rectTrans_.position = worldPos;

            // Without a buffWrapper the colour and marks keep whatever state they had before.
            if (buffWrapper != null)
            {
                if (!buffWrapper.buff.isMinus)
                {
                    text_.color = teamAColor;
                    addMark.gameObject.SetActive(true);
                    decMark.gameObject.SetActive(false);
                }
                else
                {
                    text_.color = teamBColor;
                    addMark.gameObject.SetActive(false);
                    decMark.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            duration = 0;
        }


        var arg1 = 0f;
        float elapsedTime = arg1;
        while (elapsedTime < duration && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            elapsedTime += CMM.current.deltaTime;

            yield return new WaitForEndOfFrame();

            // The target rises 1 unit per second of elapsed time, and the Slerp at 0.5 moves the
            // text halfway there each frame to smooth out jumps.
            Vector3 headPos = baller_.headTranform.position + Vector3.up * (0.05f + elapsedTime * 1f) + Vector3.forward * 0.5f;
            Vector3 headCanvasPos = PRIVORACoreGameManager.current.convertToCanvasPosition(headPos);
            Vector3 worldPos = CMM.current.ui.getWoldPosFromScreen(headCanvasPos, rectTrans_);
            worldPos = Vector3.Slerp(rectTrans_.position, worldPos, 0.5f);
            rectTrans_.position = worldPos;
        }

        addMark.gameObject.SetActive(false);
        decMark.gameObject.SetActive(false);
        text_.text = "";
        busy = false;
    }
}
