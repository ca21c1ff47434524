/*
 * Creates one shadow mesh for every baller of both teams and one for the referee, parents them
 * under this object, and shows or hides them all together. Start returns the createShadowMeshes
 * coroutine, which waits for team data before instantiating. closeShadowMesh and openShadowMesh
 * toggle every BallerShadowMesh child and record the wanted state in isNeedClose. The coroutine
 * checks that flag when it finishes, so a close requested before the meshes exist still takes
 * effect.
 */
using IFix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallerShadowDirectionController : MonoBehaviour
{
    private List<Baller> ballerList_;

    /// <summary>
    /// Set by closeShadowMesh and cleared by openShadowMesh; read at the end of createShadowMeshes
    /// so a hide requested while it was still waiting is applied to the new meshes.
    /// </summary>
    private bool isNeedClose;

    IEnumerator Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37224))
        {
            return IFix.WrappersManagerImpl.GetPatch(37224).__Gen_Wrap_11(this);
        }
        // Returning the IEnumerator makes Unity run Start as a coroutine, so the waiting loop
        // below does not block the frame.
        return createShadowMeshes();
    }

    IEnumerator createShadowMeshes()
    {
        // The loop continues only while both teams are empty; as soon as either team has ballers,
        // creation goes ahead, even if the other team is still empty.
        while (CoreGameManager.current.teamA.ballers.Length == 0 && CoreGameManager.current.teamB.ballers.Length == 0) {
            yield return new WaitForEndOfFrame();
        }
        // One prefab is loaded once and instantiated for every baller and for the referee.
        GameObject shadowMeshRes = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/BallerShadowMesh");
        for (int i = 0, max = CoreGameManager.current.teamA.ballers.Length; i < max; ++i)
        {
            Baller baller = CoreGameManager.current.teamA.ballers[i];
            GameObject shadowMesh = GameObject.Instantiate<GameObject>(shadowMeshRes);
            shadowMesh.name = baller.name;
            // Passing false keeps the prefab's local position, rotation and scale instead of
            // preserving its world placement.
            shadowMesh.transform.SetParent(transform, false);
            // Each mesh follows its own baller from here on through BallerShadowMesh.LateUpdate.
            shadowMesh.GetComponent<BallerShadowMesh>().loadData(baller);
        }
        for (int i = 0, max = CoreGameManager.current.teamB.ballers.Length; i < max; ++i)
        {
            Baller baller = CoreGameManager.current.teamB.ballers[i];
            GameObject shadowMesh = GameObject.Instantiate<GameObject>(shadowMeshRes);
            shadowMesh.name = baller.name;
            shadowMesh.transform.SetParent(transform, false);
            shadowMesh.GetComponent<BallerShadowMesh>().loadData(baller);
        }
        //-- 加载裁判
        {
            // The referee gets a mesh from the same prefab, bound to refereeBaller.
            GameObject shadowMesh = GameObject.Instantiate<GameObject>(shadowMeshRes);
            shadowMesh.name = CoreGameManager.current.refereeBaller.name;
            shadowMesh.transform.SetParent(transform, false);
            shadowMesh.GetComponent<BallerShadowMesh>().loadData(CoreGameManager.current.refereeBaller);
        }
        if (isNeedClose) {
            closeShadowMesh();
        }
    }

    public void closeShadowMesh() {
        if (IFix.WrappersManagerImpl.IsPatched(17209))
        {
            IFix.WrappersManagerImpl.GetPatch(17209).__Gen_Wrap_2(this);
            return;
        }
        isNeedClose = true;
        // The true argument includes inactive children, so openShadowMesh can find meshes hidden
        // here and this call can run again on meshes that are already hidden.
        BallerShadowMesh[] bscs = GetComponentsInChildren<BallerShadowMesh>(true);
        foreach (BallerShadowMesh i in bscs) {
            i.gameObject.SetActive(false);
        }
    }

    public void openShadowMesh()
    {
        if (IFix.WrappersManagerImpl.IsPatched(17210))
        {
            IFix.WrappersManagerImpl.GetPatch(17210).__Gen_Wrap_2(this);
            return;
        }
        isNeedClose = false;
        BallerShadowMesh[] bscs = GetComponentsInChildren<BallerShadowMesh>(true);
        foreach (BallerShadowMesh i in bscs)
        {
            i.gameObject.SetActive(true);
        }
    }
}
