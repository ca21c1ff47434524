/*
 * Test driver for a Football: setting reset kicks the ball toward a random point near its
 * position. Every LateUpdate, it moves the ball above the origin if it has left the bounds checked
 * below.
 */
using UnityEngine;

public class TestRigibodyPosition : MonoBehaviour
{

    public Transform Placement;
    public float flyingHeight = 1;
    public float range = 20;
    float lastSqrMag;
    private Football football;
    public bool reset = false;
    // Use this for initialization
    void Start()
    {
        football = GetComponent<Football>();

    }

    void KickBallRandom()
    {
        // The x and z offsets each lie in [-range, range] with y at 0, so with range 20 the target
        // is within 20 units on each axis, at the ball's own height.
        Vector3 pos = new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
        pos += transform.position;
        Placement.position = pos;
        football.flyTo(Placement.position);
    }
    // Update is called once per frame
    void Update()
    {
        if (reset)
        {
            reset = false;
            KickBallRandom();
        }
    }
    void LateUpdate()
    {
        tryResetingBallPosition();
    }
    /// <summary>
    /// If football is outside of the yard, reset its position.
    /// </summary>
    void tryResetingBallPosition()
    {
        if (Mathf.Abs(transform.position.x) > 52.5f ||
            transform.position.y < -0.1f)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().position = Vector3.up * 3f;
        }
    }
}
