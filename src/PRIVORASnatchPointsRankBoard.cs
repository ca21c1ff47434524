/*
 * Fetches the snatch-points ranking when the board starts and feeds it to a recycling list of rank
 * cells. A tip is shown when the list is null or empty. The array kept by load backs every cell
 * the list initializes.
 */
using System.Collections;
using IFix;
using UnityEngine;

public class PRIVORASnatchPointsRankBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Transform content;
    [SerializeField]
    private GameObject tip_;

    private PRIVORASnatchPointsInfo[] snatchPointsInfo_;

    private DFCUIWarpContent  warpContent;

    void Start()
    {
        StartCoroutine(loadData());
    }

    private IEnumerator loadData()
    {
        var request = new PRIVORAGetSnatchPointsRank();
        yield return StartCoroutine(request.sync());
        // On a server error neither the list nor the tip is shown.
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        if (request.rankList != null && request.rankList.Length > 0)
        {
            load(request.rankList);
        }
        else
        {
            tip_.gameObject.SetActive(true);
        }
    }

    private void load(PRIVORASnatchPointsInfo[] list)
    {
        snatchPointsInfo_ = list;
        tip_.gameObject.SetActive(false);
        warpContent = transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = scheduleonInitializeItems;
        // Init receives the entry count. The list then calls scheduleonInitializeItems with each
        // cell it prepares and that cell's data index, which indexes into snatchPointsInfo_.
        warpContent.Init(snatchPointsInfo_.Length);
    }

    void scheduleonInitializeItems(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<PRIVORASnatchPointsRankCell>().loadData(snatchPointsInfo_[dataIndex]);
    }
}
