/*
 * When the board starts, it waits half a second and then adds one row per card swap recorded in
 * the club, one row per frame. It leaves the rows on screen for 2.5 seconds and then hides them.
 * If a pending yellow card is flagged, it can show a second-yellow-card panel and wait for it to
 * finish. It then clears the club's swap lists and closes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class PRIVORAChangeTeamBallerBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;

    /// <summary>
    /// Holds the rows spawned in the current run so they can all be hidden together after the
    /// display delay.
    /// </summary>
    List<PRIVORAChangeTeamBallerItem> list_ = new List<PRIVORAChangeTeamBallerItem>();

    void Start()
    {
        StartCoroutine(loadData());
    }

    IEnumerator loadData()
    {
        list_.Clear();
        yield return new WaitForSeconds(0.5f);
        // The loop bound comes from nowCardIds, but originalCardIds is read with the same index,
        // so it must have at least as many entries or the indexer throws.
        int length = DFCGM.current.PRIVORAPlayerClub.nowCardIds.Count;
        for (int i = 0; i < length; i++)
        {
            int originalCardId = DFCGM.current.PRIVORAPlayerClub.originalCardIds[i];
            int nowCardId = DFCGM.current.PRIVORAPlayerClub.nowCardIds[i];
            PRIVORAChangeTeamBallerItem item = CMM.current.ui.show<PRIVORAChangeTeamBallerItem>(
                "Prefabs/UI/CoreGame/", contentTrans_);
            item.loadData(originalCardId, nowCardId);
            list_.Add(item);

            // Yielding once per row makes the rows appear one by one instead of all in the same
            // frame.
            yield return new WaitForEndOfFrame();   
        }
         
        // Rows are deactivated, not destroyed.
        yield return new WaitForSeconds(2.5f);
        for (int i = 0; i < list_.Count; i++)
        {
            list_[i].gameObject.SetActive(false);
        }

        if (PRIVORACoreGameManager.current.isYellowCardNeedShow)
        {
            // The flag is cleared before the inner checks, so the request is used up even when
            // foulBaller is null or its card was already shown.
            PRIVORACoreGameManager.current.isYellowCardNeedShow = false;
            if (PRIVORACoreGameManager.current.foulBaller != null && PRIVORACoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(PRIVORACoreGameManager.current.foulBaller))
            {
                PRIVORACoreGameManager.current.foulBaller.team.closeYellowShow(PRIVORACoreGameManager.current.foulBaller);
                if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
                {
                    var yellowCardUI = CMM.current.ui.show<PRIVORAYellowCardSecond>("Prefabs/UI/CoreGame/");
                    yellowCardUI.loadData(PRIVORACoreGameManager.current.foulBaller);
                    // Waiting on closeSelf keeps the swap lists intact and the board open until
                    // the yellow-card panel's coroutine ends.
                    yield return StartCoroutine(yellowCardUI.closeSelf());
                }
            }
        }


        // This copy runs before the three Clear calls, so it still sees the current swap ids.
        DFCGM.current.PRIVORAPlayerClub.copyOriginalCardIds();
        DFCGM.current.PRIVORAPlayerClub.originalCardIds.Clear();
        DFCGM.current.PRIVORAPlayerClub.nowCardIds.Clear();
        DFCGM.current.PRIVORAPlayerClub.replacedCardIds.Clear();
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
