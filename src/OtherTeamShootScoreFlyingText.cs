/*
 * Shows an animated health-change number above a baller's head. The caller sets bloodChangeType
 * and the two blood values before calling display; the text argument reaches i_display but is not
 * what gets shown. i_display colours the label by change type and counts the number from the
 * original value toward the actual one. Each frame it moves the label along a thrown arc. getText
 * rewrites fontSize as the digit count changes, and busy marks a run in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OtherTeamShootScoreFlyingText : PassiveFlyingText 
{
    public BloodChangeType bloodChangeType;
    public float originalCutBloodValue;
    public float actualCutBloodValue;

    public override void display (string text, Team team)
    {
        StartCoroutine(i_display(text));
    }

    protected override IEnumerator i_display(string text)
    {
        busy = true;

        // Runs 20% longer than the base duration, so 1.2 seconds with the inherited duration of 1.
        float showTime = duration * 1.2f;
        float delta = 0;

        text_.color = getColor(bloodChangeType);
        text_.text = getText(bloodChangeType, originalCutBloodValue, actualCutBloodValue, showTime, delta);
        text_.fontSize = fontSize;

        Vector3 pos = baller_.headTranform.position + Vector3.up * 0;
        Vector2 canvasPos = CoreGameManager.current.convertToCanvasPosition(pos);
        Vector3 startPos = CMM.current.ui.getWoldPosFromScreen(canvasPos, rectTrans_);
        rectTrans_.position = startPos;

        float v = UnityEngine.Random.Range(2f, 3f);
        float uSpeed = UnityEngine.Random.Range(1f, 1.5f) * Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));
         
        // v is a random upward speed, uSpeed a sideways speed of random sign. With acc = -v/0.8,
        // the upward offset v*t + 0.5*acc*t² peaks at 0.8 s and would return to its start height
        // at 1.6 s, after the 1.2 s show time has ended.
        float acc = -v / 0.8f;

        // The loop ends early if the match enters the celebration state.
        while (delta < showTime && CoreGameManager.current.matchState != MatchState.Celebrate)
        {
            delta += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            text_.text = getText(bloodChangeType, originalCutBloodValue, actualCutBloodValue, showTime, delta);
            text_.fontSize = fontSize;
            pos = baller_.headTranform.position + Vector3.up * (0.5f + delta * v + 0.5f * acc * delta * delta) + Vector3.forward * (delta * uSpeed);
            canvasPos = CoreGameManager.current.convertToCanvasPosition(pos);
            Vector3 woldPosFromScreen = CMM.current.ui.getWoldPosFromScreen(canvasPos, rectTrans_);
            // Moves only halfway toward the new target each frame, which smooths sudden jumps.
            woldPosFromScreen = Vector3.Slerp(rectTrans_.position, woldPosFromScreen, 0.5f);
            rectTrans_.position = woldPosFromScreen;
        }

        text_.text = "";
        busy = false;
    }

    private Color getColor(BloodChangeType bloodChangeType)
    {
        Color color;
        // ADD is green and EXTRADECREASE purple; DECREASE and any other value share the same dark
        // red.
        if(bloodChangeType == BloodChangeType.DECREASE)
        {
            color = new Color(178f / 255f, 34f / 255f, 34f / 255f);
        }
        else if (bloodChangeType == BloodChangeType.EXTRADECREASE)
        {
            color = new Color(153f / 255f, 50f / 255f, 204f / 255f);
        }
        else if (bloodChangeType == BloodChangeType.ADD)
        {
            color = Color.green;
        }
        else
        {
            color = new Color(178f / 255f, 34f / 255f, 34f / 255f);
        }
        return color;
    }

    private string getText(BloodChangeType bloodChangeType, float oriValue, float acriValue, float delay, float delta)
    {
        // Counts linearly from oriValue to acriValue over the first half of the show time, then
        // holds acriValue. Example: ori 100 and actual 60 at process 0.25 give 100 - 40*0.25*2 =
        // 80.
        float valueDelta = oriValue - acriValue;

        float displayVal = oriValue;
        float process = (float)(delta  / delay);
        if(process < 0.5f)
        {
            displayVal = oriValue - valueDelta * process * 2;
        }
        else
        {
            displayVal = acriValue;
        }

        // The value is rounded up, then made positive, because extraSymbol supplies the sign.
        displayVal = Mathf.CeilToInt(displayVal);
        displayVal = Mathf.Abs(displayVal);

        // The font grows with the digit count: 80 has 2 digits, giving 2*2 + 12 = 16.
        fontSize = displayVal.ToString().Length * 2 + 12;

         string extraSymbol;
        if (bloodChangeType == BloodChangeType.ADD)
        {
            extraSymbol = "+";
        }
        else
        {
            extraSymbol = "-";
        }
        return extraSymbol + displayVal;
    }

    private int fontSize = 14;
}
