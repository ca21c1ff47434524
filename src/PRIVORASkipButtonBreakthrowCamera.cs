/*
 * Wires the serialized button so a click calls closeBreakthrowCamera on the core game manager, and
 * lets other code move the button out of view and back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASkipButtonBreakthrowCamera : MonoBehaviour
{
  [SerializeField]
  private Button button_;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    PRIVORACoreGameManager.current.closeBreakthrowCamera();
  }

  public void hideButton()
  {
    // Adds 500 units upward to the current position, so repeated calls keep moving it further;
    // resumeButton sets the position to zero instead of undoing one shift.
    this.button_.transform.localPosition += new Vector3(0.0f, 500f, 0.0f);
  }

  public void resumeButton()
  {
    this.button_.transform.localPosition = Vector3.zero;
  }
}
