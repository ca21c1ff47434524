/*
 * Draws the predicted path of a CCKinetic each LateUpdate as LineRenderer vertices sampled from
 * getPositionByTime, and moves optional markers to its apex, landing point and last target.
 * Callbacks from the kinetic redraw the path at once on a new velocity or a bounce, and start or
 * stop the attached CCDrawLineFollow.
 */
using UnityEngine;

public class CCKineticDrawLineSimulation : MonoBehaviour
{
    [SerializeField]
    private CCKinetic kinetic_;
    [SerializeField]
    private LineRenderer lr_;
    [SerializeField]
    private Transform highPoint_;
    [SerializeField]
    private Transform groundPoint_;
    [SerializeField]
    private Transform targetPoint_;
    [SerializeField]
    private CCDrawLineFollow lineFollow_;
    public bool drawFollow = true;
    void Start()
    {
        kinetic_.onBounce += new CCKinetic.OnKinetic(onBounce);
        kinetic_.onVelocitySet += new CCKinetic.OnKinetic(onVelocitySet);
        kinetic_.onStill += new CCKinetic.OnKinetic(onStill);

        lineFollow_.follow = kinetic_.transform;
        // Turns off that component's own updating; LateUpdate here calls updateLine instead.
        lineFollow_.usingSelfUpdate = false;
    }

    void OnDestroy()
    {
        // Removing a newly built delegate works because delegates compare equal by target and
        // method.
        kinetic_.onBounce -= new CCKinetic.OnKinetic(onBounce);
        kinetic_.onVelocitySet -= new CCKinetic.OnKinetic(onVelocitySet);
        kinetic_.onStill -= new CCKinetic.OnKinetic(onStill);
    }

    void LateUpdate()
    {
        if (drawFollow == false)
            return;
        lineFollow_.updateLine();
        simulate();
    }

    private void simulate()
    {
        lr_.SetVertexCount(0);
        int i = 0;
        float d = 0.02f;

        // Samples the segment every 0.02 s from the current time up to 4 s, about 200 points from
        // a fresh start, and none once timeElapsed reaches 4. Future bounces are not traced, so
        // onBounce redraws.
        for (float s = kinetic_.timeElapsed; s < 4; s += d)
        {
            Vector3 p = kinetic_.getPositionByTime(s);
            lr_.SetVertexCount(++i);
            lr_.SetPosition(i - 1, p);
        }

        if (highPoint_ != null)
        {
            highPoint_.transform.position = kinetic_.highPoint.point;
        }
        // A NaN landing point is not applied to the marker.
        if (groundPoint_ != null && float.IsNaN(kinetic_.groundPoint.point.x) == false)
        {
            groundPoint_.transform.position = kinetic_.groundPoint.point;
        }
        if (targetPoint_ != null)
        {
            targetPoint_.transform.position = kinetic_.lastTarget.point;
        }
    }

    void onVelocitySet(CCKinetic kinetic)
    {
        simulate();
        lineFollow_.startFollow();
    }

    void onBounce(CCKinetic kinetic)
    {
        simulate();
    }

    void onStill(CCKinetic kinetic)
    {
        lineFollow_.stopFollow();
    }


}
