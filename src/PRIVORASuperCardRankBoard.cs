/*
 * Loads a club rank list from the server when the board starts and shows it in a recycling list
 * view. Each row is filled by index from the stored array. A server error leaves the board blank,
 * and a null or empty list shows the tip object instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORASuperCardRankBoard : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Transform content;
    [SerializeField]
    private GameObject tip_;
    private PRIVORASuperDrawCarInfo[] superDrawCarInfo_;

    // Use this for initialization
    void Start () {
        StartCoroutine(loadData());
    }

    private IEnumerator loadData()
    {
        var getInfo = new DFCgetSuperDrawCardClubRank();
        yield return StartCoroutine(getInfo.sync());
        // On a server error the coroutine stops here, so neither the list nor the tip is shown.
        if (getInfo.hasServerError)
        {
            yield break;
        }
        getInfo.syncToMemory();
        if (null != getInfo.rankList && 0 != getInfo.rankList.Length)
        {
            load(getInfo.rankList);
        }
        else
        {
            tip_.gameObject.SetActive(true);
        }
    }

    private DFCUIWarpContent warpContent;

    private void load(PRIVORASuperDrawCarInfo[] list)
    {
        // The array is kept because the item callback later reads it by index, so it must be set
        // before Init runs.
        superDrawCarInfo_ = list;
        tip_.gameObject.SetActive(false);
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = scheduleonInitializeItems;
        // Init gets the row count, so ten entries lead to callbacks with dataIndex 0 through 9.
        warpContent.Init(superDrawCarInfo_.Length);
    }


    private void scheduleonInitializeItems(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<PRIVORASuperCardRankCell>().loadData(superDrawCarInfo_[dataIndex]);
    }

}
