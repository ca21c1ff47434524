/*
 * Pops a health-change number off a player's head that counts from the original value to the
 * actual value while it arcs upward and sideways. display starts the coroutine, which sets busy
 * and runs for 1.2 times the inherited duration unless the match enters Celebrate. getColor picks
 * the colour by change type, and getText builds the signed number and resizes the font to fit its
 * digits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOtherTeamShootScoreFlyingText : PRIVORAPassiveFlyingText
{
    public  PRIVORABloodChangeType bloodChangeType = PRIVORABloodChangeType.DECREASE;
    public float originalCutBloodValue = 0;
    public float actualCutBloodValue = 0;
    public override void display(string text, PRIVORATeam team)
    {
        StartCoroutine(i_display(text));
    }

    protected override IEnumerator i_display(string text)
    {
        busy = true;

        var arg0 = 1.2f * this.duration;
        float delayTime = arg0;

        var arg1 = 0f;
        float elapsedTime = arg1;

        text_.color = getColor(bloodChangeType);
        text_.text = getText(bloodChangeType, originalCutBloodValue, actualCutBloodValue, delayTime, elapsedTime);
        // This must follow getText, which is what updates fontSize.
        text_.fontSize = fontSize;

        Vector3 headPos = baller_.headTranform.position + Vector3.up *0;
        Vector3 headCanvasPos = PRIVORACoreGameManager.current.convertToCanvasPosition(headPos);
        Vector3 worldPos = CMM.current.ui.getWoldPosFromScreen(headCanvasPos, rectTrans_);
        rectTrans_.position = worldPos;

        // v0 is a random launch speed and rotationXZ a random sideways drift per second, with a
        // random sign; g = -v0/0.8 makes the vertical arc peak at 0.8 seconds, where v0 + g·t = 0.
        float v0 = Random.Range(2f, 3f);
        float rotationXZ = Random.Range(1f, 1.5f) * Mathf.Sign(Random.Range(-1f, 1f));
        float g = -v0 / 0.8f;
        while (elapsedTime < delayTime && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            elapsedTime += CMM.current.deltaTime;

            yield return new WaitForEndOfFrame();


            text_.text = getText(bloodChangeType, originalCutBloodValue, actualCutBloodValue, delayTime, elapsedTime);
            text_.fontSize = fontSize;

            // Height follows a projectile curve that starts 0.5 above the head; for example, v0 =
            // 2.4 gives g = -3 and a peak of 0.5 + 1.92 - 0.96 = 1.46 at t = 0.8.
            Vector3 headPos3 = baller_.headTranform.position + Vector3.up * (0.5f + elapsedTime * v0 + 0.5f * g * elapsedTime * elapsedTime) + Vector3.forward * (elapsedTime * rotationXZ);

            Vector3 headCanvasPos3 = PRIVORACoreGameManager.current.convertToCanvasPosition(headPos3);
            Vector3 worldPos3 = CMM.current.ui.getWoldPosFromScreen(headCanvasPos3, rectTrans_);
            worldPos3 = Vector3.Slerp(rectTrans_.position, worldPos3, 0.5f);
            rectTrans_.position = worldPos3;
        }

        text_.text = "";
        busy = false;
    }

    private Color getColor(PRIVORABloodChangeType bloodChangeType)
    {
        var arg0 = new Color(178f / 255f, 34f / 255f, 34f / 255f, 255f / 255f);
        var arg1 = new Color(153/255f, 50/255f, 204/255f, 255/255f);
        var arg2 = new Color(0 / 255f, 255 / 255f, 0 / 255f, 255 / 255f);
        var arg3 = new Color(178f / 255f, 34f / 255f, 34f / 255f, 255f / 255f);
        Color color;

        if (bloodChangeType == PRIVORABloodChangeType.DECREASE)
        {
            color = arg0;
        }
        else if (bloodChangeType == PRIVORABloodChangeType.EXTRADECREASE)
        {
            color = arg1;
        }
        else if (bloodChangeType == PRIVORABloodChangeType.ADD)
        {
            color = arg2;
        }
        else
        {
            color = arg3;
        }
        return color;
    }
    int fontSize = 14;
    private string getText(PRIVORABloodChangeType bloodChangeType, float oriValue, float acriValue, float delay, float delta)
    {
        var arg0 = oriValue - acriValue;
        float changeValue = arg0;

        var arg1 = oriValue;
        float text = arg1;

        // Over the first half of the run the shown value moves linearly from oriValue to
        // acriValue, then holds at acriValue. Example: going from 100 to 60 with delay 2, at delta
        // 0.5 the ratio is 0.25 and the value is 100 - 40·0.5 = 80.
        var arg2 = (float)delta / delay;
        float deltaTimePercentage = arg2;
        if (deltaTimePercentage < 0.5f)
        {
            var arg3 = oriValue - changeValue * deltaTimePercentage * 2f;
            text = arg3;
        }
        else
        {
            text = acriValue;
        }

        // The value is rounded up and then made positive, since the prefix carries the sign; for
        // example, -12.3 becomes -12 and then 12.
        var arg5 = Mathf.CeilToInt(text);
        text = arg5;
        var arg4 = Mathf.Abs(text);
        text = arg4;
        // The font grows 2 points per character, so 80 gives size 16 and 100 gives size 18.
        fontSize = text.ToString().Length * 2 + 12;
        string str;
        if (bloodChangeType == PRIVORABloodChangeType.ADD)
        {
            str = "+";
        }
        else
        {
            str = "-";
        }
        return str + text;

    }

}
