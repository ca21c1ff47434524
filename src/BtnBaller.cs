/*
 * Opens the card bag. A click resets the last shown board, reloads the lineup formation from the
 * server when GetRentCards returns non-null, and then shows CardBagBoard. Enabling refreshes the
 * player's baller info, and Update keeps the red dot in step with
 * CCGlobalVariable.isFinishAllBallers_.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnBaller : CCButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    protected override IEnumerator SyncClick()
    {
        GM.current.resetLastShowBoard();
        if (GM.current.playerClub.GetRentCards(LineupMatchType.None) != null)
        {
            var refreshBallers = new GetLineupFormationWrapper();
            yield return StartCoroutine(refreshBallers.sync());
            // A server error aborts the click before CardBagBoard is shown.
            if (refreshBallers.hasServerError)
                yield break;
            refreshBallers.syncToMemory();
            refreshBallers = null;
        }
        
        CMM.current.ui.showScale<CardBagBoard>();
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (GM.current.playerClub != null && !CCGlobalVariable.isFinishAllBallers_)
        {
            // SetActive is called only when the state actually changes.
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }
        }
        else
        {
            if (redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        StartCoroutine(refreshBaller());
    }

    IEnumerator refreshBaller()
    {
        GM.current.playerClub.refreshBallerInfo();
        yield return new WaitForEndOfFrame();
    }

}
