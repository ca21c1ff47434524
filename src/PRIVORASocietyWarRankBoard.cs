/*
 * Fetches the society war ranking when the board starts and fills a recycled list with one rank
 * cell per entry. When the list is empty, it shows the tip instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASocietyWarRankBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected Transform content;
    [SerializeField] private GameObject tip_;
    
    private PRIVORASocietyWarInfo[] societyWarInfo_;
    private DFCUIWarpContent warpContent;

    void Start ()
    {
        StartCoroutine (loadData ());
    }

    private IEnumerator loadData()
    {
        var seq = new PRIVORAGetSocietyWarRank ();

        yield return StartCoroutine (seq.sync());
        
        // On a server error the coroutine ends without changing the tip or the list.
        if (seq.hasServerError) {
            yield break;
        }
        
        seq.syncToMemory ();

        if (seq.rankList != null && seq.rankList.Length > 0) {
            load (seq.rankList);
        }      
        else
        {
            tip_.gameObject.SetActive(true);
        }    
    }

    private void load(PRIVORASocietyWarInfo[] list)
    {
        societyWarInfo_ = list;
        tip_.gameObject.SetActive(false);
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        // The callback indexes societyWarInfo_, which is stored earlier in this method, and it is
        // assigned before Init sets the item count.
        warpContent.onInitializeItem = scheduleonInitializeItems;
        warpContent.Init(societyWarInfo_.Length);
    }
    
    void scheduleonInitializeItems(GameObject go,int dataIndex)
    {
        go.transform.GetComponent<PRIVORASocietyWarRankCell>().loadData(societyWarInfo_[dataIndex]);
    }
}
