/*
 * A skip button whose click, hooked up in Start, calls the core game manager's
 * closeHeadShootCamera directly, holding no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipButtonHeadShootCamera : MonoBehaviour
{
  [SerializeField]
  private Button button_;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    // Ends the header replay camera early.
    CoreGameManager.current.closeHeadShootCamera();
  }
}
