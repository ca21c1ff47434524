/*
 * Each frame during normal match play, flattens any x or z tilt beyond 8 degrees and keeps only
 * the yaw.
 */
using UnityEngine;

public class PRIVORACorrectBallerRotation : MonoBehaviour
{
    private Transform trans_;
    // Start is called before the first frame update
    void Start()
    {
        trans_ = transform;
    }

    void Update()
    {
        correct();
    }

    private void correct()
    {
        if (PRIVORACoreGameManager.current == null || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
        {
            return;
        }
        // Euler angles read back in the range 0 to 360, so a tilt of minus 3 degrees reads as 357
        // and is also flattened.
        if (Mathf.Abs(trans_.rotation.eulerAngles.x) > 8 || Mathf.Abs(trans_.rotation.eulerAngles.z) > 8)
        {
            trans_.rotation = Quaternion.Euler(0, trans_.rotation.eulerAngles.y, 0);
        }
    }
}
