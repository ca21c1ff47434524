/*
 * Shows the city match ranking. Each enable fetches the list and the player's own entry from the
 * server; on a server error it stops and leaves the current display as it is. Load stops any
 * earlier rebuild coroutine before starting a new one, so only one runs at a time. The rebuild
 * puts the player's own entry in front of the list and hands the row count to the warp content,
 * which calls onInitializeItem to fill each visible row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORACityMatchRankBorad : PRIVORAMaskBehaviour
{
        [SerializeField] protected Scrollbar scrollbar_;
        [SerializeField] private Text tip_;
        [SerializeField] private RectTransform conter_;

        private PRIVORACityMatchClub[] rankInfoList;
        private PRIVORACityMatchClub selfRankInfo;
        private DFCUIWarpContent warpContent;
        private PRIVORACityMatchClub[] allCityMatchRankList;
        private IEnumerator reloadQualiyingIEnumerator_; //重新刷新天梯排行

        private void OnEnable()
        {
                StartCoroutine(IELoadData());
        }

        private IEnumerator IELoadData() {
                PRIVORAGetCityMatchRankListWrapper wrapper = new PRIVORAGetCityMatchRankListWrapper();
                yield return StartCoroutine(wrapper.sync());
                if (wrapper.hasServerError)
                {
                        yield break;
                }
                wrapper.syncToMemory();
                rankInfoList = wrapper.rankList;
                selfRankInfo = wrapper.clubRankInfo;
                Load(rankInfoList, selfRankInfo);
        }

        //刷新数据
        private void Load(PRIVORACityMatchClub[] rankInfoList, PRIVORACityMatchClub selfRankInfo) {
		// Stopping the earlier coroutine keeps two rebuilds from clearing and filling the same
		// container at once.
		if (reloadQualiyingIEnumerator_ != null)
		{
			this.StopCoroutine(reloadQualiyingIEnumerator_);
		}
		reloadQualiyingIEnumerator_ = this.IELoad(rankInfoList, selfRankInfo);
		this.StartCoroutine(reloadQualiyingIEnumerator_);
        }

        private IEnumerator IELoad(PRIVORACityMatchClub[] rankInfoList, PRIVORACityMatchClub selfRankInfo)
        {
                this.conter_.PRIVORARemoveAllChildren();
		// The empty tip shows only for a negative own rank with an empty list; an own rank of 0
		// with an empty list builds zero rows and leaves the tip hidden.
		if (selfRankInfo.rank < 0 && rankInfoList.Length < 1)
		{
			tip_.gameObject.SetActive(true);
			yield break;
		}
                tip_.gameObject.SetActive(false);

                List<PRIVORACityMatchClub> tempCityMatchRankList = new List<PRIVORACityMatchClub>();
                // For example, own rank 5 and 20 listed clubs give 21 rows with the player's entry
                // at index 0; a rank of 0 or below leaves it out.
                if (selfRankInfo.rank > 0) {
			tempCityMatchRankList.Add(selfRankInfo);
		}
                for (int j = 0; j < rankInfoList.Length; j++)
                {
                        tempCityMatchRankList.Add(rankInfoList[j]);
                }
                allCityMatchRankList = tempCityMatchRankList.ToArray();

                scrollbar_.value = 1f;

		// The callback must be set before Init, because Init asks for rows by index into
		// allCityMatchRankList.
		warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
                warpContent.content.PRIVORARemoveAllChildren();
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(allCityMatchRankList.Length);
        }

        //初始化item
        private void onInitializeItem(GameObject go, int dataIndex)
        {
                PRIVORACityMatchRankItem item = go.transform.GetComponent<PRIVORACityMatchRankItem>();
                item.load(allCityMatchRankList[dataIndex], false);  //刷新item信息
                // Row 0 is loaded again with the flag set only when the player's own entry was
                // added in front.
                if (dataIndex == 0 && selfRankInfo.rank > 0)
                {
                        item.load(allCityMatchRankList[dataIndex], true);
                }

        }

}
