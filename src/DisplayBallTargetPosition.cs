/*
 * Starts this object hidden below the field, then each LateUpdate moves it onto the manager's test
 * position unless its x is NaN.
 */
using UnityEngine;

public class DisplayBallTargetPosition : MonoBehaviour
{
    Vector3 youCannotSeeMePos_ = new Vector3(0, -100, 0);
    // Use this for initialization
    void Start()
    {
        transform.position = youCannotSeeMePos_;
    }

    void LateUpdate()
    {
        if (!float.IsNaN(CoreGameManager.current.testPos.x))
            this.transform.position = CoreGameManager.current.testPos;
    }
}
