/*
 * Makes a shadow mesh follow one baller. loadData stores the baller, and LateUpdate then places
 * the mesh every frame at the baller's world origin with y forced to 0. It also applies a fixed
 * rotation whose Y angle depends on whether the match type is YoungCup. Start and Update do
 * nothing beyond the IFix patch check.
 */
using IFix;
using UnityEngine;

public class BallerShadowMesh : MonoBehaviour
{
    private Baller currentBaller;

    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37232))
        {
            IFix.WrappersManagerImpl.GetPatch(37232).__Gen_Wrap_2(this);
            return;
        }
    }
    void Update() {
        if (IFix.WrappersManagerImpl.IsPatched(37233))
        {
            IFix.WrappersManagerImpl.GetPatch(37233).__Gen_Wrap_2(this);
            return;
        }
    }

    public void loadData(Baller baller) {
        if (IFix.WrappersManagerImpl.IsPatched(37228))
        {
            IFix.WrappersManagerImpl.GetPatch(37228).__Gen_Wrap_7(this, baller);
            return;
        }
        currentBaller = baller;
    }

    private void LateUpdate()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37234))
        {
            IFix.WrappersManagerImpl.GetPatch(37234).__Gen_Wrap_2(this);
            return;
        }
        // With no baller, or with a baller whose own active flag is off, the mesh keeps its last
        // pose.
        if (currentBaller == null || !currentBaller.gameObject.activeSelf) return;
        if (CoreGameManager.currentMatchType == MatchType.YoungCup)
        {
            // TransformPoint(Vector3.zero) gives the baller's origin in world space.
            Vector3 ballerPos = currentBaller.transform.TransformPoint(Vector3.zero);
            ballerPos.y = 0;
            transform.position = ballerPos;
            // Both branches share -90 on X and differ only in the fixed Y angle.
            transform.rotation = Quaternion.Euler(-90, 241.2482f, 0);
        }
        else
        {
            Vector3 ballerPos = currentBaller.transform.TransformPoint(Vector3.zero);
            ballerPos.y = 0;
            transform.position = ballerPos;
            transform.rotation = Quaternion.Euler(-90, -69.5318f, 0);
        }
    }
}
