/*
 * Handles the celebration skip button: a click raises a flag on the core game manager and plays
 * the hit-button sound, and the serialized text, transform and camera fields go unused here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASkipCelebrateButton : MonoBehaviour
{
  [SerializeField]
  private Button button_;
  [SerializeField]
  private Text ballerName_;
  [SerializeField]
  private Text goalText_;
  [SerializeField]
  private RectTransform topRectTrans_;
  [SerializeField]
  private RectTransform bottomRectTrans_;
  [SerializeField]
  private PRIVORACelebrateCameraController celebrateCameraController_;
  public bool isExe;

  private void Start()
  {
    this.button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
  }

  private void click()
  {
    // Only a flag is set; nothing in this handler ends the celebration itself.
    PRIVORACoreGameManager.current.clickSkipCelebrateButton = true;
    CMM.current.playSoundEffect("Audio/hitButton");
  }
}
