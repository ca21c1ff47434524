using System.Collections;
using UnityEngine;

/// <summary>
/// The phase-change splash that covers the pitch while players are reset. Its animation takes
/// FLY_TIME to cover the screen and as long again to leave it.
/// </summary>
public class SplashObj : MonoBehaviour
{
  private const float FLY_TIME = 0.9f;

  private GameObject innerObj_;
  private Animator animator_;

  private void Start()
  {
    // Registers itself with the game manager so it can show or hide the splash.
    CoreGameManager.current.splashObj = this;
    this.innerObj_ = this.transform.GetChild(0).gameObject;
    this.animator_ = this.innerObj_.GetComponent<Animator>();
    // Starts hidden; child 0 must exist and carry an Animator.
    this.hide();
  }

  public void display()
  {
    this.innerObj_.gameObject.SetActive(true);
  }

  public void hide()
  {
    this.innerObj_.gameObject.SetActive(false);
  }

  public void setAnimatorSpeed(float speed)
  {
    this.animator_.speed = speed;
  }

  /// <summary>
  /// Shows the splash and ends once it covers the screen.
  /// </summary>
  public IEnumerator flyin_FX
  {
    get
    {
      this.display();
      yield return new WaitForSeconds(FLY_TIME);
    }
  }

  /// <summary>
  /// Ends once the splash has left the screen, and hides it.
  /// </summary>
  public IEnumerator flyout_FX
  {
    get
    {
      yield return new WaitForSeconds(FLY_TIME);
      this.hide();
    }
  }
}
