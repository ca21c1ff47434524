/*
 * Each time the board is enabled, it requests the double-row rank list and the player's own entry
 * from the server, then shows them in a recycling scroll list. The own entry goes first when its
 * rank is positive. In that case the item callback loads index 0 a second time with the true flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PRIVORADoubleRowRankBorad : PRIVORAMaskBehaviour {

	[SerializeField]
	protected Scrollbar scrollbar_;
	[SerializeField]
	private Text tip_;
	[SerializeField]
	private RectTransform conter_;


	private IEnumerator reloadQualiyingIEnumerator_;
	PRIVORAQualifyingClub[] rankInfoList;
	/// <summary>
	/// Kept in a field because onInitializeItem reads its rank whenever rows are initialized.
	/// </summary>
	PRIVORAQualifyingClub selfRankInfo;

	private DFCUIWarpContent warpContent;
	private PRIVORAQualifyingClub[] allRankQualifInfoList;
	void OnEnable()
	{
        weekClick();
    }


    void weekClick()
    {
        StartCoroutine(OnweekClick());
    }

    IEnumerator OnweekClick()
    {
        PRIVORAGetDoubleRowRankListWrapper getDoubleRowRankListWrapper = new PRIVORAGetDoubleRowRankListWrapper();
        yield return StartCoroutine(getDoubleRowRankListWrapper.sync());
        // On a server error nothing is rebuilt, and the rows from the last load stay.
        if (getDoubleRowRankListWrapper.hasServerError) yield break;
        getDoubleRowRankListWrapper.syncToMemory();
        rankInfoList = getDoubleRowRankListWrapper.rankList;
        selfRankInfo = getDoubleRowRankListWrapper.clubRankInfo;
        load(rankInfoList, selfRankInfo);

    }

	void load(PRIVORAQualifyingClub[] rankInfoList, PRIVORAQualifyingClub selfRankInfo) {
		if (reloadQualiyingIEnumerator_ != null)
			StopCoroutine (reloadQualiyingIEnumerator_);
		reloadQualiyingIEnumerator_ = IELoad (rankInfoList, selfRankInfo);
		StartCoroutine(reloadQualiyingIEnumerator_);
	}

	/// <summary>
	/// No yield return is reached, so StartCoroutine runs this to the end within the same call.
	/// </summary>
	IEnumerator IELoad(PRIVORAQualifyingClub[] rankInfoList, PRIVORAQualifyingClub selfRankInfo){
		conter_.PRIVORARemoveAllChildren ();
		// The tip shows only when the own rank is negative and the list is empty; with own rank 0
		// and an empty list, the tip is hidden and zero rows are made.
		if(selfRankInfo.rank < 0&&rankInfoList.Length<1){
			tip_.gameObject.SetActive (true);
			yield break;
		}else{
			tip_.gameObject.SetActive (false);
		}
		List<PRIVORAQualifyingClub> rankList= new List<PRIVORAQualifyingClub>();
		if(selfRankInfo.rank >0){
			rankList.Add (selfRankInfo);
		}
		for (int i = 0; i < rankInfoList.Length; i++) {
			rankList.Add (rankInfoList [i]);
		}
		allRankQualifInfoList = rankList.ToArray ();

		scrollbar_.value = 1;
		warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
		warpContent.content.PRIVORARemoveAllChildren ();
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(allRankQualifInfoList.Length);
	}

	void onInitializeItem(GameObject go,int dataIndex){

		PRIVORARankQualifInfo PRIVORARankQualifInfo = go.transform.GetComponent<PRIVORARankQualifInfo> ();
		PRIVORARankQualifInfo.load(allRankQualifInfoList[dataIndex],false);
		// Row 0 holds the own entry only when selfRankInfo.rank > 0, matching how rankList was
		// built.
		if (dataIndex == 0&&selfRankInfo.rank>0) {
			PRIVORARankQualifInfo.load(allRankQualifInfoList[dataIndex],true);

		}
	}
}
