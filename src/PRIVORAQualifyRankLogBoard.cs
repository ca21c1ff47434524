/*
 * Fetches the player's ranked-match log from the server for the club's current match type, sorts
 * it newest first and adds one row per entry under contentTrans_. Rows are created in a coroutine
 * that begins when the board starts, one row per frame.
 */
using UnityEngine;
using System.Collections;
using UniLinq;
public class PRIVORAQualifyRankLogBoard : PRIVORAMaskBehaviour {
    [SerializeField]
    private RectTransform contentTrans_;
    //排位信息
    private PRIVORARanklogInfo[] privoRaRanklogInfo_;
    public void Start()
    {
        StartCoroutine(IEloadData());
    }
    /// <summary>
    /// 数据刷新
    /// </summary>
    /// <returns></returns>
    IEnumerator IEloadData()
    {
        var sync = new getQualifyRankLog();
        //竞赛模式区分
        sync.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(sync.sync());
        //网络监测
        if (sync.hasServerError) yield break;
        sync.syncToMemory();
        privoRaRanklogInfo_ = sync.ranklogs.OrderByDescending(a=>a.time).ToArray();
        if (privoRaRanklogInfo_ != null)
        {
            for (int i = 0; i <privoRaRanklogInfo_.Length; ++i)
            {
                CMM.current.ui.show <PRIVORAQualifyRankLogItem>("Prefabs/UI/Lineup/", contentTrans_).loadData(privoRaRanklogInfo_[i]);
                // Waiting a frame per row spreads the work: twenty entries take twenty frames to
                // appear.
                yield return new WaitForEndOfFrame();
            }
        }
        yield break;
    }

}
