/*
 * Parks the object 100 units below the origin at start, and disables the component in the
 * "runasclient" state.
 */
using UnityEngine;

public class BallPlacement : MonoBehaviour
{
    private Vector3 youCannotSeeMePos_ = new Vector3(0, -100, 0);

    void Start()
    {
        if (GM.current.playerClub.pvpState == "runasclient")
        { this.enabled = false; }
            transform.position = youCannotSeeMePos_;
    }

    void LateUpdate()
    {
    }
}
