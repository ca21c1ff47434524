/*
 * A skip button whose Start hooks its click to forceCloseShootCamera on the core game manager; it
 * keeps no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipButtonShootCamera : MonoBehaviour
{
  [SerializeField]
  private Button button_;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    // Forces the shot camera shut.
    CoreGameManager.current.forceCloseShootCamera();
  }
}
