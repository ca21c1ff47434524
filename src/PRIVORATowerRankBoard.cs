/*
 * Fetches the tower ranking when the board starts and shows it in a recycling list. loadData syncs
 * PRIVORAGetTowerRank: a non-empty list goes to load, an empty one shows the tip, and a server
 * error leaves the board unchanged. load passes the list length to the DFCUIWarpContent child,
 * which calls scheduleonInitializeItems with a reused GameObject and the data index to fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATowerRankBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Transform content;
    [SerializeField]
    private GameObject tip_;
    private PRIVORATowerRankData[] towerInfo_;
    private DFCUIWarpContent warpContent;
    void Start()
    {
        base.StartCoroutine(loadData());
    }

    IEnumerator loadData()
    {
        var achieve = new PRIVORAGetTowerRank();
        yield return base.StartCoroutine(achieve.sync());
        if (achieve.hasServerError)
        {
            yield break;
        }
        achieve.syncToMemory();
        if (achieve.rankList != null && achieve.rankList.Length != 0)
        {
            load(achieve.rankList);
        }else
        {
            tip_.gameObject.SetActive(true);
        }
        
    }

    private void load(PRIVORATowerRankData[] list)
    {
        towerInfo_ = list;
        tip_.gameObject.SetActive(false);
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = scheduleonInitializeItems;
        warpContent.Init(towerInfo_.Length);
    }

    private void scheduleonInitializeItems(GameObject go, int dataIndex)
    {
        // The recycled GameObject must carry a PRIVORATowerRankCell.
        go.transform.GetComponent<PRIVORATowerRankCell>().loadData(towerInfo_[dataIndex]);
    }

}
