/*
 * Opens the match settings board when clicked, but only after guide 904 is passed and outside
 * FetterGuide matches. Otherwise it shows a short message instead. The button sits 8 units lower
 * in GoldenAwards matches. Update hides it whenever pvpState is non-empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORAReturnCommunity : PRIVORAButtonClickBehaviour
{
    void Start()
    {
        if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
            // Applied once at Start, shifting the button down 8 units.
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - 8,transform.localPosition.z);
        }
        gameObject.SetActive(true);
    }

    protected override IEnumerator SyncClick()
    {
        // Both blocks show the same message and end the click without opening the board.
        if(!DFCGM.current.PRIVORAPlayerClub.passGuide(904))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
            yield break;
        }
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
            yield break;
        }
        CMM.current.ui.showPRIVORAScale<PRIVORAMatchSetBoard>("Prefabs/UI/Lineup/").loadData(true);
    }

    void Update()
    {
        // Checked each frame, but the active state changes only when it differs.
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "")
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
