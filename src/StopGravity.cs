/*
 * Disables this Rigidbody's gravity while it touches any collider and re-enables it when contact
 * ends.
 */
using UnityEngine;

public class StopGravity : MonoBehaviour
{

    void OnCollisionStay(Collision collision)
    {
        GetComponent<Rigidbody>().useGravity = false;
    }
    void OnCollisionExit(Collision collision)
    {
        GetComponent<Rigidbody>().useGravity = true;
    }
}
