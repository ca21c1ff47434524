/*
 * Builds a shadow mesh for every baller of both teams and for the referee, parents each mesh under
 * this object, and lets callers hide or show them all. Start is a coroutine that waits frame by
 * frame until either team has any ballers. It then loads the shadow prefab once and instantiates
 * one copy per baller. A hide request made before the meshes exist is remembered and applied once
 * they are built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORABallerShadowDirectionController : MonoBehaviour
{
    private List<PRIVORABaller> ballerList_;

    /// <summary>
    /// Set by closeShadowMesh and cleared by openShadowMesh. Start checks it at the end, so a close
    /// called during the wait still takes effect.
    /// </summary>
    private bool isNeedClose = false;

    IEnumerator Start()
    {
        while ((PRIVORACoreGameManager.current.teamA.ballers.Length == 0) && (PRIVORACoreGameManager.current.teamB.ballers.Length == 0))
        {
            yield return new WaitForEndOfFrame();
        }

        //add shadow controller
        var go = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORABallerShadowMesh");

        for (int i = 0, max = PRIVORACoreGameManager.current.teamA.ballers.Length; i < max; i++)
        {
            var ballerData = PRIVORACoreGameManager.current.teamA.ballers[i];
            var newGo = Instantiate(go);
            newGo.name = ballerData.name;
            // Passing false keeps the prefab's local transform under this parent instead of
            // preserving its world position.
            newGo.transform.SetParent(transform, false);
            newGo.GetComponent<PRIVORABallerShadowMesh>().loadData(ballerData);
        }

        for (int i = 0, max = PRIVORACoreGameManager.current.teamB.ballers.Length; i < max; i++)
        {
            var ballerData = PRIVORACoreGameManager.current.teamB.ballers[i];
            var newGo = Instantiate(go);
            newGo.name = ballerData.name;
            newGo.transform.SetParent(transform, false);
            newGo.GetComponent<PRIVORABallerShadowMesh>().loadData(ballerData);
        }

        var refereeGo = Instantiate(go);
        refereeGo.name = PRIVORACoreGameManager.current.refereeBaller.name;
        refereeGo.transform.SetParent(transform, false);
        refereeGo.GetComponent<PRIVORABallerShadowMesh>().loadData(PRIVORACoreGameManager.current.refereeBaller);

        if (isNeedClose)
        {
            closeShadowMesh();
        }
    }

    public void closeShadowMesh()
    {
        isNeedClose = true;

        var list = GetComponentsInChildren<PRIVORABallerShadowMesh>();
		
        foreach (var item in list)
        {
            item.gameObject.SetActive(false);
        }
    }
	
	public void openShadowMesh()
	{
		isNeedClose = false;
		
		// Passing true includes inactive children. These are exactly the ones closeShadowMesh
		// turned off, so without it nothing would be found to reopen.
		var list = GetComponentsInChildren<PRIVORABallerShadowMesh>(true);
		
		foreach (var item in list)
		{
			item.gameObject.SetActive(true);
		}
    }
}
