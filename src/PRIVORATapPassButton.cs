/*
 * Pass button that plays the tap-pass sound and, on click, restarts its effect, moves the AI
 * joystick manager to this button's exeState, then waits for the end of the frame.
 */
using System.Collections;
using UnityEngine;

public class PRIVORATapPassButton : PRIVORAJoystickButton
{
  protected override string getMusic()
  {
    return "Audio/passTap";
  }

  protected override bool CanClick()
  {
    return base.CanClick();
  }

  protected override IEnumerator SyncClick()
  {
    PRIVORATapPassButton privoraTapPassButton = this;
    // Turning the effect off and on again replays it even if it is already showing.
    privoraTapPassButton.buttonFx_.gameObject.SetActive(false);
    privoraTapPassButton.buttonFx_.gameObject.SetActive(true);
    PRIVORACoreGameManager.current.aiJoystickManager.changeState(privoraTapPassButton.exeState);
    yield return (object) new WaitForEndOfFrame();
  }
}
