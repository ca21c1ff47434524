/*
 * On start, finds the owning Baller by walking up the parents, and logs each collider that enters
 * the foot's trigger.
 */
using UnityEngine;

public class FootColliderController : MonoBehaviour
{
    Baller baller;
    void Start()
    {
        Transform parent = transform;
        do
        {
            parent = parent.parent;
            baller = parent.GetComponent<Baller>();

        } while (baller == null);
    }

    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log(collider);
    }
}
