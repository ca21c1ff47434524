/*
 * Floats a buff label above a baller's head. The coroutine turns a point just above and in front
 * of the head into a canvas position, sets the colour and the plus or minus mark from buffWrapper,
 * then raises the label each frame for 0.8 of duration. busy stays true while it runs. The loop
 * ends early once the match enters Celebrate, and the marks and text are cleared at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BuffFlyingText : PassiveFlyingText
{
    public BUFFWrapper buffWrapper;

    [SerializeField]
    protected Image addMark;
    [SerializeField]
    protected Image decMark;
    protected override IEnumerator i_display(string text)
    {
        busy = true;
        // With a duration of 2 the label shows for 1.6 s.
        var DisplayTime = 0.8f * duration;
        if (!string.IsNullOrEmpty(text))
        {
            text_.text = text; 
            var worldPos = baller_.headTranform.position + Vector3.up * 0.05f + Vector3.forward * 0.5f;
            Vector3 pos = CoreGameManager.current.convertToCanvasPosition(worldPos);
            Vector3 convertPos = CMM.current.ui.getWoldPosFromScreen(pos, rectTrans_);
            rectTrans_.position = convertPos;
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
            // Empty text skips the loop but still clears the marks and resets busy.
            DisplayTime = 0;
        }
        float progress = 0;
        while (progress < DisplayTime && CoreGameManager.current.matchState != MatchState.Celebrate)
        {
            progress += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            // The height grows with elapsed time: 0.5 s in, the point is 0.55 above the head.
            var worldPos = baller_.headTranform.position + Vector3.up * (0.05f+progress* 1f) + Vector3.forward * 0.5f;
            Vector3 pos = CoreGameManager.current.convertToCanvasPosition(worldPos);
            Vector3 convertPos = CMM.current.ui.getWoldPosFromScreen(pos, rectTrans_);
            // Moving halfway from the current position to the target each frame smooths the
            // motion.
            convertPos = Vector3.Slerp(rectTrans_.position, convertPos, 0.5f);
            rectTrans_.position = convertPos;
        }
        addMark.gameObject.SetActive(false);
        decMark.gameObject.SetActive(false);
        text_.text = "";
        busy = false;
    }
}
