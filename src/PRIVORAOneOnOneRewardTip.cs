/*
 * Fills the win and lose reward slots. Each slot is activated and loaded with its group's first
 * item only when the group and that item are non-null; otherwise it keeps its earlier active
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 1V1单挑赛奖励
/// </summary>
public class PRIVORAOneOnOneRewardTip : PRIVORAMaskBehaviour {

	[SerializeField]
	protected PRIVORADisplayItem winReward_;
	[SerializeField]
	protected PRIVORADisplayItem loseReward_;

	public void LoadData (PRIVORAItemGroup winReward, PRIVORAItemGroup loseReward) {
		if (winReward != null && winReward.firstGroupItem != null) {
			winReward_.gameObject.SetActive (true);
			winReward_.loadData (winReward.firstGroupItem, true, true);
			winReward_.Changecount ();
		}
		if (loseReward != null && loseReward.firstGroupItem != null) {
			loseReward_.gameObject.SetActive (true);
			loseReward_.loadData (loseReward.firstGroupItem, true, true);
			loseReward_.Changecount ();
		}
	}
}
