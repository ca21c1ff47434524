/*
 * Shows a team-tinted popup with a line of text and a baller name, then hides it after 1.667
 * seconds through Invoke. disPlayExtend stores the name and must run before display, which puts
 * the name in one team label and clears the other. display also anchors the popup near the
 * top-left or top-right of its parent. stopDisplay cancels the pending timer, raises stop and
 * deactivates the object. The i_display coroutine slides the text in and out with move actions and
 * checks stop each frame so it can end early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActiveFlyingText : MonoBehaviour {
  [SerializeField]
  protected Text text_;
  [SerializeField]
  private Text teamABallerNameText_;
  [SerializeField]
  private Text teamBBallerNameText_;

  protected Team team_;
  protected RectTransform rectTrans_;
  private string ballerName;

  /// <summary>
  /// display clears this and stopDisplay sets it; the i_display loop checks it every frame to end
  /// before its 2 s run is over.
  /// </summary>
  protected bool stop;
  protected Color teamAColor= new Color(0,1,0,1);
  /// <summary>
  /// 255/255f is 1, so team B uses pure red; team A uses pure green.
  /// </summary>
  protected Color teamBColor = new Color(255/255f, 0/255f, 0/255f, 1);

  protected virtual void Awake() {
    rectTrans_ = transform as RectTransform;
  }

  public virtual void disPlayExtend(string name) {
    ballerName = name;
  }

  public virtual void display(string text, Team team) {
    team_ = team;
    stop = false;
    gameObject.SetActive(true);
    // Last sibling is drawn above the other children of the same parent.
    transform.SetAsLastSibling();

    //坐标系变了后设置componse的UI位置
    if(team_ == CoreGameManager.current.teamB) {
      teamBBallerNameText_.color = teamBColor;
      teamBBallerNameText_.text = ballerName;
      teamABallerNameText_.text = "";
    } else {
      teamABallerNameText_.color = teamAColor;
      teamABallerNameText_.text = ballerName;
      teamBBallerNameText_.text = "";
    }

    text_.text = text;
    if(team_ == CoreGameManager.current.teamB) {
      // Each call sets one axis: 110 in from the top with height 100, then 180 in from the right
      // (or left below) with width 100.
      rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 110, 100);
      rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 180, 100);
    } else {
      rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 110, 100);
      rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 180, 100);
    }
    // If display runs again before this fires, a second call is queued; whichever fires first runs
    // stopDisplay, whose CancelInvoke drops the rest.
    Invoke("stopDisplay", 1.667f);
  }

  public virtual void stopDisplay() {
    CancelInvoke("stopDisplay");
    stop = true;
    gameObject.SetActive(false);
  }

  protected virtual IEnumerator i_display(string text) {
    if(!string.IsNullOrEmpty(text)) {
      //设置颜色
      if(team_ == CoreGameManager.current.teamB) {
        text_.color = teamBColor;
      } else {
        text_.color = teamAColor;
      }

      text_.text = text;
      var txtRt = text_.transform as RectTransform;

      //保证UI永远在屏幕外
      var parent = text_.transform.parent.parent as RectTransform;
      // Pushes the grandparent to x = -460 before the text animation starts on the next frame.
      parent.anchoredPosition = new Vector2(-460, parent.anchoredPosition.y);
      yield return new WaitForEndOfFrame();
      float motionTime = .5f;
      float waitingTime = 1f;
      float retreatTime = .5f;
      // Runs in sequence: move to x 100 over 0.5 s, hold 1 s, move to x -100 over 0.5 s, keeping
      // the current y.
      txtRt.runActions(new CCFiniteTimeAction[] { 
        new CCMoveToAP(new Vector2(100, txtRt.anchoredPosition.y), motionTime), 
        new CCDelayTime(waitingTime), 
        new CCMoveToAP(new Vector2(-100, txtRt.anchoredPosition.y), retreatTime) });

      float process = 0;
      // 0.5 + 1 + 0.5 = 2 s; the loop adds GM.current.deltaTime per frame until that sum is
      // reached.
      float duration = motionTime + waitingTime + retreatTime;
      while(process < duration && !stop) {
        yield return new WaitForEndOfFrame();
        process += GM.current.deltaTime;
      }
      gameObject.SetActive(false);
      txtRt = null;
    }
  }
}
