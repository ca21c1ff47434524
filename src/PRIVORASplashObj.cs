/*
 * Registers itself as the core game manager's splash object and shows, hides or sets the animation
 * speed of its first child, starting hidden.
 */
using UnityEngine;

public class PRIVORASplashObj : MonoBehaviour
{
  private GameObject innerObj_;
  private Animator animator_;

  private void Start()
  {
    PRIVORACoreGameManager.current.splashObj = this;
    // Needs at least one child; toggling the child rather than this object keeps this object
    // active.
    this.innerObj_ = this.transform.GetChild(0).gameObject;
    this.animator_ = this.innerObj_.GetComponent<Animator>();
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
}
