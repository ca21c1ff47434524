/*
 * Fills a scrolling list with the player club's lendable coaches: Load keeps coaches whose
 * ownerType is 0, sorts them by quality descending and drops lent ones through GetLastCards. It
 * then gives the count to the warp content, whose onInitializeItem callback fills each row from
 * coachs_ by index.
 */
using System;
using UniLinq;
using UnityEngine;

public class PRIVORAGuildCoachBagBoard : PRIVORAMaskBehaviour
{
	private  DFCUIWarpContent warpContent;
	private PRIVORACoach[] coachs_;

	public void Load()
	{
		PRIVORACoach[] cc = DFCGM.current.PRIVORAPlayerClub.coachs.Where (a => a.ownerType == 0).OrderByDescending (a => a.quality).ToArray();
		// 教练列表还要过滤掉租借出去的
		coachs_ = GetLastCards(cc, DFCGM.current.PRIVORAPlayerClub.lendedCoachIds);

		warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(coachs_.Length);
	}

	//剔除租借出去的教练
	public PRIVORACoach[] GetLastCards(PRIVORACoach[] coachs, int[] lendIds)
	{
		var coachCount = coachs.Length;
		var coachList = new System.Collections.Generic.List<PRIVORACoach> ();
		// Input order is kept, and null or empty lendIds keeps every coach; for example, ids
		// [5,7,9] with lendIds [7] give [5,9].
		for (int i = 0; i < coachCount; i++) {
			if (lendIds != null && lendIds.Length != 0) {
				if (lendIds.Contains(coachs [i].id)) {
					continue;
				}
				coachList.Add(coachs [i]);
				continue;
			}
			coachList.Add(coachs [i]);
		}
		return coachList.ToArray();
	}

	private void onInitializeItem(GameObject go, int dataIndex)
	{
		go.transform.GetComponent<PRIVORAGuildCoachBagItem>().LoadData(coachs_[dataIndex], gameObject.transform);
	}
}
