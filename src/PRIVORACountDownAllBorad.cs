/*
 * Fills a board with one countdown cell per match item fetched from the server. On start it clears
 * the player's first-click hotspot flag and calls ChangeRedPointState for HotsTop. The loading
 * flag makes OnUpdate ignore refresh requests while a load is still building the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACountDownAllBorad : PRIVORAMaskBehaviour
{
    [SerializeField] protected Transform content;
    public GameObject nobj_, objReview_;
    private bool loading;
    private void Awake()
    {
        if (CMM.current.getDebugState())
        {
            nobj_.SetActive(false);
            objReview_.SetActive(true);
        }
    }

    /// <summary>
    /// With isFirstClickHotsPot false, PRIVORABtnHotspot.ShowRedPoint hides its badge on its next
    /// check unless the HotsTop red-point state is set.
    /// </summary>
    void Start()
    {
        DFCGM.current.PRIVORAPlayerClub.isFirstClickHotsPot = false;
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.HotsTop);
        StartCoroutine(LoadData());
    }

    private void OnDisable()
    {
        // Disabling stops a running load, so it must not keep blocking later reloads.
        loading = false;
    }

    IEnumerator LoadData()
    {
        loading = true;
        PRIVORAGetAllMatchItemsWrapper items = new PRIVORAGetAllMatchItemsWrapper();

        yield return StartCoroutine(items.sync());

        if (items.hasServerError)
        {
            // Clearing loading on the error path lets a later OnUpdate retry the load.
            loading = false;
            yield break;
        }
        items.syncToMemory();
        PRIVORASingleton<PRIVORAGlobalVariable>.current.SetSysDiskActiveHotsPotData(items.matchItems);

        // Old cells are removed only after a successful fetch, so a failed refresh keeps the
        // previous list on screen.
        content.PRIVORARemoveAllChildren();
        for (int i = 0; i < items.matchItems.Length; i++)
        {
            var item = CMM.current.ui.show<PRIVORACountDownAllBoradCell>("Prefabs/UI/Hotspot/", content);
            item.loadData(items.matchItems[i]);
            // Cells appear one per frame, so 5 items take about five frames, and loading stays
            // true for all of them.
            yield return new WaitForEndOfFrame();
        }
        loading = false;
    }

    /// <summary>
    /// OnUpdate reruns all of Start, so each refresh also resets the hotspot flags, not only the
    /// list.
    /// </summary>
    public void OnUpdate()
    {
        if (loading)
        {
            return;
        }
        Start();
    }

    
}
