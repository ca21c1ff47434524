/*
 * Checks a pointer position, in the parent rect's local space, against fixed edge limits and calls
 * stopAutoScroll when it lies inside them; Start caches the rects only after the player club
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;

public class PrepCardConent : MonoBehaviour
{
  public RectTransform rectTrans_;
  private RectTransform rectTransParent_;
  private float rightLimit_ = 240f;
  private float leftLimit_ = -240f;
  private float topLimit_ = 70f;
  private const float MoveDeltaOrigin = 0.005f;
  private const float MoveDeltaDistance = 40f;

  private IEnumerator Start()
  {
    // Polls once per frame until the club is set, so tryAutoScroll needs Start to have finished
    // first.
    while (GM.current.playerClub == null)
      yield return (object) new WaitForEndOfFrame();
    this.rectTrans_ = this.transform as RectTransform;
    this.rectTransParent_ = this.rectTrans_.parent as RectTransform;
  }

  public void stopAutoScroll()
  {
  }

  public void tryAutoScroll(PointerEventData data)
  {
    Vector2 localPoint;
    if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransParent_, data.position, data.pressEventCamera, out localPoint))
    {
      // && binds before ||, so (0, 50) stops because x is within ±240, while (300, 50) does not
      // stop.
      if ((double) localPoint.y >= (double) this.topLimit_ || (double) localPoint.x <= (double) this.rightLimit_ && (double) localPoint.x >= (double) this.leftLimit_)
        this.stopAutoScroll();
    }
    else
      this.stopAutoScroll();
  }
}
