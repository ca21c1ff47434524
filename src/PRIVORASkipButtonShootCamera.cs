/*
 * Registers a click listener in Start so the serialized button calls forceCloseShootCamera on the
 * core game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASkipButtonShootCamera : MonoBehaviour
{
  [SerializeField]
  private Button button_;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    PRIVORACoreGameManager.current.forceCloseShootCamera();
  }
}
