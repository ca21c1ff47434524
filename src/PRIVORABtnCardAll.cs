/*
 * Handles a button that syncs the club's society id, its society buffs and its star cards from the
 * server, and then opens the full card board. isClick blocks a second click while the requests
 * run. Each server error path resets it, so the button works again afterwards. The requests run in
 * sequence because the buff request depends on the society id synced just before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABtnCardAll : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    bool isClick = false;

    void Start()
    {
    }

    protected override IEnumerator SyncClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The click sound plays even when the click is ignored.
        if (isClick)
        {
            yield break;
        }
        isClick = true;

        PRIVORAGetClubSocietyIdWrapper w = new PRIVORAGetClubSocietyIdWrapper();
        yield return StartCoroutine(w.sync());
        if (w.hasServerError)
        {
            isClick = false;
            yield break;
        }
        w.syncToMemory();


        // Buffs are fetched only when the club belongs to a society, meaning the id is above 0.
        if (DFCGM.current.PRIVORAPlayerClub.societyId > 0)
        {
            PRIVORAGetSocietyBuffsWrapper wr = new PRIVORAGetSocietyBuffsWrapper();
            yield return StartCoroutine(wr.sync());
            if (wr.hasServerError)
            {
                isClick = false;
                yield break;
            }
            wr.syncToMemory();
            DFCGM.current.PRIVORAPlayerClub.societyBuffs = wr.GetSocietyBuffs();
            wr = null;
        }
        // When star cards cannot be requested, the club's SetStarCards is called instead of making
        // a server request.
        if (DFCGM.current.PRIVORAPlayerClub.canAskStarCards)
        {
            GetStarCardsWrapper wr = new GetStarCardsWrapper();
            yield return StartCoroutine(wr.sync());
            if (wr.hasServerError)
            {
                isClick = false;
                yield break;
            }
            wr.syncToMemory();
            wr = null;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.SetStarCards();
        }

        // The flag is cleared before the board opens, so the next click starts a fresh sync.
        isClick = false;

        CMM.current.ui.show<PRIVORACardAllBoard>("Prefabs/UI/CardAll/");
        yield return new WaitForEndOfFrame();

    }

}
