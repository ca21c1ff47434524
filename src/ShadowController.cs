/*
 * Each frame, keeps this object's world x and z, forces its height to 0.1, and sets its world
 * rotation to either identity or 180 degrees about Y. The rotation is chosen from the parent's
 * local Y angle. A parent is required, since Update reads transform.parent.
 */
using IFix;
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37237))
        {
            IFix.WrappersManagerImpl.GetPatch(37237).__Gen_Wrap_2(this);
            return;
        }
    }

    void Update()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37238))
        {
            IFix.WrappersManagerImpl.GetPatch(37238).__Gen_Wrap_2(this);
            return;
        }
        transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);

        transform.rotation = Quaternion.Euler(
                    (transform.parent.localRotation.eulerAngles.y < 0) ? Vector3.zero : Vector3.up * 180
                );
    }
}
