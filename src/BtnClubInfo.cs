/*
 * Club-info button: a click opens the club info board, and Start fetches the club's world rank
 * once, stores it and then sets fixed bounds on the child particle materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BtnClubInfo : CCButtonClickBehaviour {

    protected override IEnumerator SyncClick()
    {
            CMM.current.ui.showScale<ClubInfoBoard>();
            yield return new WaitForEndOfFrame();

    }
    void Start()
    {
        StartCoroutine(RuleInfo());
    }
    private IEnumerator RuleInfo()
    {
        var sendMsg = new GetWorldRankById();
        sendMsg.clubId = GM.current.playerClub.id;
        yield return StartCoroutine(sendMsg.sync());
        // On a server error the coroutine ends here, so neither the rank nor the particle bounds
        // are set.
        if (sendMsg.hasServerError)
        {
            yield break;
        }
        sendMsg.syncToMemory();
        // Ranks of zero or below are ignored.
        if (sendMsg.worldRank > 0)
        {
            GM.current.playerClub.worldRank = sendMsg.worldRank;
        }

        ParticleSystem[] ggps = this.transform.GetComponentsInChildren<ParticleSystem>();
        foreach (var ggp in ggps)
        {
            // sharedMaterial edits the material asset itself, so every renderer using that
            // material sees these values.
            ggp.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", -50);
            ggp.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", -50);
            ggp.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", 50);
            ggp.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", 50);
        }
    }

}
