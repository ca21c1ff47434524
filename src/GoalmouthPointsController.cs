/*
 * Holds inspector-set reference transforms: four points for each goalmouth and an upper and lower
 * corner on each side. Each one is returned as stored by its own getter, so an unassigned slot
 * returns null. Awake registers the instance on CoreGameManager.current. That manager must
 * therefore exist before this object wakes, and a later instance replaces the earlier one.
 */
using UnityEngine;

public class GoalmouthPointsController : MonoBehaviour {
  [SerializeField]
  private Transform leftMouthPoint1;
  [SerializeField]
  private Transform leftMouthPoint2;
  [SerializeField]
  private Transform leftMouthPoint3;
  [SerializeField]
  private Transform leftMouthPoint4;

  [SerializeField]
  private Transform rightMouthPoint1;
  [SerializeField]
  private Transform rightMouthPoint2;
  [SerializeField]
  private Transform rightMouthPoint3;
  [SerializeField]
  private Transform rightMouthPoint4;

  [SerializeField]
  private Transform leftCornerUP;
  [SerializeField]
  private Transform leftCornerBottom;

  [SerializeField]
  private Transform rightCornerUP;
  [SerializeField]
  private Transform rightCornerBottom;

  private void Awake() {
    CoreGameManager.current.goalmouthPointsController = this;
  }
  
  public Transform getLeftMouthPoint1() {
    return leftMouthPoint1;
  }
  
  public Transform getLeftMouthPoint2() {
    return leftMouthPoint2;
  }
  
  public Transform getLeftMouthPoint3() {
    return leftMouthPoint3;
  }
  
  public Transform getLeftMouthPoint4() {
    return leftMouthPoint4;
  }
  
  
  public Transform getRightMouthPoint1() {
    return rightMouthPoint1;
  }
  
  public Transform getRightMouthPoint2() {
    return rightMouthPoint2;
  }
  
  public Transform getRightMouthPoint3() {
    return rightMouthPoint3;
  }
  
  public Transform getRightMouthPoint4() {
    return rightMouthPoint4;
  }
  
  public Transform getLeftCornerUP() {
    return leftCornerUP;
  }
  
  public Transform getLeftCornerBottom() {
    return leftCornerBottom;
  }
  
  public Transform getRightCornerUP() {
    return rightCornerUP;
  }
  
  public Transform getRightCornerBottom() {
    return rightCornerBottom;
  }
}
