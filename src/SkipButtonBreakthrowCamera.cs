/*
 * A skip button: Start hooks its click to one call, the core game manager's closeBreakthrowCamera,
 * with no checks or state of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipButtonBreakthrowCamera : MonoBehaviour
{
  [SerializeField]
  private Button button_;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    // Closes the breakthrough replay camera.
    CoreGameManager.current.closeBreakthrowCamera();
  }
}
