/*
 * Parks its object far below the scene on start, and disables the component when the club's pvp
 * state reads runasclient.
 */
using UnityEngine;

public class PRIVORABallPlacement : MonoBehaviour
{
    /// <summary>
    /// 较远的位置
    /// </summary>
    Vector3 youCannotSeeMePos_ = new Vector3(0, -100, 0);

    // Use this for initialization
    void Start()
    {
        if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")
        {
            this.enabled = false;
        }
        transform.position = youCannotSeeMePos_;
    }

    void LateUpdate()
    {
    }
}
