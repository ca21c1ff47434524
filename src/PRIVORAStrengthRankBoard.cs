/*
 * Builds the strength ranking list when the board starts. It first makes sure the club's rank
 * reward cache is filled and shows the event's date range. It then requests ranking type 2 and
 * adds one PRIVORAStrengthRankItem per entry, with the player's own entry first. Each row is
 * created after a WaitForEndOfFrame, so rows appear one per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStrengthRankBoard : MonoBehaviour {
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button ruleBtn_;
    [SerializeField]
    protected Text timeText_;
    // Use this for initialization
    void Start () {
        ruleBtn_.onClick.AddListener(ruleClick);
        onload();
    }

    public void onload()
    {
        StartCoroutine(received());
    }
    private IEnumerator received()
    {
        // Rank reward data is fetched only while the club has none cached. PRIVORAStrengthRankItem
        // reads this cache to show each rank's rewards.
        if (DFCGM.current.PRIVORAPlayerClub.strengthRankRewardData == null)
        {
            var _rankReward = new PRIVORARankRewardWrapper();
            _rankReward.type = 2;
            _rankReward.activityId = 11;
            yield return StartCoroutine(_rankReward.sync());
            if (_rankReward.hasServerError)
            {
                yield break;
            }
            _rankReward.syncToMemory();
        }
        //计算时间
        if (DFCGM.current.PRIVORAPlayerClub.levelRankRewordendTimeType == 1)
        {
            timeText_.gameObject.SetActive(false);
        }
        else
        {
            timeText_.text = string.Format("{0}至{1}", DFCGM.current.PRIVORAPlayerClub.levelRankRewordStartTime, DFCGM.current.PRIVORAPlayerClub.levelRankRewordEndTime);
        }
        var _rank = new PRIVORAGetDifferentRankByTypeWrapper();
        _rank.rankType = 2;
        yield return StartCoroutine(_rank.sync());
        if (_rank.hasServerError)
        {
            yield break;
        }
        _rank.syncToMemory();
        //获取前20名数据
        PRIVORARankData[] _rankDatas = _rank.getRankDatasByRank();
        //获取自身数据
        PRIVORARankData _oneselfRankData = _rank.selfRankData;
        // Existing rows are cleared first; if the ranking list is null the board stays empty, the
        // player's own row included.
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        if (_rankDatas != null)
        {
            // The player's row is added only when it exists and its rankType is not -99, and it is
            // drawn highlighted.
            if (_oneselfRankData != null && _oneselfRankData.rankType != -99)
            {
                var _team = CMM.current.ui.show<PRIVORAStrengthRankItem>("Prefabs/UI/Active/", content_);
                _team.loadData(_oneselfRankData, true);
                yield return new WaitForEndOfFrame();
            }
            for (int i = 0, j = _rankDatas.Length; i < j; i++)
            {
                // Entries named NickName are skipped; the others are highlighted when their rank
                // equals the player's rank, so the player's place in the list is marked as well.
                if (_rankDatas[i].clubName != "NickName")
                {
                    var _team = CMM.current.ui.show<PRIVORAStrengthRankItem>("Prefabs/UI/Active/", content_);
                    _team.loadData(_rankDatas[i], _oneselfRankData != null && _oneselfRankData.rankType != -99 && _rankDatas[i].rank == _oneselfRankData.rank);
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        yield return null;
    }
    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/").load(PRIVORARuleType.StrengthRank);
    }

    public void closeFx()
    {
    }
}
