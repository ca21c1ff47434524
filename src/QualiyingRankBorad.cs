/*
 * Builds a qualifying ranking list once, on Start. It first fetches the activity state and stops
 * if that fails, if the notify state is 0, or if the player club level is 4 or lower. Otherwise it
 * fetches the rankings, reads the list and the player's own entry from GM.current.playerClub, and
 * fills the container through a restartable coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class QualiyingRankBorad : CCMaskBehaviour {
    [SerializeField]
    private Text tip_;
    [SerializeField]
    private RectTransform conter_;
    void Start()
    {
        weekClick();
    }
    //期选择
    void weekClick()
    {
        StartCoroutine(OnweekClick());
    }
    IEnumerator OnweekClick()
    {
        var activityRequest = new getPayActivityStateWrapper();
        yield return StartCoroutine(activityRequest.sync());
        if (activityRequest.hasServerError)
            yield break;
        activityRequest.syncToMemory();
        // A zero state or a level of 4 or below leaves the list empty and does not show the tip.
        if (activityRequest.notifyQualifyState == 0 || GM.current.playerClub.level <= 4)
            yield break;

        var rankingsRequest = new GetQualifyRankings();

        yield return StartCoroutine(rankingsRequest.sync());

        if (rankingsRequest.hasServerError)
            yield break;

        rankingsRequest.syncToMemory();
        rankInfoList =  GM.current.playerClub.rankInfoList;
        selfRankInfo =  GM.current.playerClub.selfRankInfo;
        load(rankInfoList, selfRankInfo);
    }
    private IEnumerator reloadQualiyingIEnumerator_ = null;
    private QualifyingClub[] rankInfoList ;
    private QualifyingClub selfRankInfo;
    void load(QualifyingClub[] rankInfoList , QualifyingClub selfRankInfo)
    {
        // Stopping any earlier build keeps two builds from adding rows to the same container.
        if (reloadQualiyingIEnumerator_ != null)
        {
            StopCoroutine(reloadQualiyingIEnumerator_);
        }
        reloadQualiyingIEnumerator_ = IELoad(rankInfoList, selfRankInfo);
        StartCoroutine(reloadQualiyingIEnumerator_);
    }
    IEnumerator IELoad(QualifyingClub[] rankInfoList, QualifyingClub selfRankInfo)
    {
        UIExtend.CCRemoveAllChildren(conter_);
        // The tip appears only when there is neither an own entry nor any listed club.
        if (selfRankInfo == null && rankInfoList.Length < 1)
        {
            tip_.gameObject.SetActive(true);
            yield break;
        }
        else
        {
            tip_.gameObject.SetActive(false);
        }
  
        // The own entry goes first, then the list follows one row per frame.
        if (selfRankInfo != null)
        {
            CMM.current.ui.show<RankQualifInfo>(conter_).load(selfRankInfo , true);
        }
        for (int i = 0, m = rankInfoList.Length; i < m; i++)
        {
            CMM.current.ui.show<RankQualifInfo>(conter_).load(rankInfoList[i], false);
            yield return new WaitForEndOfFrame();
        }

    }
}
