/*
 * Polls each frame for the GuideFetter10412 guide to be passed, then destroys itself and opens the
 * community speak guide with steps 10413 to 10415.
 */
using UnityEngine;
using System;

public class PRIVORAGuideFetter10412 : MonoBehaviour 
{
	void Update () 
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10412))
        {
            UnityEngine.Object.DestroyImmediate(this.gameObject);
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10413, 10414, 10415 });
        }
    }
}
